using NUnit.Framework;
using CUtil ;
using CStock ;

namespace TestCases.StockData
{
	[TestFixture] public class TradeEconomyTest : ProgramContext_TestCases
	{
		ITradeEconomyFactory	tradeEconomyFactory ;


		[SetUp] public void TradeEconomyTestSetup()
		{
			tradeEconomyFactory = new TradeEconomyFactory() ;
		}

		[SetUp] public void Init()
		{
		}

		/// <summary>
		/// Order matters here: the test data is added on top of the default economy.
		/// </summary>
		[Test] public void TestInit()
		{
			tradeEconomyFactory.Create_Default() ;
			tradeEconomyFactory.Create_TestData() ;;
		}

		[Test] public void Create_Default()
		{
			tradeEconomyFactory.Create_Default() ;
			tradeEconomyFactory.Serialize() ;
		}

        [Test]
        public void Create_TestData()
        {
            tradeEconomyFactory.Create_Default();
            tradeEconomyFactory.Create_TestData();
            tradeEconomyFactory.Serialize();
        }

		/// <summary>
		/// Creates nothing first, so it evaluates the factory's new economy.
		/// </summary>
		[Test] public void TestEconomy()
		{
            Assert.IsTrue ( tradeEconomyFactory.Evaluate_Economy() ) ;
		}

		[Test] public void DeSerialize()
		{
			tradeEconomyFactory.DeSerialize() ;

		}

		[Test] public void Serialize()
		{
			tradeEconomyFactory.Create_Default() ;
			tradeEconomyFactory.Serialize() ;
		}

        [Test]
        public void Serialize_DefaultData()
        {
            // Saves the default economy together with the test data.
            TestInit();
            tradeEconomyFactory.Serialize();
        }

        [Test]
        public void RemoveAll()
        {
            Assert.IsTrue(tradeEconomyFactory.RemoveAll());
        }
	}

}

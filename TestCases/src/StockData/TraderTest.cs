/*
 * NUnit tests for a trader built through a TraderFactory under the name in traderName; SetUp
 * creates a fresh trader before each test, so each test works on new state rather than on what an
 * earlier test left. The tests save it, load it back or attach a portfolio or trade system, and
 * assert the bool results of Serialize and DeSerialize.
 */
using System.IO;
using NUnit.Framework;
using System.Windows.Forms;
using CUtil ;
using CStock ;

namespace TestCases.StockData {
	/// <summary>
	/// Summary description for Trader.
	/// </summary>
	[TestFixture] public class TraderTest : ProgramContext_TestCases
	{
		/// <summary>
		/// Also passed to TradeSystemFactory in Create_Default, so the trader and the trade system
		/// there share one name.
		/// </summary>
		private const string traderName  = "SampleTrader" ;
		ITraderFactory	traderFactory ;

		/// <summary>
		/// A new trader before each test, in the test's data folder.
		/// </summary>
		[SetUp] public void TraderTestSetup()
		{
			traderFactory = new TraderFactory() ;
			traderFactory.Create(traderName) ;
		}

		// nunit test code

		[Test] public void Trader_Create_And_Save()
		{
			traderFactory.AddDefaultPortfolio() ;
			Assert.IsTrue (traderFactory.Serialize() ) ;
		}

		[Test] public void DeSerializeTest() {
			// Saving first gives the load a stored trader of this name to read.
			Assert.IsTrue (traderFactory.Serialize() ) ;
			Assert.IsTrue (traderFactory.DeSerialize() ) ;
		}

		[Test] public void Create_Default() {
			TradeSystemFactory	tsFactory = new TradeSystemFactory() ;
			tsFactory.Create(traderName) ;
			traderFactory.AddDefaultSystem();
		}

		[Test] public void Create_Test_Save() {
			// This local factory hides the field, so the trader made in SetUp is not the one
			// filled and saved here.
			TraderFactory	traderFactory = new TraderFactory() ;
			traderFactory.Create(traderName) ;
			traderFactory.Create_TestData() ; ;
			Assert.IsTrue (traderFactory.Serialize() ) ;
		}

	}
}

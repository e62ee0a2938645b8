/*
 * Tests that create, fill, save and load a trade system named by tradeSystemName through the
 * IFactory interface. SetUp creates the system before each test, so tests that call Create again
 * simply recreate it under the same name.
 */
using System.IO;
using NUnit.Framework;
using System.Windows.Forms;
using CUtil ;
using CStock ;

namespace TestCases.TradeSimulations
{
	//******************************************
	// TestCase TradeSystem
	//******************************************

	[TestFixture] public class TradeSystemTest :   TestCases.StockData.ProgramContext_TestCases
	{
		public const string	tradeSystemName  = "Test_TradeSystem";
		IFactory	factory ;

		[SetUp] public void Init()
		{
			factory = new TradeSystemFactory() ;
			factory.Create(tradeSystemName) ;
		}

		[Test] public void CreateTradeSystem()
		{
			factory.Create(tradeSystemName)  ;
		}

		[Test]
		public void Create_Test_Save () {
			factory.Create(tradeSystemName)  ;
			factory.Create_TestData () ;
			Assert.IsTrue (factory.Serialize () ) ;
		}

		[Test] public void Serialize()
		{
			CreateTradeSystem() ;
			factory.Serialize() ;
		}

		[Test] public void GetTradeSystemTemplate() 
		{
			// The object's ID is set to the constant before loading, the same name the other tests
			// save under.
			factory.StockObjectBase.ID = tradeSystemName ;
			factory.DeSerialize() ;
		}

		[Test] public void TradeSystem_DeSerialize() {
			// A new factory replaces the SetUp one; it is saved first so the load has a stored
			// system to read.
			factory = new TradeSystemFactory()  ;
			factory.Create(tradeSystemName)  ;
			factory.Serialize() ;
			Assert.IsTrue (factory.DeSerialize()) ;
		}

	}
}

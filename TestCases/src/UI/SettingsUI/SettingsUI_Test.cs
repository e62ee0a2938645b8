/*
 * Tests that show the settings test form modally and that create and save a trade system, an
 * economy profile and a default trade economy through their factories. Only the calls' completing
 * is tested; no result is asserted.
 */
using System.Windows.Forms ;
using NUnit.Framework;
using CStock ;
using CUtil ;


namespace TestCases.UI.SettingsUI
{
	/// <summary>
	/// Summary description for SettingsUI_Test.
	/// </summary>
	[TestFixture] public class SettingsUI_Test : TestCases.StockData.ProgramContext_TestCases
	{
		public SettingsUI_Test()
		{
		}

		/// <summary>
		/// Used as the trade system's name in TradeSystem_CreateProfile_And_Save.
		/// </summary>
		string	tradeSystem = "TestTrader";
		string	traderEconomyProfile = "EconomyProfile";

		/// <summary>
		/// ShowDialog blocks until the form is closed, so this Modal test needs someone to close
		/// it.
		/// </summary>
		[Test, Category("Modal")] public void Settings_Sample()
		{
			Settings	s = new Settings() ;
			SettingsTestForm	form = new SettingsTestForm() ;
			form.ShowDialog();
		}

		[Test] public void TradeSystem_CreateProfile_And_Save()
		{
			TradeSystemFactory	systemFactory = new TradeSystemFactory() ;
			systemFactory.Create(tradeSystem) ;
			systemFactory.Serialize () ;

		}

		[Test] public void EconomyProfile_Create_And_Save ()
		{
			ITradeEconomyProfileFactory	economyProfileFactory = new TradeEconomyProfileFactory() ;
			economyProfileFactory.Create(traderEconomyProfile) ;
			economyProfileFactory.Serialize() ;
		}

		[Test] public void Economy_Create ()
		{
			TradeEconomyFactory economyFactory = new TradeEconomyFactory() ;
			economyFactory.Create_Default () ;
			economyFactory.Serialize() ;
		}

	}
}

using System.IO;
using CStock;
using CUtil;
using NUnit.Framework;

namespace TestCases.StockData
{
	/// <summary>
	/// Jobs 1 and 2 of the data model: first start, save and reopen, open another folder, reset
	/// the configuration. Each test moves the registry's last path; the teardown points it back at
	/// the run's data folder and opens that again for the tests after.
	/// </summary>
	[TestFixture]
	public class ProgramContextJobsTest
	{
		[TearDown] public void BackToRunDataFolder()
		{
			TestDataFolder.StoreEconomy();
			ProgramContext.CreateProgramContext(false);
		}

		[Test] public void FirstStart_CreatesDefaults_SecondStartReadsThemBack()
		{
			// a new folder with only a stored economy (without it the first start's message box opens)
			string bin = TestDataFolder.PathBin + "FirstStart/";
			TestDataFolder.StoreEconomy();
			Directory.CreateDirectory(bin + "Data/Default/TradeEconomy");
			File.Copy(TestDataFolder.PathBin + "Data/Default/TradeEconomy/CentralBank.xml", bin + "Data/Default/TradeEconomy/CentralBank.xml");
			ProgramContext.Reg_SaveLastPath(bin, "Default");

			ProgramContext pc = ProgramContext.CreateProgramContext(false);
			Assert.IsTrue(pc.IsInitialized);
			Assert.IsTrue(File.Exists(bin + "Data/Default/Configuration.xml"));
			Assert.IsTrue(File.Exists(bin + "Data/Default/Portfolios/Default.xml"));
			pc.Configuration.IntradayDataSaveInterval = 77;
			pc.Configuration.Serialize();

			pc = ProgramContext.CreateProgramContext(false);
			Assert.AreEqual(77, pc.Configuration.IntradayDataSaveInterval);
			Assert.AreEqual("Default", pc.TradeEconomy.Portfolio_Selected.ID);
		}

		[Test] public void SaveReopen_OpenOtherFolder_ResetConfiguration()
		{
			ProgramContext pc = ProgramContext.Instance;
			// saved under a new ID beside Default: configuration, economy and portfolios go there
			Assert.IsTrue(pc.SetNewPath_ID(ProgramContext.PathBin, "Job2"));
			StringAssert.EndsWith("Job2", pc.Path);
			Assert.IsTrue(pc.Save());
			Assert.IsTrue(File.Exists(TestDataFolder.PathBin + "Data/Job2/Configuration.xml"));
			Assert.IsTrue(File.Exists(TestDataFolder.PathBin + "Data/Job2/Portfolios/Default.xml"));
			Assert.IsTrue(pc.OpenLastSaved());
			pc = ProgramContext.CreateProgramContext(false);
			Assert.AreEqual("Job2", pc.ID);

			// what File - Open Configuration does with the folder chosen
			string dirDefault = TestDataFolder.PathBin + "Data\\Default";
			Assert.IsTrue(pc.ProgramContext_OpenOrCreate(dirDefault, false));
			Assert.AreEqual(dirDefault, pc.Configuration.Directories.ApplicationPath);
			// and the registry's last path it saves: the bin folder above
			Assert.AreEqual(TestDataFolder.PathBin, IOUtil.CutLastTwoDirectories(pc.Path));

			// what the reset menu does, in the run's folder instead of the program folder
			pc.Configuration.IntradayDataSaveInterval = 77;
			pc.Configuration.Serialize();
			ProgramContext.Reg_ResetLastPath();
			pc = ProgramContext.CreateProgramContext(TestDataFolder.PathBin, "Default", true);
			Assert.AreEqual(300, pc.Configuration.IntradayDataSaveInterval);
		}
	}
}

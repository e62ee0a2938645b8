using System;
using System.IO;
using System.Threading;
using CStock;
using NUnit.Framework;

// WinForms fixtures need a single-threaded apartment.
[assembly: Apartment(ApartmentState.STA)]

namespace TestCases
{
	/// <summary>
	/// Gives the whole run its own data folder: the registry's last path points at a fresh temporary
	/// folder holding a stored trade economy, so the program context opens without the first-start
	/// message box and no run depends on another.
	/// </summary>
	[SetUpFixture]
	public class TestDataFolder
	{
		public static string PathBin;

		[OneTimeSetUp]
		public void CreateDataFolder()
		{
			PathBin = NewFolder();
			// A fresh key: no Excel workbook of an earlier run is opened at start.
			try { ProgramContext.Reg_ResetLastPath(); }
			catch (ArgumentException) { }
			StoreEconomy();
		}

		/// <summary>
		/// The name of a new folder under the temporary folder, ending with a separator.
		/// </summary>
		public static string NewFolder()
		{
			return Path.Combine(Path.GetTempPath(), "galrinix_test_" + Guid.NewGuid().ToString("N")) + "/";
		}

		/// <summary>
		/// StoreEconomy for the run's folder.
		/// </summary>
		public static void StoreEconomy()
		{
			StoreEconomy(PathBin);
		}

		/// <summary>
		/// Points the registry's last path at the given folder and stores a trade economy there
		/// where there is none (a test may have removed it), so that the next program context
		/// opens without the first-start message box.
		/// </summary>
		public static void StoreEconomy(string pathBin)
		{
			string economyDir = pathBin + "Data/Default/TradeEconomy";
			Directory.CreateDirectory(economyDir);
			if (!File.Exists(economyDir + "/CentralBank.xml"))
				File.WriteAllText(economyDir + "/CentralBank.xml", "<?xml version=\"1.0\"?>\n<TradeEconomy><ID>CentralBank</ID></TradeEconomy>\n");
			ProgramContext.Reg_SaveLastPath(pathBin, "Default");
		}

		[OneTimeTearDown]
		public void RemoveDataFolder()
		{
			try { Directory.Delete(PathBin, true); }
			catch (IOException) { }
		}
	}
}

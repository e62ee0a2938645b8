using System.IO;
using NUnit.Framework;

namespace TestCases.Excel
{
	/// <summary>
	/// Puts the workbooks of TestCases/data where the Excel fixtures look for them: the economy
	/// workbooks (Simulatation_Simple.xls, A01, A03, A05) and the quote workbook StockData_Siemens.xls
	/// in the Simulations folder, Simulatation_Simple.xls also in the data folder, there also as
	/// A_Simulation_01.xls, and the template Templates\Economy.xls that the build copies beside the tests. The
	/// economy workbooks are Open XML workbooks (read by the ExcelDataReader package) written once by
	/// hand with Python's zipfile; the quote workbook is SpreadsheetML written by ExcelWriter.
	/// </summary>
	[SetUpFixture]
	public class ExcelTestData
	{
		[OneTimeSetUp]
		public void CopyToDataFolder()
		{
			CopyTo(Path.Combine(TestDataFolder.PathBin, "Data", "Default"));
		}

		/// <summary>
		/// Copies the test workbooks and the template into the given data folder
		/// </summary>
		public static void CopyTo(string dataPath)
		{
			string source = Path.Combine(TestContext.CurrentContext.TestDirectory, "..", "..", "..", "data");
			string simulations = Path.Combine(dataPath, "Simulations");
			string templates = Path.Combine(dataPath, "Templates");
			Directory.CreateDirectory(simulations);
			Directory.CreateDirectory(templates);
			foreach (string file in Directory.GetFiles(source, "*.xls"))
				File.Copy(file, Path.Combine(simulations, Path.GetFileName(file)), true);
			File.Copy(Path.Combine(source, "Simulatation_Simple.xls"), Path.Combine(dataPath, "A_Simulation_01.xls"), true);
			File.Copy(Path.Combine(source, "Simulatation_Simple.xls"), Path.Combine(dataPath, "Simulatation_Simple.xls"), true);
			File.Copy(Path.Combine(TestContext.CurrentContext.TestDirectory, "Data", "Default", "Templates", "Economy.xls"), Path.Combine(templates, "Economy.xls"), true);
		}
	}
}

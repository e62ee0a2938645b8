using System;
using System.Data;
using System.IO;
using CStock;
using NUnit.Framework;

namespace TestCases.Excel
{
	/// <summary>
	/// The Excel jobs through the program context: open an economy from a workbook, save it into a
	/// workbook from the template, and the status report and optimisation sheets. The workbooks
	/// written are read back with the program's own ExcelReader.
	/// </summary>
	[TestFixture]
	public class ExcelEconomyTest
	{
		private ProgramContext programContext;
		private string simulations;

		[SetUp]
		public void OpenEconomyFromWorkbook()
		{
			programContext = ProgramContext.CreateProgramContext(TestDataFolder.PathBin, "Default", false);
			ExcelTestData.CopyTo(programContext.Path);
			simulations = programContext.Path + "\\Simulations\\";
			Assert.IsTrue(programContext.GetEconomyFromExcelFile(simulations + "Simulatation_Simple.xls"));
		}

		[TearDown]
		public void DisposeProgramContext()
		{
			programContext.Dispose();
		}

		private static DataTable ReadSheet(string fileName, string sheet)
		{
			ExcelReader reader = new ExcelReader();
			Assert.IsTrue(reader.ReadExcelFile_SetDataSet(fileName), fileName);
			return reader.DataSetExcel.Tables[sheet];
		}

		[Test]
		public void OpenFromExcel_CreatesEconomy()
		{
			ITradeEconomy economy = programContext.TradeEconomy;
			Assert.AreEqual("CentralBank", economy.ID);
			Assert.AreEqual(1000000, economy.Money_Current);
			Assert.AreEqual(new DateTime(2008, 1, 2), economy.Date_Current);

			// the share of the portfolio with the quotes of its own workbook, and the stock order
			IDataItem siemens = economy.Portfolios["Shares1"].DataItems[0];
			// the ID stands in the first column, the exchange in the last
			Assert.AreEqual("Siemens", siemens.ID);
			Assert.AreEqual("XETRA", siemens.Exchange);
			Assert.AreEqual("SIE", siemens.Symbol);
			Assert.AreEqual(10, siemens.Number);
			Assert.AreEqual(5, siemens.DataClass.QuoteCollection.Count);
			Assert.AreEqual(5, siemens.DataClass.SeriesClose.Count);
			Assert.AreEqual(105, siemens.DataClass.QuoteCurrent);
			Assert.AreEqual(1, siemens.DataClass.OrderStockBuy.Count);
			Assert.AreEqual(101, ((IOrder)siemens.DataClass.OrderStockBuy[0]).Bid);
			// the share workbooks written again hold the quotes: a header row and a row a day
			Assert.IsTrue(ExcelReader.UpdateShares(economy, simulations));
			DataTable quotes = ReadSheet(simulations + "StockData_Siemens.xls", "Siemens");
			Assert.AreEqual(6, quotes.Rows.Count);
			Assert.AreEqual("20080102", quotes.Rows[5]["Time"]);
			Assert.AreEqual(105, Convert.ToDouble(quotes.Rows[5]["Close"]));

			ITrader trader = economy.Traders["Trader1"];
			Assert.AreEqual(20000, trader.Money_Current);
			Assert.AreEqual(52000, trader.Assets["House1"].Value_Current);
			Assert.AreEqual(5100, trader.Deposits["Dep1"].Value_Current);
			Assert.AreEqual(4.5, trader.Deposits["Dep1"].InterestRateCurrent);

			// the workbook's sheets copied into the result workbook
			string result = simulations + String.Format("Result_Simulatation_Simple_{0:yyyyMMdd}.xls", DateTime.Now);
			Assert.AreEqual("House1", ReadSheet(result, "Assets").Rows[2]["ID"]);
		}

		[Test]
		public void OpenFromExcel_InNewDataFolder()
		{
			// a data folder without Simulations, as the first Open from Excel finds it
			Assert.IsTrue(programContext.SetNewPath_ID(TestDataFolder.PathBin + "NewFolder", "Default"));
			Assert.IsTrue(programContext.GetEconomyFromExcelFile(simulations + "Simulatation_Simple.xls"));
			Assert.IsTrue(File.Exists(programContext.Path + String.Format("\\Simulations\\Result_Simulatation_Simple_{0:yyyyMMdd}.xls", DateTime.Now)));
		}

		[Test]
		public void SaveInExcel_WritesTemplateSheetsAndStatusReport()
		{
			string fileName = programContext.Path + "\\Saved.xls";
			Assert.IsTrue(programContext.WriteEconomyInExcel(fileName));

			foreach (string sheet in new string[] { "CentralBank", "Traders", "Orders", "Assets", "Deposits", "Portfolios" })
				Assert.IsNotNull(ReadSheet(fileName, sheet), sheet);
			Assert.IsTrue(ReadSheet(fileName, "Orders").Columns.Contains("NumberOfItems"));
			DataTable status = ReadSheet(fileName, "StatusReport");
			// header, trader names, column titles, one row a day
			Assert.AreEqual("Trader1", status.Rows[1]["10"]);
			Assert.AreEqual("20000", status.Rows[3]["11"]);
		}

		[Test]
		public void SimulationResultAndOptimisationSheets()
		{
			ITradeEconomy economy = programContext.TradeEconomy;
			economy.AddOneDay();
			Assert.IsTrue(programContext.ReadWriteExcel_Simulations(simulations + "Simulatation_Simple.xls"));
			string result = simulations + String.Format("Result_Simulatation_Simple_{0:yyyyMMdd}.xls", DateTime.Now);
			DataTable status = ReadSheet(result, "StatusReport");
			Assert.AreEqual(5, status.Rows.Count);
			Assert.AreEqual(new DateTime(2008, 1, 3).ToString(), status.Rows[4]["Date"]);
			Assert.AreEqual("Buy_Stock", ReadSheet(result, "Orders").Rows[2]["OrderType"]);

			IDataItem siemens = economy.Portfolios["Shares1"].DataItems[0];
			economy.TradeSimulation.SetDefaultTradeSystem();
			economy.TradeSimulation.Optimize(null, siemens, true, null);
			int results = siemens.TradeStep.TradeSystem.OptimizationResults.Count;
			Assert.Greater(results, 1);
			DataTable optimisations = ReadSheet(programContext.Configuration.Directories.OptimizationOutputPath
				+ "\\Siemens _ " + siemens.TradeStep.TradeSystem.Name + ".xls", "Optimizations");
			Assert.AreEqual(results + 1, optimisations.Rows.Count);
			Assert.IsTrue(optimisations.Columns.Contains("Performance"));
		}
	}
}

/*
 * Shows Excel workbook data in modal windows. Show reads the workbook through Read_C_book1_xls and
 * displays the resulting DataSet in a DemoForm. ShowChartFromExcel initializes the inherited
 * context if needed, reads a fixed workbook path and builds a data class named Siemens from it. It
 * then wraps that class in a DataItem, selects it and charts it. When the read fails or no data
 * class comes back, nothing is shown and the test still passes.
 */
using System.Windows.Forms;
using CStock;
using CUtil;
using CUtil.Excel;
using NUnit.Framework;
using TestCases.StockData;

namespace TestCases.UI.Dialogs
{
	[TestFixture, Category("Modal")] public class ExcelReaderDialogTest : ProgramContext_TestCases
	{
		ExcelReader excelReader;

		[SetUp] public void Init() {}

		[Test] public void Show()
		{
			excelReader = new ExcelReader();
			excelReader.Read_C_book1_xls();
			var excelForm = new DemoForm();
			excelForm.DataSetExcel = excelReader.DataSetExcel;
			excelForm.ShowDialog(); 
		}

		[Test] public void ShowChartFromExcel()
		{
			// Initialization runs only once, for a context that is not yet initialized.
			if (!programContext.IsInitialized)
				programContext.ProgramContext_Init(false);
			programContext.Configuration.IntradayModus = false;

			var excelReader = new ExcelReader();
			// A false result skips the whole chart step without failing the test.
			if (excelReader.ReadExcelFile_SetDataSet(@"C:\book1.xls")) 
			{
				var dataClass = excelReader.CreateDataClassAndReadValues("Siemens");
				if (dataClass != null) 
				{
					var chartWindow = new CGraph.ChartWindow();
					IDataItem dataItem = new DataItem();
					dataItem.ID = dataClass.ID;
					dataItem.DataClass = dataClass;
					// The item is selected in the context before the window is initialized with
					// it.
					programContext.TradeEconomy.Portfolio_Selected.DataItem_Selected = dataItem;
					chartWindow.Initialize_ChartData(programContext, dataItem);
					chartWindow.ShowDialog();
				}
			}
		}
	}
}

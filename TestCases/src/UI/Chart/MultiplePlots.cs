/*
 * Draws candle, Bollinger and multi-chart plots into the chart window that SharePlotTest prepares,
 * and shows each one modally. Most tests read candle data from an XML resource embedded in the
 * test assembly. CandlePlot_Bollinger_Old_tiny builds a 15-row table of random prices instead.
 * Some tests add the first chart to the window's chart list a second time before plotting.
 */
using System;
using System.Data;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using CGraph;
using CUtil;
using NUnit.Framework;

namespace TestCases.UI.Chart
{
	/// <summary>
	/// Uses the chart window built in SharePlotTest's SetUp, a fresh one for every test.
	/// </summary>
	[TestFixture, Category("Modal")] public class MultiplePlots : SharePlotTest
	{
		/// <summary>
		/// NUnit runs base-class SetUp methods before this one, so the data class factory, data
		/// item and chart window are ready before a test body starts.
		/// </summary>
		[SetUp] public void Init() {}

		[Test] public void A_CandlePlot()
		{
			DataTable dataTable = GetDataFromXML();
			ChartControl chartControl = chartWindow.Charts[0];
			ChartControlsHelper.Test_CandlePlot(chartControl, dataTable);

			chartWindow.ShowDialog();
		}

		[Test] public void Bollinger_Volume_Old()
		{
			// preset
			ResetChartWindow();
			DataTable dataTable = GetDataFromXML();

			ChartControl chartControl = chartWindow.Charts[0];
			// This test draws through the window itself, not through the chart control.
			chartWindow.Test_MultiplePlot(dataTable);

			chartWindow.ShowDialog();
		}

		[Test] public void TwoCharts()
		{
			DataTable dataTable = GetDataFromXML();
			ChartControl chartControl = chartWindow.Charts[0];
			ChartControlsHelper.Test_PlotThreeCharts(chartControl, dataTable);

			// Plotting into Charts[1] assumes the window already holds a second chart.
			chartControl = chartWindow.Charts[1];
			ChartControlsHelper.Test_PlotThreeCharts(chartControl, dataTable);

			chartWindow.ShowDialog();
		}

		[Test] public void SecondChartEmpty()
		{
			DataTable dataTable = GetDataFromXML();
			ChartControl chartControl = chartWindow.Charts[0];
			ChartControlsHelper.Test_CandlePlot(chartControl, dataTable);

			// The same control instance goes into the chart list again, so the list holds it
			// twice.
			chartWindow.Charts.Add(chartControl);

			chartWindow.ShowDialog();
		}

		DataTable GetDataFromXML()
		{
			DataSet dsXML = new DataSet();
			// The manifest resource name is the default namespace, the folder and the file name
			// joined by dots. GetManifestResourceStream returns null if no resource has that name.
			Stream xmlSchema = 
				Assembly.GetExecutingAssembly().GetManifestResourceStream(
				"TestCases.resources.CandleStickData.xml");
			// ReadSchema applies the inline schema, so the column types come from the file.
			dsXML.ReadXml(xmlSchema, XmlReadMode.ReadSchema);
			DataTable dataTable = dsXML.Tables[0]; 
			DataView dataView = new DataView(dataTable); 

			return(dataTable);
		}

		[Test] public void CandlePlot_Bollinger()
		{
			DataTable dataTable = GetDataFromXML();
			ChartControl chartControl = chartWindow.Charts[0];

			chartWindow.Charts.Add(chartControl);

			ChartControlsHelper.Test_CandlePlot(chartControl, dataTable);
			chartWindow.ShowDialog();
		}

		[Test] public void CandlePlot_Bollinger_Double()
		{
			DataTable dataTable = GetDataFromXML();
			ChartControl chartControl = chartWindow.Charts[0];

			ChartControlsHelper.Test_CandlePlot(chartControl, dataTable);
			chartWindow.ShowDialog();
		}

		[Test] public void CandlePlot_Bollinger_Old_tiny()
		{
			// The columns are added in this order: Open, Low, High, Close, AdjClose, Volume, Date.
			// The row indexes below follow that order.
			DataTable dataTable = new DataTable();

			DataColumn column = new DataColumn("Open", typeof(double));
			dataTable.Columns.Add(column); 
			column = new DataColumn("Low", typeof(double));
			dataTable.Columns.Add(column); 
			column = new DataColumn("High", typeof(double));
			dataTable.Columns.Add(column); 
			column = new DataColumn("Close", typeof(double));
			dataTable.Columns.Add(column); 
			column = new DataColumn("AdjClose", typeof(double));
			dataTable.Columns.Add(column); 
			column = new DataColumn("Volume", typeof(long));
			dataTable.Columns.Add(column); 
			column = new DataColumn("Date", typeof(DateTime));
			dataTable.Columns.Add(column); 

			DataRow row = dataTable.NewRow();
			DateTime dateTime = DateTime.Now;
			for (int i=0; i < 15; i++) // days + weekends
			{
				//
				// Create new DataRow objects and add to DataTable.
				//
				row = dataTable.NewRow();
				// Each price is a base value plus a random number divided by 100. A draw of 37
				// gives an Open of 5.37.
				row[0] = (double)5 + (double)((double)CUtil.RandomGenerator.Random(1, 100) / 100);
				row[1] = (double)4 + (double)((double)CUtil.RandomGenerator.Random(1, 100) / 100);
				row[2] = (double)6 + (double)((double)CUtil.RandomGenerator.Random(1, 100) / 100);
				row[3] = (double)4.5 + (double)((double)CUtil.RandomGenerator.Random(1, 100) / 100);
				// The float literal 4.8f widened to double is about 4.8000002, not exactly 4.8.
				row[4] = (double)4.8f + (double)((double)CUtil.RandomGenerator.Random(1, 100) / 100);
				// Volume is the same 2000 on every row.
				row[5] = 2000;
				// Each row takes one day after the previous row's date, so the 15 rows fall on
				// consecutive days.
				dateTime = dateTime.AddDays(1);
				row[6] = dateTime;
				dataTable.Rows.Add(row);
			}

			ChartControl chartControl = chartWindow.Charts[0];
			// The first chart is added to the chart list again before the candles are drawn into
			// it.
			chartWindow.Charts.Add(chartControl);

			ChartControlsHelper.Test_CandlePlot(chartControl, dataTable);
			chartWindow.ShowDialog();
		}
	}
}

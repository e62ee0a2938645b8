using System;
using System.Collections;
using System.Data;
using System.Drawing;

namespace CGraph
{
	/// <summary>
	/// Draws given data (arrays or a table of quotes) directly on a ChartControl's plot surface,
	/// without a share or program context: a line, candles, or candles with their close line. The
	/// table holds the columns Open, Low, High, Close, AdjClose, Volume and Date.
	/// </summary>
	public static class ChartControlsHelper
	{
		// starts the surface anew: grid first, so that it lies under the plots
		private static void ResetSurface(ChartControl chartControl)
		{
			chartControl.ResetChart();
			chartControl.PlotSurface.Add(new NPlot.Grid());
		}

		// legend, interactions, colours and the drawing
		private static void Finish(ChartControl chartControl)
		{
			NPlot.Windows.PlotSurface2D ps = chartControl.PlotSurface;
			ps.PlotBackColor = Color.White;
			if (ps.XAxis1 != null)
			{
				ps.XAxis1.Color = Color.Black;
				if (chartControl.ChartNumber > 0)
					ps.XAxis1.HideTickText = true;
			}
			if (ps.YAxis1 != null)
				ps.YAxis1.Color = Color.Black;
			chartControl.AddAllInteractions();
			chartControl.PlotLegend();

			chartControl.Visible = true;
			ps.Refresh();
		}

		private static NPlot.CandlePlot CandlePlotFromTable(DataTable dataTable)
		{
			NPlot.CandlePlot cp = new NPlot.CandlePlot();
			cp.DataSource = dataTable;
			cp.AbscissaData = "Date";
			cp.OpenData = "Open";
			cp.LowData = "Low";
			cp.HighData = "High";
			cp.CloseData = "Close";
			cp.BearishColor = Color.Red;
			cp.BullishColor = Color.Green;
			cp.Style = NPlot.CandlePlot.Styles.Filled;
			cp.Label = "Candles";
			return cp;
		}

		// a blue line through (xs[i], ys[i]) in the chart's pen width
		private static void AddLinePlot(ChartControl chartControl, ArrayList xs, ArrayList ys, string label)
		{
			NPlot.LinePlot lp = new NPlot.LinePlot();
			lp.AbscissaData = xs;
			lp.OrdinateData = ys;
			lp.Color = Color.Blue;
			lp.Pen.Width = chartControl.PenWidth;
			lp.Label = label;
			chartControl.PlotSurface.Add(lp);
		}

		/// <summary>
		/// A line through (xAxisArray[i], yAxisArray[i]) on the chart; x are dates.
		/// </summary>
		public static void Test_LinePlot(ChartControl chartControl, ArrayList xAxisArray, ArrayList yAxisArray)
		{
			ResetSurface(chartControl);
			AddLinePlot(chartControl, xAxisArray, yAxisArray, "Line");
			Finish(chartControl);
		}

		/// <summary>
		/// The quotes of the table as candles on the chart.
		/// </summary>
		public static void Test_CandlePlot(ChartControl chartControl, DataTable dataTable)
		{
			ResetSurface(chartControl);
			chartControl.PlotSurface.Add(CandlePlotFromTable(dataTable));
			Finish(chartControl);
		}

		/// <summary>
		/// The quotes of the table as candles together with their close line, on the chart.
		/// </summary>
		public static void Test_PlotThreeCharts(ChartControl chartControl, DataTable dataTable)
		{
			ResetSurface(chartControl);
			chartControl.PlotSurface.Add(CandlePlotFromTable(dataTable));

			ArrayList xs = new ArrayList();
			ArrayList ys = new ArrayList();
			foreach (DataRow dr in dataTable.Rows)
			{
				xs.Add(Convert.ToDateTime(dr["Date"]));
				ys.Add(Convert.ToDouble(dr["Close"]));
			}
			AddLinePlot(chartControl, xs, ys, "Close");
			Finish(chartControl);
		}

		/// <summary>
		/// Draws the quotes of the table on the window without a share: candles with the Bollinger
		/// bands (20 days, two standard deviations of the close) on the first chart and the volume
		/// on the second. The table holds the columns Open, Low, High, Close, AdjClose, Volume and
		/// Date.
		/// </summary>
		public static void Test_MultiplePlot(this ChartWindow chartWindow, System.Data.DataTable dataTable)
		{
			const int interval = 20;
			ChartControl c0 = chartWindow.Charts[0];
			ChartControlsHelper.Test_CandlePlot(c0, dataTable);

			System.Collections.ArrayList xs = new System.Collections.ArrayList();
			System.Collections.ArrayList upper = new System.Collections.ArrayList();
			System.Collections.ArrayList lower = new System.Collections.ArrayList();
			System.Collections.ArrayList volX = new System.Collections.ArrayList();
			System.Collections.ArrayList vol = new System.Collections.ArrayList();
			System.Collections.Generic.List<double> closes = new System.Collections.Generic.List<double>();
			foreach (System.Data.DataRow dr in dataTable.Rows)
			{
				DateTime d = Convert.ToDateTime(dr["Date"]);
				closes.Add(Convert.ToDouble(dr["Close"]));
				if (!(dr["Volume"] is DBNull))
				{
					volX.Add(d);
					vol.Add(Convert.ToDouble(dr["Volume"]));
				}
				int n = Math.Min(interval, closes.Count);
				double mean = 0;
				for (int k = closes.Count - n; k < closes.Count; k++)
					mean += closes[k];
				mean /= n;
				double variance = 0;
				for (int k = closes.Count - n; k < closes.Count; k++)
					variance += (closes[k] - mean) * (closes[k] - mean);
				double sd = Math.Sqrt(variance / n);
				xs.Add(d);
				upper.Add(mean + 2 * sd);
				lower.Add(mean - 2 * sd);
			}

			foreach (object[] band in new object[][] { new object[] { upper, "Bollinger Band Max" }, new object[] { lower, "Bollinger Band Min" } })
			{
				NPlot.LinePlot lp = new NPlot.LinePlot();
				lp.AbscissaData = xs;
				lp.OrdinateData = band[0];
				lp.Color = Color.Gray;
				lp.Label = (string)band[1];
				c0.PlotSurface.Add(lp);
			}
			c0.PlotSurface.Refresh();

			if (chartWindow.Charts.Count > 1 && vol.Count > 0)
			{
				ChartControl c1 = chartWindow.Charts[1];
				c1.ResetChart();
				c1.PlotSurface.Add(new NPlot.Grid());
				NPlot.LinePlot lv = new NPlot.LinePlot();
				lv.AbscissaData = volX;
				lv.OrdinateData = vol;
				lv.Color = Color.Blue;
				lv.Label = "Volume";
				c1.PlotSurface.Add(lv);
				c1.AddAllInteractions();
				c1.PlotLegend();
				c1.Visible = true;
				c1.PlotSurface.Refresh();
			}
		}
	}
}

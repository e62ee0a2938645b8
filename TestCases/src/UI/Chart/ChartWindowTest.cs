/*
 * Each test drives a ChartWindow that Init builds for a share whose closes are rewritten to a sine
 * wave and whose saved profile puts an EMA on chart 0 and the RSI plus a second share on chart 1.
 * Curve finds a plotted curve by its label, and AssertCurve compares its points with the dates and
 * closes of a quote list. The dialog tests create a DialogProfile on the same data item and check
 * the saved profile or the item's ProfileName afterwards. All state lives in the ProgramContext
 * singleton, so Done removes the portfolio Init added and the intraday test restores the flag it
 * sets.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CGraph;
using CStock;
using CTrading;
using CUtil;
using NUnit.Framework;
using ZedGraph;

namespace TestCases.UI.Chart
{
	/// <summary>
	/// A chart window (shown non-modally) for a share of 200 made-up daily closes on a sine wave,
	/// with a chart profile putting an exponential moving average on the share's chart, the RSI
	/// and a second share on chart 1. The curves the charts draw are read from the ZedGraph pane
	/// behind the NPlot stand-in.
	/// </summary>
	[TestFixture] public class ChartWindowTest
	{
		ProgramContext programContext;
		Portfolio portfolio;
		IDataItem dataItem;
		IDataItem otherShare;
		/// <summary>
		/// Some tests close this window and assign a new one, so Done closes only the window
		/// current at the end of the test.
		/// </summary>
		ChartWindow window;

		[SetUp] public void Init()
		{
			programContext = ProgramContext.Instance;
			// This is reset on every run because Initialize_ChartData_CandlesAndIntraday turns it
			// on and puts it back only in its finally block.
			programContext.Configuration.IntradayModus = false;
			DataClassFactory factory = new DataClassFactory();
			dataItem = factory.Create_NewDataClass_And_TestData("Chart", 100, 200);
			otherShare = factory.Create_NewDataClass_And_TestData("Chart", 50, 200);
			// the RSI crosses 30 and 70, so the test trade system trades
			IListQuotes quotes = dataItem.DataClass.QuoteCollection;
			for (int i = 0; i < quotes.Count; i++)
				quotes[i].CLOSEc = Math.Round(100 + 30 * Math.Sin(i / 8.0), 2);
			// The data is serialized after the loop so that the stored data class holds the sine
			// closes, not the generated ones.
			dataItem.DataClass.Serialize();
			portfolio = new Portfolio();
			portfolio.ID = "ChartPortfolio";
			portfolio.DataItems.Add(dataItem, portfolio);
			portfolio.DataItems.Add(otherShare, portfolio);
			// Done removes this portfolio from the shared economy again.
			programContext.TradeEconomy.Portfolios.Items.Add(portfolio);

			Profile profile = new Profile();
			profile.ID = "ChartWindowTest";
			// The order of these lines matters: the profile dialog test reads the new line at
			// index 3, and the copy test expects three lines.
			profile.ChartLine.Add(Line(0, "MovingAverageExponential_10", false));
			profile.ChartLine.Add(Line(1, "RSI_14", false));
			profile.ChartLine.Add(Line(1, otherShare.ID, true));
			Assert.IsTrue(profile.Serialize());
			// The window finds the profile through this ID. It must be saved first, which the
			// Serialize assert makes sure of.
			dataItem.ProfileName = profile.ID;

			window = new ChartWindow();
			Assert.IsTrue(window.Initialize_ChartData(programContext, dataItem));
			// The window is shown non-modally, so the test goes on and Curve can read the plotted
			// controls.
			window.Show();
		}

		[TearDown] public void Done()
		{
			window.Close();
			programContext.TradeEconomy.Portfolios.Items.Remove(portfolio);
		}

		internal static ChartLine Line(int chart, string name, bool isEquity)
		{
			ChartLine cl = new ChartLine();
			cl.ChartNumber = chart;
			cl.IndicatorOrShareName = name;
			// When IsEquity is true, the name is a share ID rather than an indicator name.
			cl.IsEquity = isEquity;
			return cl;
		}

		// the curve with this label on a chart of the window, null if none
		CurveItem Curve(int chart, string label)
		{
			// Only the first child control of the plot surface is searched, and it is cast to
			// ZedGraphControl. The first curve with a matching label wins, so a duplicate label
			// hides the later curves.
			foreach (CurveItem ci in ((ZedGraphControl)window.Charts[chart].PlotSurface.Controls[0]).GraphPane.CurveList)
				if (ci.Label.Text == label)
					return ci;
			return null;
		}

		// the curve holds the dates and closes of the quotes
		static void AssertCurve<T>(IList<T> quotes, CurveItem curve) where T : IQuoteBase
		{
			// The counts are checked first, so index i is in range for both lists in the loop.
			Assert.AreEqual(quotes.Count, curve.Points.Count);
			for (int i = 0; i < quotes.Count; i++)
			{
				// X is compared as an XDate day number with a tolerance of 1e-6 day, about 0.09
				// seconds.
				Assert.AreEqual(new XDate(quotes[i].DATE).XLDate, curve.Points[i].X, 1e-6);
				Assert.AreEqual(quotes[i].CLOSEc, curve.Points[i].Y, 1e-9);
			}
		}

		[Test] public void Initialize_ChartData_PlotsQuotesAndProfileLines()
		{
			IDataClass dc = dataItem.DataClass;
			// The share's own curve carries the data class name as its label.
			AssertCurve(dc.QuoteCollection, Curve(0, dc.Name));
			AssertCurve(dc.IndicatorsJustGetEm["MovingAverageExponential_10"].Values, Curve(0, "MovingAverageExponential_10"));
			AssertCurve(dc.IndicatorsJustGetEm["RSI_14"].Values, Curve(1, "RSI_14"));
			AssertCurve(otherShare.DataClass.QuoteCollection, Curve(1, otherShare.DataClass.Name));
			// These negative checks show that each line appears only on the chart its ChartNumber
			// gives.
			Assert.IsNull(Curve(0, "RSI_14"));
			Assert.IsNull(Curve(1, dc.Name));
			Assert.IsTrue(window.Charts[1].Visible);
			// No profile line names chart 2, so it stays hidden.
			Assert.IsFalse(window.Charts[2].Visible);
		}

		[Test] public void Initialize_ChartData_CandlesAndIntraday()
		{
			DataClassFactory factory = new DataClassFactory();
			IDataItem share = factory.Create_NewDataClass_And_TestData("Candle", 100, 60);
			// With candlesticks on, the curve's points are StockPt values carrying open, high, low
			// and close.
			share.ChartCandleStick = true;
			// The Init window is closed before it is replaced, so it is not left open.
			window.Close();
			window = new ChartWindow();
			Assert.IsTrue(window.Initialize_ChartData(programContext, share));
			IPointList candles = Curve(0, share.DataClass.Name).Points;
			IListQuotes quotes = share.DataClass.QuoteCollection;
			Assert.AreEqual(quotes.Count, candles.Count);
			StockPt last = (StockPt)candles[candles.Count - 1];
			Quote q = quotes[quotes.Count - 1];
			// The values are compared in the order open, high, low, close.
			Assert.AreEqual(new double[] { q.OPENc, q.HIGH, q.LOW, q.CLOSEc }, new double[] { last.Open, last.High, last.Low, last.Close });

			Assert.IsTrue(factory.Create_SampleQuotes_Intraday(100, 2, 4));
			share.ChartCandleStick = false;
			programContext.Configuration.IntradayModus = true;
			// The try/finally puts IntradayModus back even when an assert fails.
			try
			{
				window.Close();
				window = new ChartWindow();
				Assert.IsTrue(window.Initialize_ChartData(programContext, share));
				StringAssert.StartsWith("Intraday Chart", window.Text);
				// In intraday mode the chart is compared with QuotesChart for the configuration,
				// not with QuoteCollection.
				AssertCurve(share.DataClass.QuotesChart(programContext.Configuration), Curve(0, share.DataClass.Name));
			}
			finally
			{
				programContext.Configuration.IntradayModus = false;
			}
		}

		[Test] public void ScrollAllCharts_OtherChartsFollow()
		{
			IListQuotes quotes = dataItem.DataClass.QuoteCollection;
			// The asserts expect the view to run from quotes[10] to quotes[Count - 11]. With 200
			// quotes that is index 10 to index 189, in DateTime ticks.
			Assert.IsTrue(window.ScrollAllCharts(10, -10));
			// Both charts that carry lines must follow the scroll.
			foreach (ChartControl c in window.Charts.GetRange(0, 2))
			{
				Assert.AreEqual(quotes[10].DATE.Ticks, c.PlotSurface.XAxis1.WorldMin);
				Assert.AreEqual(quotes[quotes.Count - 11].DATE.Ticks, c.PlotSurface.XAxis1.WorldMax);
			}
		}

		[Test] public void PlotEvents_MarksTradesOfSimulation()
		{
			TradeSystemFactory tsf = new TradeSystemFactory();
			tsf.Create("ChartTS");
			tsf.Create_TestData();
			// The trade system is saved so that SetTradeSystem can load it by its name.
			Assert.IsTrue(tsf.Serialize());
			TradeSimulation simulation = (TradeSimulation)programContext.TradeEconomy.TradeSimulation;
			Assert.IsTrue(simulation.SetTradeSystem("ChartTS"));
			// The simulation fills dataItem.TradeStep.TradeEvents, which the marks are checked
			// against.
			Assert.IsTrue(simulation.SimulationShare(dataItem, TradeWriteModes.Nothing, false, false, null));

			Assert.IsTrue(window.Charts[0].PlotEvents(true, false, programContext));
			// Buy and sell marks are separate curves, found by these labels.
			CurveItem buys = Curve(0, "Buy Events");
			CurveItem sells = Curve(0, "Sell Events");
			int nBuy = 0, nSell = 0;
			foreach (TradeEvent te in dataItem.TradeStep.TradeEvents)
			{
				CurveItem marks = te.TradeType == TradeType.TP_BUY ? buys : sells;
				// The post-increment yields the counter's value before the step, so the first buy
				// checks point 0 of the buy curve.
				int n = te.TradeType == TradeType.TP_BUY ? nBuy++ : nSell++;
				Assert.AreEqual(new XDate(te.Date).XLDate, marks.Points[n].X, 1e-6);
				// Each mark sits on the close of the quote at the event's date.
				Assert.AreEqual(dataItem.DataClass.QuoteCollection[te.Date].CLOSEc, marks.Points[n].Y, 1e-9);
			}
			// At least one buy is required so that the loop has checked something.
			Assert.Greater(nBuy, 0);
			// Equal counts mean that no curve holds marks beyond the events.
			Assert.AreEqual(nBuy, buys.Points.Count);
			Assert.AreEqual(nSell, sells.Points.Count);
		}

		[Test] public void DialogProfile_OkSavesLineAndWindowRedraws()
		{
			DialogProfile dialog = new DialogProfile(dataItem);
			TreeNode node = new TreeNode("RSI_14");
			// Placed under node 2 with the Tag INDICATOR, the node is saved as an indicator line
			// for chart 2 with IsEquity false.
			node.Tag = "INDICATOR";
			((TreeView)dialog.Controls["treeViewStockBase1"]).Nodes[2].Nodes.Add(node);
			// a button clicks only when it can be selected: shown (not modally)
			dialog.Show();
			((Button)dialog.Controls["buttonOK"]).PerformClick();
			Assert.AreEqual(DialogResult.OK, dialog.DialogResult);
			dialog.Dispose();

			// Index 3 is the first line after the three that Init saved.
			ChartLine saved = Profile.GetProfileByName("ChartWindowTest").ChartLine[3];
			Assert.AreEqual(2, saved.ChartNumber);
			Assert.AreEqual("RSI_14", saved.IndicatorOrShareName);
			Assert.IsFalse(saved.IsEquity);
			// Redrawing picks up the saved line, so chart 2 turns visible.
			Assert.IsTrue(window.RefreshWindow(false));
			Assert.IsTrue(window.Charts[2].Visible);
			Assert.IsNotNull(Curve(2, "RSI_14"));
		}

		/// <summary>
		/// The tree's context menu acts on the line under the mouse, not on the chart selected
		/// before; the profile the dialog opened with, deleted in it, is not restored by Cancel.
		/// </summary>
		[Test] public void DialogProfile_MenuOnLineUnderMouse_DeleteAndCancel()
		{
			// a second profile, so that this one may be deleted
			Profile other = new Profile();
			other.ID = "ChartWindowOther";
			// A second saved profile must exist, so that the test profile may be deleted.
			Assert.IsTrue(other.Serialize());
			DialogProfile dialog = new DialogProfile(dataItem);
			dialog.Show();
			TreeView tree = (TreeView)dialog.Controls["treeViewStockBase1"];
			// Chart node 1 is selected beforehand, so the test shows the menu moving the selection
			// to the line under the cursor.
			tree.SelectedNode = tree.Nodes[1];
			TreeNode line = tree.Nodes[1].Nodes[0];
			// Cursor.Position takes screen coordinates, so a point 2 pixels inside the line's
			// bounds is converted from tree coordinates.
			Cursor.Position = tree.PointToScreen(new System.Drawing.Point(line.Bounds.X + 2, line.Bounds.Y + 2));
			// The private Opening handler is invoked by reflection with a null sender.
			typeof(DialogProfile).GetMethod("contextMenuTree_Opening", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
				.Invoke(dialog, new object[] { null, new System.ComponentModel.CancelEventArgs() });
			Assert.AreSame(line, tree.SelectedNode);
			Assert.IsTrue(tree.ContextMenuStrip.Items["toolStripMenuItemDelete"].Enabled);

			// MessageShown runs the click, answers the confirmation with Yes and returns the
			// message's text.
			StringAssert.StartsWith("Really delete", MainWindowTest.MessageShown(((Button)dialog.Controls["buttonProfileDelete"]).PerformClick, DialogResult.Yes));
			dialog.Close();
			// After the delete, the data item points at another profile that still exists.
			Assert.AreNotEqual("ChartWindowTest", dataItem.ProfileName);
			Assert.Contains(dataItem.ProfileName, (System.Collections.ICollection)Profile.GetProfiles());
		}

		[Test] public void DialogProfile_KeyOnDefaultLeavesRenameOff()
		{
			// Default is created only when missing, so the test does not depend on earlier runs.
			if (!Profile.GetProfiles().Contains("Default"))
			{
				Profile def = new Profile();
				def.ID = "Default";
				Assert.IsTrue(def.Serialize());
			}
			DialogProfile dialog = new DialogProfile(dataItem);
			dialog.Show();
			((ComboBox)dialog.Controls["comboBoxProfileSelector"]).SelectedItem = "Default";
			Button rename = (Button)dialog.Controls["buttonProfileRename"];
			Assert.IsFalse(rename.Enabled);
			// The private KeyDown handler is invoked by reflection with key A while Default is
			// selected.
			typeof(DialogProfile).GetMethod("comboBoxProfileSelector_KeyDown", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
				.Invoke(dialog, new object[] { null, new KeyEventArgs(Keys.A) });
			Assert.IsFalse(rename.Enabled, "the Default profile is not renamed");
			dialog.Close();
		}

		[Test] public void DialogProfile_FailedSaveIsShownAndDialogStaysOpen()
		{
			DialogProfile dialog = new DialogProfile(dataItem);
			dialog.Show();
			// a folder holds the profile file's name, so the file cannot be written
			string file = System.IO.Path.Combine(programContext.Configuration.Directories.ProfilePath, "ChartWindowTest.xml");
			// A directory takes the file's path, so saving the profile has to fail.
			System.IO.File.Delete(file);
			System.IO.Directory.CreateDirectory(file);
			try
			{
				StringAssert.StartsWith("Error saving Profile", MainWindowTest.MessageShown(((Button)dialog.Controls["buttonOK"]).PerformClick));
				// DialogResult None means that OK did not close the dialog.
				Assert.AreEqual(DialogResult.None, dialog.DialogResult, "the dialog stays open");
			}
			finally
			{
				dialog.Dispose();
				// The directory is removed in the finally block, so later tests can write the
				// profile file again.
				System.IO.Directory.Delete(file);
			}
		}

		[Test] public void DialogProfile_CopyHoldsTheLines()
		{
			DialogProfile dialog = new DialogProfile(dataItem);
			dialog.Show();
			((Button)dialog.Controls["buttonProfileCopy"]).PerformClick();
			// The copy button points the data item at the new profile, so its name is read from
			// there.
			string copy = dataItem.ProfileName;
			dialog.Dispose();

			StringAssert.StartsWith("Copy(", copy);
			Assert.AreEqual(3, Profile.GetProfileByName(copy).ChartLine.Count, "the copy holds the profile's lines");
		}
	}
}

/*
 * Drives the whole program in-process through NUnit, reaching its private handlers and fields by
 * reflection to check what menus, trees, toolbars and the trade control do. RunProgram starts the
 * program's entry point and schedules one job to run from a timer inside that message loop. It
 * closes the window afterwards and rethrows any failure on the test thread. The helpers build
 * shared state in a fixed order: portfolios first, then trees and views. WithQuoteServer swaps
 * process-wide settings for a web test and restores them in a finally block. MessageShown and
 * WaitFor keep the message loop turning while the test reads modal boxes or waits for asynchronous
 * results.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Globalization;
using System.Windows.Forms;
using CStock;
using GalriNix;
using NUnit.Framework;

namespace TestCases.UI
{
	/// <summary>
	/// The main window as the program starts it (MainClass.Main): each job runs from a timer inside the
	/// window's own message loop, and the test closes the window afterwards, so nothing waits for a user.
	/// </summary>
	[TestFixture]
	public class MainWindowTest
	{
		/// <summary>
		/// Main is invoked on the test thread and returns only once its message loop ends, so the
		/// job cannot run after Main. It runs earlier, from the timer's first tick, which fires
		/// inside that loop about 300 ms after start.
		/// </summary>
		static void RunProgram(Action<MainClass, Form> job)
		{
			// Shared between the tick handler and the code after Main returns, because an
			// exception thrown inside the message loop would not reach the test directly.
			Exception error = null;
			Timer timer = new Timer();
			timer.Interval = 300;
			timer.Tick += delegate
			{
				// Stopped first so the job runs only once, even if the job itself pumps messages
				// long enough for another tick to come due.
				timer.Stop();
				Form form = MainClass.Instance.View as Form;
				// The finally block closes the window whether the job passes or throws; closing it
				// is what lets Main return, so a failing job cannot hang the run.
				try { job(MainClass.Instance, form); }
				catch (Exception ex) { error = ex; }
				finally { form.Close(); }
			};
			timer.Start();
			// Main is found as a non-public static method and called with no arguments, so this
			// relies on Main taking no parameters.
			typeof(MainClass).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
			// The job's exception is wrapped in a new one with the same message, keeping the
			// original as InnerException and its stack trace for the report.
			if (error != null)
				throw new Exception(error.Message, error);
		}

		/// <summary>
		/// Depth-first search of the whole control tree below parent; parent itself is not tested.
		/// Each control comes before its own descendants, so index 0 is the first match in that
		/// order, and an empty list means no match.
		/// </summary>
		static List<T> Find<T>(Control parent) where T : Control
		{
			List<T> found = new List<T>();
			foreach (Control c in parent.Controls)
			{
				if (c is T) found.Add((T)c);
				// Recurses into every child, not only non-matching ones, so a matching control
				// nested inside another match is returned as well.
				found.AddRange(Find<T>(c));
			}
			return found;
		}

		/// <summary>
		/// Looks only at top-level nodes and returns the first whose Text matches exactly, or null.
		/// Child nodes such as shares under a portfolio are reached through the returned node's
		/// Nodes.
		/// </summary>
		static TreeNode Node(TreeView tree, string text)
		{
			foreach (TreeNode n in tree.Nodes)
				if (n.Text == text) return n;
			return null;
		}

		/// <summary>
		/// Invokes an instance method by name whatever its visibility, including protected or
		/// private members declared on a base class.
		/// </summary>
		static object Call(object target, string method, params object[] args)
		{
			Type type = target.GetType();
			// GetMethod with these flags does not return private methods of base types, so the
			// loop climbs BaseType until some type declares the name. If no type does, type
			// becomes null and the next call throws. Overloads with the same name make GetMethod
			// throw an ambiguity exception.
			while (type.GetMethod(method, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance) == null)
				type = type.BaseType;
			return type.GetMethod(method, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).Invoke(target, args);
		}

		/// <summary>
		/// Reads a non-public instance field from the object's own runtime type only. Unlike Call
		/// it does not climb to base types, so the field must be declared on the exact class.
		/// </summary>
		static object Field(object target, string field)
		{
			return target.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(target);
		}

		static void Click(Control control, string handler)
		{
			// Calls an event handler as a click would, with a null sender and EventArgs.Empty; the
			// handler must take (object, EventArgs).
			Call(control, handler, null, EventArgs.Empty);
		}

		/// <summary>The text of the message box that the action shows, read and closed by a timer inside its modal loop.</summary>
		internal static string MessageShown(Action show, DialogResult answer = DialogResult.None)
		{
			// Stays null when no message box appears while show runs, so callers see null rather
			// than an exception.
			string text = null;
			Timer timer = new Timer();
			// The timer ticks every 200 ms inside the modal loop that show enters. Each tick scans
			// all open forms until the box exists.
			timer.Interval = 200;
			timer.Tick += delegate
			{
				// The box is found by type name, and its text by the private field msgbox_text,
				// both of the runtime's own message box form.
				foreach (Form f in Application.OpenForms)
					if (f.GetType().Name == "MessageBoxForm")
					{
						text = (string)f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f);
						// Setting DialogResult before Close decides what the box returns to the
						// code that showed it. The default None stands for declining, while Yes
						// answers a confirmation.
						f.DialogResult = answer;
						f.Close();
						// Only the first box found is read and closed on a tick; a second box
						// would be handled on a later tick and overwrite text.
						break;
					}
			};
			timer.Start();
			show();
			// Stopped after show returns, so the timer cannot close boxes that later code opens.
			timer.Stop();
			return text;
		}

		/// <summary>
		/// A new custom portfolio (the menu's handler) holding shares with test quotes; it is selected and is the
		/// simulation portfolio.
		/// </summary>
		static IPortfolio PortfolioWithShares(MainClass main, int shares)
		{
			// The menu handler creates and saves the portfolio. The new one is then taken as the
			// last item of Portfolios, which assumes the handler appends it.
			main.DoMenuNewPorfolio();
			ITradeEconomy economy = main.ProgramContext.TradeEconomy;
			IPortfolio port = economy.Portfolios[economy.Portfolios.Items.Count - 1] as IPortfolio;
			// Each share is a fresh data class with generated quotes, built with the same
			// arguments, added through Add with the portfolio as its parent.
			for (int i = 0; i < shares; i++)
				port.DataItems.Add(new DataClassFactory().Create_NewDataClass_And_TestData("Share", 100, 300), port);
			// DataItems[0] throws when shares is 0, so the zero case must still see at least one
			// item here.
			port.DataItem_Selected = port.DataItems[0];
			// Selecting the portfolio in the economy and setting it as the simulation portfolio
			// are both needed. Menu handlers act on the selected portfolio, while the trade
			// control simulates Portfolio_Simulation.
			economy.Portfolio_Selected = port;
			main.ProgramContext.Trader_Simulation.Portfolio_Simulation = port;
			return port;
		}

		static TradeControl TradeView(MainClass main, Form form)
		{
			// Switching to the trade view creates or shows the TradeControl, which is then found
			// as the first one in the window.
			main.SetView(ViewsAvailable.UserTradeView.ToString());
			return Find<TradeControl>(form)[0];
		}

		/// <summary>
		/// Two new custom portfolios, the first with a share, in the custom tree shown on its tab, the first expanded.
		/// </summary>
		static TreeViewCustomPorfolios CustomTree(MainClass main, Form form, out IPortfolio source, out IPortfolio target)
		{
			// The source holds one share and the target none. Copy, drag and add tests check that
			// the target gains exactly that one share.
			source = PortfolioWithShares(main, 1);
			target = PortfolioWithShares(main, 0);
			TreeViewCustomPorfolios custom = Find<TreeViewCustomPorfolios>(form)[0];
			// Rebuilt from the program context because the two portfolios were added after the
			// tree was last filled.
			custom.FillTreeFromProgramContext();
			((TabControl)custom.Parent.Parent).SelectedTab = (TabPage)custom.Parent;
			// Expanded so the share's child node exists and has bounds; the drag test uses node
			// positions.
			Node(custom, source.Name).Expand();
			return custom;
		}

		/// <summary>
		/// Runs the job with the stand-in quote server (stubs/QuoteServer) on a free local port as the web host,
		/// the pages saved beside the program, in the culture the machine gives.
		/// </summary>
		static void WithQuoteServer(Action job)
		{
			// The server serves pages saved in the QuoteServerData folder next to the test
			// assembly.
			QuoteServer.QuoteServer server = new QuoteServer.QuoteServer(Path.Combine(TestContext.CurrentContext.TestDirectory, "QuoteServerData"));
			// Port 0 lets the operating system choose a free port, read back from server.Port on
			// the next lines.
			server.Start(0);
			// Both values are process-wide statics, saved here so the finally block can put them
			// back and later tests see the original settings.
			string quoteServer = SocketDownload.QuoteServer, directory = Environment.CurrentDirectory;
			SocketDownload.QuoteServer = "127.0.0.1:" + server.Port;
			// The current directory moves to the program's bin folder, so relative paths the web
			// code writes land where the tests look for them.
			Environment.CurrentDirectory = TestDataFolder.PathBin;
			try { job(); }
			finally
			{
				// Restored in this order and the server stopped last, whether the job passes or
				// throws.
				SocketDownload.QuoteServer = quoteServer;
				Environment.CurrentDirectory = directory;
				server.Stop();
			}
		}

		/// <summary>A new custom portfolio holding one share of the stand-in server, selected.</summary>
		static IDataItem WebShare(MainClass main, string id, string symbol)
		{
			IPortfolio port = PortfolioWithShares(main, 0);
			// The share comes from the web job tests' helper, with the given ID and symbol. Its
			// portfolio is new and otherwise empty, so it holds only this share.
			IDataItem di = TestCases.Web.QuoteServerJobsTest.Share(id, symbol);
			port.DataItems.Add(di, port);
			port.DataItem_Selected = di;
			return di;
		}

		/// <summary>
		/// A share of Microsoft whose portfolio alone fetches intraday quotes (the default is on): earlier tests'
		/// shares have no symbol, which asks in a box.
		/// </summary>
		static IDataItem IntradayShare(MainClass main)
		{
			IDataItem di = WebShare(main, "Microsoft", "MSFT");
			// Every portfolio gets FetchIntradayQuotes set, true only for the share's own parent
			// and false for all others. The intraday recorder then asks for this one symbol alone.
			foreach (IPortfolio port in main.ProgramContext.TradeEconomy.Portfolios.Items)
				port.FetchIntradayQuotes = port == di.Parent;
			return di;
		}

		/// <summary>Keeps the message loop going until done, at most 20 s.</summary>
		static bool WaitFor(Func<bool> done)
		{
			// The deadline is wall-clock time, 20 seconds from the first call.
			DateTime end = DateTime.Now.AddSeconds(20);
			while (!done() && DateTime.Now < end)
			{
				// DoEvents lets timer ticks and UI callbacks run on this thread while it waits.
				// Without it, results delivered through the message loop would never arrive.
				Application.DoEvents();
				System.Threading.Thread.Sleep(50);
			}
			// Evaluated once more after the loop, so a condition that becomes true exactly at the
			// deadline still counts as met.
			return done();
		}

		[Test] public void Start_ShowsTreesStatusBarAndTabs()
		{
			RunProgram(delegate(MainClass main, Form form)
			{
				// The market tree is the first TreeViewStock that is not the custom-portfolio
				// subclass; both share the base type.
				TreeViewStock market = Find<TreeViewStock>(form).Find(t => !(t is TreeViewCustomPorfolios));
				Assert.IsNotNull(Node(market, "Default"), "the market tree shows the Default portfolio");
				// The window uses a classic MainMenu, so form.Menu is non-null once the menu is
				// built.
				Assert.IsTrue(form.Menu.MenuItems.Count > 0);
				Assert.IsTrue(main.View.StatusBar.Panels.Count > 0);
				TabControlStock tabs = Find<TabControlStock>(form)[0];
				Assert.IsNotNull(tabs.TabPages[ViewsAvailable.UserTradeView.ToString()]);
				Assert.IsNotNull(main.GridStockData);
				Assert.IsNotNull(main.ListViewIntraday);
			});
		}

		[Test] public void NewPortfolio_NewShare_ShowInGrid()
		{
			RunProgram(delegate(MainClass main, Form form)
			{
				// With no other custom portfolio of that name, the menu's new portfolio is named
				// NewPortfolio and is shown in the custom tree.
				main.DoMenuNewPorfolio();
				TreeViewCustomPorfolios custom = Find<TreeViewCustomPorfolios>(form)[0];
				Assert.IsNotNull(Node(custom, "NewPortfolio"), "the new portfolio is shown in the custom tree");
				IPortfolio port = main.ProgramContext.TradeEconomy.Portfolios["NewPortfolio"] as IPortfolio;
				Assert.IsTrue(port.CustomPortfolio);
				// The portfolio is saved at creation as NewPortfolio.xml under its own Path.
				Assert.IsTrue(File.Exists(((CUtil.IXMLSerializable)port).Path + "\\NewPortfolio.xml"));

				// Default is selected first so the new share is added to Default, which the next
				// lines read back through Portfolio_Selected.
				main.ProgramContext.TradeEconomy.Portfolio_Selected = main.ProgramContext.TradeEconomy.Portfolios["Default"] as IPortfolio;
				main.DoMenuNewShare();
				IPortfolio def = main.ProgramContext.TradeEconomy.Portfolio_Selected;
				Assert.IsNotNull(def.DataItems["NewShare"]);

				main.DoMenuPortfolioShowInGrid();
				// RowsCount includes the header row, so more than one row means at least one share
				// was listed.
				Assert.IsTrue(((CGrid.GridBase)main.GridStockData).Grid.RowsCount > 1, "the portfolio's shares fill the stock grid");
			});
		}

		[Test] public void TradeControl_SimulateShareSilent()
		{
			RunProgram(delegate(MainClass main, Form form)
			{
				// The portfolio is built directly here rather than through the menu, and the share
				// goes straight into Items. It is set as the simulation portfolio only, not
				// selected in the economy.
				IPortfolio port = new Portfolio();
				port.ID = "SimPortfolio";
				main.ProgramContext.Trader_Simulation.Portfolio_Simulation = port;
				IDataItem di = new DataClassFactory().Create_NewDataClass_And_TestData("SimShare", 100, 300);
				port.DataItems.Items.Add(di);
				port.DataItem_Selected = di;

				main.SetView(ViewsAvailable.UserTradeView.ToString());
				TradeControl tradeControl = Find<TradeControl>(form)[0];
				// The silent simulation is run through the trade control's private click handler
				// with a null sender.
				typeof(TradeControl).GetMethod("buttonSimulateSilent_Click", BindingFlags.NonPublic | BindingFlags.Instance)
					.Invoke(tradeControl, new object[] { null, EventArgs.Empty });

				Assert.IsNotNull(di.TradeStep, "the simulation leaves its trade step on the share");
				Assert.IsTrue(di.TradeStep.DateMaxIndex > 200);
				// DateIndex equal to DateMaxIndex means the trade step reached the last quote.
				Assert.AreEqual(di.TradeStep.DateMaxIndex, di.TradeStep.DateIndex, "every quote was stepped");
			});
		}

		[Test] public void Tree_SelectPortfolio_And_Rename()
		{
			RunProgram(delegate(MainClass main, Form form)
			{
				TreeViewStock market = Find<TreeViewStock>(form).Find(t => !(t is TreeViewCustomPorfolios));
				// Setting SelectedNode raises the tree's selection events, which select the
				// portfolio and show it in the property grid.
				market.SelectedNode = Node(market, "Default");
				IPortfolio def = main.ProgramContext.TradeEconomy.Portfolio_Selected;
				Assert.AreEqual("Default", def.ID);
				Assert.AreSame(def, main.PropertyGrid.SelectedObject, "the property grid shows the selected portfolio");

				main.DoMenuNewPorfolio();
				TreeViewCustomPorfolios custom = Find<TreeViewCustomPorfolios>(form)[0];
				TreeNode node = Node(custom, "NewPortfolio");
				string dir = main.ProgramContext.Configuration.Directories.PortfolioPath;
				string quotes = main.ProgramContext.Configuration.Directories.QuotesDataPath;
				// The quote folder is created first, so there is a folder the rename can move to
				// Renamed.
				Directory.CreateDirectory(quotes + "\\NewPortfolio");
				// OnAfterLabelEdit is TreeView's protected raiser, called with the new label. The
				// tree's own AfterLabelEdit handling runs as after an in-place edit.
				typeof(TreeView).GetMethod("OnAfterLabelEdit", BindingFlags.NonPublic | BindingFlags.Instance)
					.Invoke(custom, new object[] { new NodeLabelEditEventArgs(node, "Renamed") });
				Assert.IsNotNull(main.ProgramContext.TradeEconomy.Portfolios["Renamed"]);
				Assert.IsTrue(File.Exists(dir + "\\Renamed.xml"));
				Assert.IsFalse(File.Exists(dir + "\\NewPortfolio.xml"), "the old file goes");
				Assert.IsTrue(Directory.Exists(quotes + "\\Renamed"), "the portfolio's quote folder is renamed too");
			});
		}

		[Test] public void View_Chart_ShowsChartWindow()
		{
			RunProgram(delegate(MainClass main, Form form)
			{
				IPortfolio port = PortfolioWithShares(main, 1);
				// A null sender and EventArgs.Empty stand for the menu click. The chart is
				// expected for the selected share that PortfolioWithShares set.
				Call(form, "menuViewChart_Click", null, EventArgs.Empty);
				Form chart = null;
				// Every open form is scanned and the last ChartWindow found is kept, so only one
				// chart window should be open.
				foreach (Form f in Application.OpenForms)
					if (f is CGraph.ChartWindow) chart = f;
				Assert.IsNotNull(chart, "the chart window is shown");
				Assert.AreSame(port.DataItem_Selected, ((CGraph.ChartWindow)chart).DataItem);
				chart.Close();
			});
		}

		[Test] public void Tree_ChartIntraday()
		{
			RunProgram(delegate(MainClass main, Form form)
			{
				IPortfolio port = PortfolioWithShares(main, 0);
				DataClassFactory factory = new DataClassFactory();
				// The new data class is selected and then added, in that order; Add gets the same
				// instance through DataItem_Selected.
				port.DataItem_Selected = factory.Create_NewDataClass_And_TestData("Intraday", 100, 10);
				port.DataItems.Add(port.DataItem_Selected, port);
				// Intraday sample quotes are created through the factory before the chart is asked
				// for in intraday form by passing true.
				factory.Create_SampleQuotes_Intraday(100, 1, 4);
				main.DoMenuChartControl(true);
				Form chart = null;
				foreach (Form f in Application.OpenForms)
					if (f is CGraph.ChartWindow) chart = f;
				Assert.IsNotNull(chart, "the intraday chart window is shown");
				Assert.IsTrue(chart.Text.StartsWith("Intraday"));
				chart.Close();
				// IntradayModus is set back to false, so the configuration is left with intraday
				// mode off for whatever runs next.
				main.ProgramContext.Configuration.IntradayModus = false;
			});
		}

		[Test] public void Menu_ChartIntraday_StoredIntradayQuotes()
		{
			RunProgram(delegate(MainClass main, Form form)
			{
				IPortfolio port = PortfolioWithShares(main, 0);
				port.DataItem_Selected = new DataClassFactory().Create_NewDataClass_And_TestData("StoredIntraday", 100, 10);
				port.DataItems.Add(port.DataItem_Selected, port);
				// Intraday quotes of today stored by the program's own Serialize; none in memory.
				DataClassIntraday stored = new DataClassIntraday(port.DataItem_Selected.DataClass);
				stored.QuoteCollection.Add(new Quote(DateTime.Today.AddHours(9), 76.59));
				stored.QuoteCollection.Add(new Quote(DateTime.Today.AddHours(10), 77.1));
				stored.Serialize();
				Call(form, "menuChartIntraday_Click", null, EventArgs.Empty);
				Form chart = null;
				foreach (Form f in Application.OpenForms)
					if (f is CGraph.ChartWindow) chart = f;
				Assert.IsNotNull(chart, "the intraday chart window is shown");
				// Exactly the two quotes written above, at 9:00 and 10:00 today, must be loaded.
				Assert.AreEqual(2, port.DataItem_Selected.DataClass.DataClassIntraday.QuoteCollection.Count, "with the stored intraday quotes");
				chart.Close();
				main.ProgramContext.Configuration.IntradayModus = false;
			});
		}

		[Test] public void TradeControl_IntradaySimulation()
		{
			RunProgram(delegate(MainClass main, Form form)
			{
				IDataItem di = PortfolioWithShares(main, 1).DataItem_Selected;
				// The intraday test button switches on intraday mode and simulates the selected
				// share on intraday data.
				Click(TradeView(main, form), "buttonIntradayTest_Click");
				Assert.IsTrue(main.ProgramContext.Configuration.IntradayModus, "the intraday mode is on");
				Assert.IsTrue(di.TradeStep.Intraday);
				Assert.AreEqual(di.TradeStep.DateMaxIndex, di.TradeStep.DateIndex, "every quote was stepped");
				main.ProgramContext.Configuration.IntradayModus = false;
			});
		}

		[Test] public void Tree_Optimize_OpensTradeView()
		{
			RunProgram(delegate(MainClass main, Form form)
			{
				PortfolioWithShares(main, 1);
				// Another view is shown first, so the assertion proves the optimize command
				// switched tabs itself.
				main.SetView(ViewsAvailable.SelectedIndicatorsView.ToString());
				main.DoMenuOptimize();
				Assert.AreEqual(ViewsAvailable.UserTradeView.ToString(), Find<TabControlStock>(form)[0].SelectedTab.Name, "the trade control's tab is shown");
			});
		}

		[Test] public void Tree_CopyPasteShare()
		{
			RunProgram(delegate(MainClass main, Form form)
			{
				IPortfolio source, target;
				TreeViewCustomPorfolios custom = CustomTree(main, form, out source, out target);
				// CopyPasteProcedure is called with the source's share node and the target
				// portfolio's node, as copy and paste in the tree would pass them.
				Call(custom, "CopyPasteProcedure", Node(custom, source.Name).Nodes[0], Node(custom, target.Name));
				Assert.AreEqual(1, target.DataItems.Count);
				Assert.AreEqual(source.DataItems[0].ID, target.DataItems[0].ID);
				Assert.AreEqual(1, Node(custom, target.Name).Nodes.Count, "the target's node shows the share");
			});
		}

		[Test] public void Tree_DeleteShare_DeclinedOrWriteProtected()
		{
			RunProgram(delegate(MainClass main, Form form)
			{
				IPortfolio source, target;
				TreeViewCustomPorfolios custom = CustomTree(main, form, out source, out target);
				((Portfolio)source).Money = 100000.0;
				source.DataItems[0].Number = 5;
				custom.SelectedNode = Node(custom, source.Name).Nodes[0];
				// Pressing Delete asks for confirmation. MessageShown answers None, which counts
				// as declining, so the share and its number stay unchanged.
				StringAssert.StartsWith("Do you really want to delete", MessageShown(() => Call(custom, "OnKeyUp", new KeyEventArgs(Keys.Delete))));
				Assert.AreEqual(5, source.DataItems[0].Number, "declined: the share is kept as it was");

				source.WriteProtect = true;
				// With WriteProtect set, the portfolio delete menu reports the protection even
				// when the box is answered Yes, and the share count stays at 1.
				StringAssert.Contains("write protected", MessageShown(main.DoMenuPortfolio_Delete, DialogResult.Yes));
				Assert.AreEqual(1, source.DataItems.Count);
			});
		}

		[Test] public void Tree_ResetPortfolioTradings_And_Empty()
		{
			RunProgram(delegate(MainClass main, Form form)
			{
				IPortfolio port = PortfolioWithShares(main, 1);
				((Portfolio)port).Money = 100000.0;
				port.DataItems[0].Number = 5;
				// Setting Number on a share in a funded portfolio records one trade event: 0 to 5
				// shares is one buy.
				Assert.AreEqual(1, port.TradeEvents.Count, "setting the number buys the shares");
				// Resetting trades sets the number back to 0, clears the trade events and leaves
				// Money at 10000.0 rather than the 100000.0 set above.
				main.DoMenuResetPortfolioTrade();
				Assert.AreEqual(0, port.DataItems[0].Number);
				Assert.AreEqual(10000.0, ((Portfolio)port).Money);
				Assert.AreEqual(0, port.TradeEvents.Count);
				// Emptying removes all shares and sets Money to 0.0.
				main.DoMenuResetPortfolio_Empty();
				Assert.AreEqual(0, port.DataItems.Count);
				Assert.AreEqual(0.0, ((Portfolio)port).Money);
			});
		}

		[Test] public void TradeControl_SimulatePortfolioPerDate_Statistics()
		{
			RunProgram(delegate(MainClass main, Form form)
			{
				IPortfolio port = PortfolioWithShares(main, 2);
				TradeControl tradeControl = TradeView(main, form);
				// A fresh statistics control is built from the per-year collection on each call.
				// Its first ListView's row count is the result, and the control is disposed
				// afterwards.
				Func<int> lines = delegate
				{
					port.TradeStepPortfolio.CreateListPerYearCollection();
					TradeStatistics statistics = new TradeStatistics(port, TradeStatisticType.All);
					int count = Find<ListView>(statistics)[0].Items.Count;
					statistics.Dispose();
					return count;
				};
				// The second share is selected, so a share simulation covers only it. The expected
				// 2 lines are the portfolio and that share.
				port.DataItem_Selected = port.DataItems[1];
				Click(tradeControl, "buttonSimulateShare_Click");
				Assert.AreEqual(2, lines(), "the portfolio's line and the simulated share's, not the other's");
				// After the overall portfolio simulation there are 3 lines: the portfolio's line
				// plus one more than after the single-share run.
				Click(tradeControl, "buttonSimulatePortfolio_1_OverallSilent_Click");
				Assert.IsNotNull(port.TradeStepPortfolio);
				Assert.IsTrue(port.TradeStepPortfolio.DateIndex > 200);
				Assert.AreEqual(3, lines(), "one line for the portfolio, one a share");
			});
		}

		[Test] public void Tree_ShowTradeEvents()
		{
			RunProgram(delegate(MainClass main, Form form)
			{
				IDataItem di = PortfolioWithShares(main, 1).DataItem_Selected;
				// The menu item is a private field of the form, clicked through PerformClick as a
				// user would.
				MenuItem menu = (MenuItem)Field(form, "menuShowTradeEvents");
				menu.PerformClick();
				CGrid.GridTrade grid = (CGrid.GridTrade)main.GridTrade;
				// RowsCount 1 is the header alone.
				Assert.AreEqual(1, grid.Grid.RowsCount, "no trade events before a simulation");
				Click(TradeView(main, form), "buttonSimulateShare_Click");
				menu.PerformClick();
				Assert.AreEqual(ViewsAvailable.TradeSystemView.ToString(), Find<TabControlStock>(form)[0].SelectedTab.Name);
				// One row per trade event of the share, plus the header.
				Assert.AreEqual(di.TradeStep.TradeEvents.Count + 1, grid.Grid.RowsCount, "a row a trade event of the share");
			});
		}

		[Test] public void TradeControl_SingleStep_And_Reset()
		{
			RunProgram(delegate(MainClass main, Form form)
			{
				IDataItem di = PortfolioWithShares(main, 1).DataItem_Selected;
				TradeControl tradeControl = TradeView(main, form);
				Click(tradeControl, "buttonSingleStep_Click");
				// The first step's index is the base; each further step must raise DateIndex by
				// exactly one.
				int first = di.TradeStep.DateIndex;
				Click(tradeControl, "buttonSingleStep_Click");
				Assert.AreEqual(first + 1, di.TradeStep.DateIndex, "a step goes one quote on");
				// Stepping continues until a trade event appears or the quotes run out, so the
				// grid check below may also see zero events.
				while (di.TradeStep.TradeEvents.Count == 0 && di.TradeStep.DateIndex < di.TradeStep.DateMaxIndex)
					Click(tradeControl, "buttonSingleStep_Click");
				Assert.AreEqual(di.TradeStep.TradeEvents.Count + 1, Find<CGrid.GridTrade>(tradeControl)[0].Grid.RowsCount, "a row a trade");
				// Reset sets the share's DateIndex back to 0.
				Click(tradeControl, "buttonReset_Click");
				Assert.AreEqual(0, di.TradeStep.DateIndex);
			});
		}

		[Test] public void TradeControl_OptimizeShare()
		{
			RunProgram(delegate(MainClass main, Form form)
			{
				IDataItem di = PortfolioWithShares(main, 1).DataItem_Selected;
				TradeControl tradeControl = TradeView(main, form);
				Click(tradeControl, "buttonOptimizeShare_Click");
				ITradeSystem ts = di.TradeStep.TradeSystem;
				// More than one optimization result means several variants of the trade conditions
				// were tried.
				Assert.IsTrue(ts.OptimizationResults.Count > 1, "one result a variant of the trade conditions");
				Assert.AreEqual(ts.OptimizationResults.Count + 1, Find<CGrid.GridTrade>(tradeControl)[0].Grid.RowsCount, "the simulation grid: a row a variant");
				// After optimizing, the simulation's trade system is a different instance from the
				// one kept on the share's trade step.
				Assert.AreNotSame(ts, main.ProgramContext.Trader_Simulation.TradeSimulation.TradeSystem, "the trade system before optimizing is back");
				// The spreadsheet name joins the share's data class name and the trade system name
				// with " _ ".
				Assert.IsTrue(File.Exists(main.ProgramContext.Configuration.Directories.OptimizationOutputPath + "\\" + di.DataClass.Name + " _ " + ts.Name + ".xls"));
			});
		}

		[Test] public void TradeControl_Prognosis()
		{
			RunProgram(delegate(MainClass main, Form form)
			{
				IDataItem di = PortfolioWithShares(main, 1).DataItem_Selected;
				TradeControl tradeControl = TradeView(main, form);
				Click(tradeControl, "buttonPrognosis_Click");
				// The prognosis steps to the last quote, index Count - 1, and the grid shows its
				// one line under the header.
				Assert.AreEqual(di.DataClass.QuoteCollection.Count - 1, di.TradeStep.DateIndex, "the prognosis is for the last quote");
				Assert.AreEqual(2, Find<CGrid.GridTrade>(tradeControl)[0].Grid.RowsCount, "the prognosis line under the header");
			});
		}

		[Test] public void Toolbar_IntradayMode_And_StopAction()
		{
			RunProgram(delegate(MainClass main, Form form)
			{
				ToolBar toolBar = Find<ToolBar>(form)[0];
				// The toolbar buttons are private fields of the form. The click handler is called
				// with the toolbar as sender and args naming the button.
				ToolBarButton intraday = (ToolBarButton)Field(form, "toolBarButtonIntraday");
				bool before = main.ProgramContext.Configuration.IntradayModus;
				// Pushed is set to the opposite of the current mode before the click, and the mode
				// is expected to follow it.
				intraday.Pushed = !before;
				Call(form, "toolbarButtonView_ButtonClick", toolBar, new ToolBarButtonClickEventArgs(intraday));
				Assert.AreEqual(!before, main.ProgramContext.Configuration.IntradayModus);

				// TerminateAction is cleared before and after, so the assertion shows the stop
				// button set it and no later code sees a stop request.
				main.ProgramContext.Configuration.TerminateAction = false;
				ToolBarButton stop = (ToolBarButton)Field(form, "toolBarButtonStopAction");
				Call(form, "toolbarButtonView_ButtonClick", toolBar, new ToolBarButtonClickEventArgs(stop));
				Assert.IsTrue(main.ProgramContext.Configuration.TerminateAction, "the running action is asked to stop");
				main.ProgramContext.Configuration.TerminateAction = false;
			});
		}

		[Test] public void TradeControl_SimulatePortfolioEachShare()
		{
			RunProgram(delegate(MainClass main, Form form)
			{
				IPortfolio port = PortfolioWithShares(main, 2);
				TradeControl tradeControl = TradeView(main, form);
				// The silent portfolio simulation runs each of the two shares to its last quote.
				Click(tradeControl, "buttonSimulatePortfolioSilent_Click");
				for (int i = 0; i < 2; i++)
					Assert.AreEqual(port.DataItems[i].TradeStep.DateMaxIndex, port.DataItems[i].TradeStep.DateIndex, "each share is simulated to its end");
				Click(tradeControl, "buttonSimulatePortfolio_1_EachShare_Click");
				// Header, one row per share (2) and the portfolio's row: 1 + 2 + 1 = 4.
				Assert.AreEqual(1 + 2 + 1, Find<CGrid.GridTrade>(tradeControl)[0].Grid.RowsCount, "a row a share and the portfolio's");
			});
		}

		[Test] public void TradeControl_SingleStepPortfolio()
		{
			RunProgram(delegate(MainClass main, Form form)
			{
				PortfolioWithShares(main, 2);
				TradeControl tradeControl = TradeView(main, form);
				// The portfolio simulation is reset first, so the single step starts a new day. It
				// shows the header plus one row per share.
				Click(tradeControl, "buttonSimulationPortfolio1Reset_Click");
				Click(tradeControl, "buttonSingleStepPortfolio_Click");
				Assert.AreEqual(1 + 2, Find<CGrid.GridTrade>(tradeControl)[0].Grid.RowsCount, "a row a share for the day");
			});
		}

		[Test] public void TradeControl_OptimizePortfolio()
		{
			RunProgram(delegate(MainClass main, Form form)
			{
				IPortfolio port = PortfolioWithShares(main, 2);
				TradeControl tradeControl = TradeView(main, form);
				Click(tradeControl, "buttonOptimizePortfolio_New_Click");
				// The grid holds one row per optimization result plus the header.
				Assert.AreEqual(port.TradeStepPortfolio.TradeSystem.OptimizationResults.Count + 1, Find<CGrid.GridTrade>(tradeControl)[0].Grid.RowsCount, "the simulation grid: a row a variant");
				// The CSV name joins the portfolio name and the portfolio trade system name with "
				// _ ". More than one line shows more than one variant was written.
				string csv = main.ProgramContext.Configuration.Directories.TradeSystemsTemplatesPath + "\\" + port.Name + " _ " + port.TradeStepPortfolio.TradeSystem.Name + ".csv";
				Assert.IsTrue(File.ReadAllLines(csv).Length > 1, "one line a variant of the trade conditions");
			});
		}

		[Test] public void Tree_AddAssetToCustomPortfolio()
		{
			RunProgram(delegate(MainClass main, Form form)
			{
				IPortfolio source, target;
				TreeViewCustomPorfolios custom = CustomTree(main, form, out source, out target);
				custom.SelectedNode = Node(custom, source.Name).Nodes[0];
				// the tree's right click shows the menu: Popup (Mono raises no Select for its items)
				Call(main.View.ContextMenuTreeView, "OnPopup", EventArgs.Empty);
				foreach (MenuItem item in ((Menu)Field(form, "menuItemAddAssetToPortfolio")).MenuItems)
					if (item.Text == target.Name) item.PerformClick();
				// The same share instance, not a copy, is added to the target, which is then saved
				// with the share's ID in its XML.
				Assert.AreSame(source.DataItems[0], target.DataItems[0]);
				Assert.IsTrue(File.ReadAllText(((CUtil.IXMLSerializable)target).Path + "\\" + target.Name + ".xml").Contains(source.DataItems[0].ID), "the portfolio is saved with the share");
			});
		}

		[Test] public void Tree_SelectShare_PaneShowsNumber()
		{
			RunProgram(delegate(MainClass main, Form form)
			{
				IPortfolio source, target;
				TreeViewCustomPorfolios custom = CustomTree(main, form, out source, out target);
				custom.SelectedNode = Node(custom, source.Name).Nodes[0];
				// The property grid's selected item is climbed to its root. Each category's items
				// are then searched for the Number property.
				GridItem root = main.PropertyGrid.SelectedGridItem;
				while (root.Parent != null) root = root.Parent;
				GridItem number = null;
				foreach (GridItem category in root.GridItems)
					foreach (GridItem item in category.GridItems)
						if (item.Label == "Number") number = item;
				Assert.IsNotNull(number, "the category Performance shows the Number to buy and sell");
				Assert.IsFalse(number.PropertyDescriptor.IsReadOnly);
			});
		}

		[Test] public void Tree_DragShareOntoPortfolio()
		{
			RunProgram(delegate(MainClass main, Form form)
			{
				IPortfolio source, target;
				TreeViewCustomPorfolios custom = CustomTree(main, form, out source, out target);
				// the two portfolios alone, with empty space below them
				for (int i = custom.Nodes.Count - 1; i >= 0; i--)
					if (custom.Nodes[i].Text != source.Name && custom.Nodes[i].Text != target.Name) custom.Nodes.RemoveAt(i);
				// DragEventArgs carries screen coordinates, so the target node's client bounds are
				// converted with PointToScreen.
				System.Drawing.Point drop = custom.PointToScreen(Node(custom, target.Name).Bounds.Location);
				// the dragged node as DoDragDrop hands it on
				DataObject data = new DataObject(Node(custom, source.Name).Nodes[0]);
				// over the empty space no drop is offered
				System.Drawing.Point empty = custom.PointToScreen(new System.Drawing.Point(2, custom.ClientSize.Height - 2));
				DragEventArgs over = new DragEventArgs(data, 0, empty.X, empty.Y, DragDropEffects.Copy, DragDropEffects.Copy);
				Call(custom, "OnDragOver", over);
				Assert.AreEqual(DragDropEffects.None, over.Effect);
				// The drop lands 2 pixels inside the target node's top-left corner, so the hit
				// test finds the target portfolio.
				Call(custom, "OnDragDrop", new DragEventArgs(data, 0, drop.X + 2, drop.Y + 2, DragDropEffects.Copy, DragDropEffects.None));
				Assert.AreEqual(1, target.DataItems.Count);
				Assert.AreEqual(source.DataItems[0].ID, target.DataItems[0].ID);
			});
		}

		[Test] public void Tree_PropertiesFromCustomTree()
		{
			RunProgram(delegate(MainClass main, Form form)
			{
				IPortfolio source, target;
				TreeViewCustomPorfolios custom = CustomTree(main, form, out source, out target);
				// The market tree's selection is cleared, so only the custom tree holds a selected
				// node when Properties runs.
				Find<TreeViewStock>(form).Find(t => !(t is TreeViewCustomPorfolios)).SelectedNode = null;
				custom.SelectedNode = Node(custom, target.Name);
				// the tree a right click shows the menu on (ContextMenu.Show, which then waits for a click)
				typeof(ContextMenu).GetField("src_control", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(main.View.ContextMenuTreeView, custom);
				Click(form, "menuContextProperties_Click");
				Assert.AreEqual(ViewsAvailable.SelectedIndicatorsView.ToString(), Find<TabControlStock>(form)[0].SelectedTab.Name);
			});
		}

		[Test] public void ResetConfiguration_TreesShowNewContext()
		{
			RunProgram(delegate(MainClass main, Form form)
			{
				// the new context Tools > Reset Configuration makes, here in the run's folder
				main.ProgramContext = ProgramContext.CreateProgramContext(TestDataFolder.PathBin, "Default", true);
				main.DoMenuNewPorfolio();
				ITradeEconomy economy = main.ProgramContext.TradeEconomy;
				// The newest portfolio is the last in Items, and its name is looked up because it
				// depends on what the new context already holds.
				string name = economy.Portfolios[economy.Portfolios.Items.Count - 1].Name;
				Assert.IsNotNull(Node(Find<TreeViewCustomPorfolios>(form)[0], name), "the new portfolio is shown at once");
			});
		}

		[Test] public void Tree_ReEvaluateIndicators()
		{
			RunProgram(delegate(MainClass main, Form form)
			{
				IDataClass dc = PortfolioWithShares(main, 1).DataItem_Selected.DataClass;
				// The five-period exponential moving average is created before the quote change,
				// so its last value is computed from the old close.
				IIndicator ema = dc.CreateIndicator("MovingAverageExponential_5");
				int last = dc.QuoteCollection.Count - 1;
				double before = ema.ValuesFloat[last];
				// The last close is raised by 50. After re-evaluation the indicator's last value
				// must differ from the one read before.
				dc.SeriesClose[last] += 50;
				main.DoMenuReEvaluatesDataClass();
				Assert.AreNotEqual(before, ema.ValuesFloat[last], "the indicator follows the changed quote");
			});
		}

		[Test] public void Tree_ShowSelectedIndicatorValues()
		{
			RunProgram(delegate(MainClass main, Form form)
			{
				IPortfolio source, target;
				TreeViewCustomPorfolios custom = CustomTree(main, form, out source, out target);
				custom.SelectedNode = Node(custom, source.Name).Nodes[0];
				// The custom tree is marked active, so the menu reads the selection from it rather
				// than the market tree.
				main.CustomPortfolioTreeViewActive = true;
				((MenuItem)Field(form, "menuShowSelectedIndicatorValues")).PerformClick();
				// The list shows one row per quote date of the share.
				Assert.AreEqual(source.DataItems[0].DataClass.QuoteCollection.Count, ((ListView)main.ListViewShareData).Items.Count, "the Indicator Values tab: a row a date");
			});
		}

		[Test] public void Web_GetAllDataFromInternet_SelectedPortfolio()
		{
			RunProgram(delegate(MainClass main, Form form)
			{
				WithQuoteServer(delegate
				{
					IDataItem di = WebShare(main, "Siemens", "SIE.DE");
					TreeViewCustomPorfolios custom = Find<TreeViewCustomPorfolios>(form)[0];
					custom.FillTreeFromProgramContext();
					custom.SelectedNode = Node(custom, di.Parent.Name);
					main.CustomPortfolioTreeViewActive = true;
					Call(form, "menuContextUpdateQuotesWeb_Click", null, EventArgs.Empty);
					// The download finishes asynchronously, so the test waits up to 20 seconds for
					// the 45 quotes the server holds.
					Assert.IsTrue(WaitFor(() => di.DataClass.QuoteCollection.Count == 45), "the portfolio's share gets its history");
					IPortfolio empty = PortfolioWithShares(main, 0);
					custom.SelectedNode = Node(custom, di.Parent.Name);
					main.ProgramContext.TradeEconomy.Portfolio_Selected = empty;
					// UpdateQuotes is called directly while the selected portfolio is a new empty
					// one. The call must not throw.
					Assert.DoesNotThrow(() => Call(main, "UpdateQuotes"), "the menu's worker, another portfolio selected with no item");
				});
			});
		}

		[Test] public void Web_Tree_ChartAndUpdate()
		{
			RunProgram(delegate(MainClass main, Form form)
			{
				WithQuoteServer(delegate
				{
					IDataItem di = WebShare(main, "Siemens", "SIE.DE");
					// Update and chart completes before returning: the 45 quotes are checked at
					// once, without waiting.
					Call(form, "menuContextUpdateAndChart_Click", null, EventArgs.Empty);
					Assert.AreEqual(45, di.DataClass.QuoteCollection.Count);
					CGraph.ChartWindow chart = null;
					foreach (Form f in Application.OpenForms)
						if (f is CGraph.ChartWindow) chart = (CGraph.ChartWindow)f;
					Assert.AreSame(di, chart.DataItem, "the updated share is charted");
					chart.Close();
				});
			});
		}

		[Test] public void Web_Tree_UpdatePortfolioIndexItems()
		{
			RunProgram(delegate(MainClass main, Form form)
			{
				WithQuoteServer(delegate
				{
					// An empty custom portfolio renamed Dax is the one the reset-from-web menu
					// rebuilds.
					PortfolioWithShares(main, 0).ID = "Dax";
					TreeViewCustomPorfolios custom = Find<TreeViewCustomPorfolios>(form)[0];
					custom.FillTreeFromProgramContext();
					custom.SelectedNode = Node(custom, "Dax");
					main.CustomPortfolioTreeViewActive = true;
					Call(form, "menuResetPortfolioWeb_Click", null, EventArgs.Empty);
					// The portfolio is looked up again by name, so the check covers whatever
					// object the rebuild left under Dax.
					IPortfolio dax = main.ProgramContext.TradeEconomy.Portfolios["Dax"];
					Assert.AreEqual(3, dax.DataItems.Count, "the rebuilt portfolio is kept");
					Assert.AreSame(dax, main.ProgramContext.Trader_Simulation.Portfolio_Simulation, "and simulated");
					TreeViewStock market = Find<TreeViewStock>(form).Find(t => !(t is TreeViewCustomPorfolios));
					// The market tree node for Dax must wrap the same portfolio and list its 3
					// shares as child nodes.
					EForms.TreeNodeStock node = (EForms.TreeNodeStock)Node(market, "Dax");
					Assert.AreSame(dax, node.PortfolioOrDataItem);
					Assert.AreEqual(3, node.Nodes.Count, "and shown at once, an index portfolio in the market tree");
				});
			});
		}

		[Test] public void Web_SingleQuote_And_LastPrice()
		{
			RunProgram(delegate(MainClass main, Form form)
			{
				WithQuoteServer(delegate
				{
					WebShare(main, "723610", "SIE.DE");
					Call(form, "menuQuoteConsors_Click", null, EventArgs.Empty);
					ListView list = (ListView)main.ListViewIntraday;
					Assert.IsTrue(WaitFor(() => list.Items.Count == 1), "one row a share");
					// The expected price is formatted with the current culture, as the list
					// formats it, so the test passes under any decimal separator.
					Assert.AreEqual(76.59.ToString(), list.Items[0].SubItems[4].Text);

					WebShare(main, "Microsoft", "MSFT");
					// The page file is deleted first, so reading it afterwards proves the menu
					// fetched and saved it anew.
					string page = TestDataFolder.PathBin + "Microsoft - Microsoft.txt";
					File.Delete(page);
					Call(form, "menuContextIntradayQuoteLast_Click", null, EventArgs.Empty);
					StringAssert.Contains("39.81", File.ReadAllText(page), "the ECN page is read and kept");
				});
			});
		}

		[Test] public void Web_IntradayQuotes_StartAndStop()
		{
			RunProgram(delegate(MainClass main, Form form)
			{
				WithQuoteServer(delegate
				{
					IDataItem di = IntradayShare(main);
					Call(form, "menuItemIntraday_Start_GetQuotes_Click", null, EventArgs.Empty);
					// Backslashes become forward slashes so the path works on systems that use '/'
					// as the separator.
					string file = (di.DataClass.DataClassIntraday.Path + "\\" + di.DataClass.DataClassIntraday.ID + ".txt").Replace('\\', '/');
					// The file is expected to exist and be non-empty within 20 seconds, once the
					// recorder has saved quotes.
					Assert.IsTrue(WaitFor(() => File.Exists(file) && new FileInfo(file).Length > 0), "the recorder writes the share's intraday quotes");
					Call(form, "menuItemIntraday_Stop_GetQuotes_Click", null, EventArgs.Empty);
					// The first saved line ends with "&" and the price the server returns.
					StringAssert.EndsWith("&39.81", File.ReadAllLines(file)[0]);
					// The recorder object is read from a private field of main, and its save timer
					// from a private field of that object; stopping disables the timer.
					Assert.IsFalse(((Timer)Field(Field(main, "yahooIntraday"), "timerSaveQuotes")).Enabled, "the recorder stops");
				});
			});
		}

		[Test] public void Web_IntradayQuotes_WhichQuotesFetched()
		{
			RunProgram(delegate(MainClass main, Form form)
			{
				WithQuoteServer(delegate
				{
					IntradayShare(main);
					// The same action is run twice. Before a start the fetched-quotes box must not
					// list the symbol; after a start it must.
					Action which = () => Call(form, "menuItemIntraday_WhichQuotesFetched_Click", null, EventArgs.Empty);
					StringAssert.DoesNotContain("MSFT", MessageShown(which), "no symbol before a start");
					Call(form, "menuItemIntraday_Start_GetQuotes_Click", null, EventArgs.Empty);
					StringAssert.Contains("MSFT", MessageShown(which), "the recorded share's symbol");
					// The recorder is stopped at the end, so its timer does not keep fetching once
					// this test is done.
					Call(form, "menuItemIntraday_Stop_GetQuotes_Click", null, EventArgs.Empty);
				});
			});
		}
	}
}

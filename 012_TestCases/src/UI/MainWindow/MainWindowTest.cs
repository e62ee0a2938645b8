using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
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
		static void RunProgram(Action<MainClass, Form> job)
		{
			Exception error = null;
			Timer timer = new Timer();
			timer.Interval = 300;
			timer.Tick += delegate
			{
				timer.Stop();
				Form form = MainClass.Instance.View as Form;
				try { job(MainClass.Instance, form); }
				catch (Exception ex) { error = ex; }
				finally { form.Close(); }
			};
			timer.Start();
			typeof(MainClass).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
			if (error != null)
				throw new Exception(error.Message, error);
		}

		static List<T> Find<T>(Control parent) where T : Control
		{
			List<T> found = new List<T>();
			foreach (Control c in parent.Controls)
			{
				if (c is T) found.Add((T)c);
				found.AddRange(Find<T>(c));
			}
			return found;
		}

		static TreeNode Node(TreeView tree, string text)
		{
			foreach (TreeNode n in tree.Nodes)
				if (n.Text == text) return n;
			return null;
		}

		[Test] public void Start_ShowsTreesStatusBarAndTabs()
		{
			RunProgram(delegate(MainClass main, Form form)
			{
				TreeViewStock market = Find<TreeViewStock>(form).Find(t => !(t is TreeViewCustomPorfolios));
				Assert.IsNotNull(Node(market, "Default"), "the market tree shows the Default portfolio");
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
				main.DoMenuNewPorfolio();
				TreeViewCustomPorfolios custom = Find<TreeViewCustomPorfolios>(form)[0];
				Assert.IsNotNull(Node(custom, "NewPortfolio"), "the new portfolio is shown in the custom tree");
				IPortfolio port = main.ProgramContext.TradeEconomy.Portfolios["NewPortfolio"] as IPortfolio;
				Assert.IsTrue(port.CustomPortfolio);
				Assert.IsTrue(File.Exists(((CUtil.IXMLSerializable)port).Path + "\\NewPortfolio.xml"));

				main.ProgramContext.TradeEconomy.Portfolio_Selected = main.ProgramContext.TradeEconomy.Portfolios["Default"] as IPortfolio;
				main.DoMenuNewShare();
				IPortfolio def = main.ProgramContext.TradeEconomy.Portfolio_Selected;
				Assert.IsNotNull(def.DataItems["NewShare"]);

				main.DoMenuPortfolioShowInGrid();
				Assert.IsTrue(((CGrid.GridBase)main.GridStockData).Grid.RowsCount > 1, "the portfolio's shares fill the stock grid");
			});
		}

		[Test] public void TradeControl_SimulateShareSilent()
		{
			RunProgram(delegate(MainClass main, Form form)
			{
				IPortfolio port = new Portfolio();
				port.ID = "SimPortfolio";
				main.ProgramContext.Trader_Simulation.Portfolio_Simulation = port;
				IDataItem di = new DataClassFactory().Create_NewDataClass_And_TestData("SimShare", 100, 300);
				port.DataItems.Items.Add(di);
				port.DataItem_Selected = di;

				main.SetView(ViewsAvailable.UserTradeView.ToString());
				TradeControl tradeControl = Find<TradeControl>(form)[0];
				typeof(TradeControl).GetMethod("buttonSimulateSilent_Click", BindingFlags.NonPublic | BindingFlags.Instance)
					.Invoke(tradeControl, new object[] { null, EventArgs.Empty });

				Assert.IsNotNull(di.TradeStep, "the simulation leaves its trade step on the share");
				Assert.IsTrue(di.TradeStep.DateMaxIndex > 200);
				Assert.AreEqual(di.TradeStep.DateMaxIndex, di.TradeStep.DateIndex, "every quote was stepped");
			});
		}

		[Test] public void Tree_SelectPortfolio_And_Rename()
		{
			RunProgram(delegate(MainClass main, Form form)
			{
				TreeViewStock market = Find<TreeViewStock>(form).Find(t => !(t is TreeViewCustomPorfolios));
				market.SelectedNode = Node(market, "Default");
				IPortfolio def = main.ProgramContext.TradeEconomy.Portfolio_Selected;
				Assert.AreEqual("Default", def.ID);
				Assert.AreSame(def, main.PropertyGrid.SelectedObject, "the property grid shows the selected portfolio");

				main.DoMenuNewPorfolio();
				TreeViewCustomPorfolios custom = Find<TreeViewCustomPorfolios>(form)[0];
				TreeNode node = Node(custom, "NewPortfolio");
				string dir = main.ProgramContext.Configuration.Directories.PortfolioPath;
				typeof(TreeView).GetMethod("OnAfterLabelEdit", BindingFlags.NonPublic | BindingFlags.Instance)
					.Invoke(custom, new object[] { new NodeLabelEditEventArgs(node, "Renamed") });
				Assert.IsNotNull(main.ProgramContext.TradeEconomy.Portfolios["Renamed"]);
				Assert.IsTrue(File.Exists(dir + "\\Renamed.xml"));
				Assert.IsFalse(File.Exists(dir + "\\NewPortfolio.xml"), "the old file goes");
			});
		}
	}
}

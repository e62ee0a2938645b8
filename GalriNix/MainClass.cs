/*
 * Runs the desktop stock application's main controller: Main creates the single MainClass, stores
 * it in the static instance and calls InitApplication, which builds the View and shows it modally,
 * so the process lives as long as that form. The view hands in its trees, grids, list views, tab
 * control and trade control through the property setters. Menu handlers then work on
 * programContext.TradeEconomy's selected portfolio and data item, switch tab pages and pass the
 * program context on to the page controls. Change events from portfolios, data items, the web feed
 * and financial data all go to OnObjectChanged, which routes them by sender. Web updates run on
 * new threads and use the updateWebFinished flag, which the event handlers set and
 * SleepUntilUpdate polls. The DEBUG symbol defined here keeps this file's Debug.Assert and
 * Debug.WriteLine calls active in every build.
 */
#define DEBUG

using System;
using System.Windows.Forms;
using System.Collections;
using System.Diagnostics;
using Microsoft.Win32;
using CUtil;
using CStock;
using CGraph;
using CTrading;
using CNeural;
using CGrid;
using EForms;
using System.IO;
using System.Resources;
using System.Threading;


namespace GalriNix
{
	public partial class MainClass : CStock.IMainClass, CStock.IViewMenus
	{
		/// <summary>
		/// Created only in InitApplication; until then the status bar helpers and cursor changes
		/// would dereference null.
		/// </summary>
		private IView view = null;

		protected DataGridClass dataGridClass;
		/// <summary>
		/// Shared by every handler; created in the constructor and replaced by
		/// DoMenuResetConfiguration.
		/// </summary>
		private IProgramContext programContext = null;
		/// <summary>
		/// The control fields below stay null until the view assigns them through the properties.
		/// Several methods cast them to TreeView, TabControl or ListView, so the assigned objects
		/// must be those WinForms controls.
		/// </summary>
		private ITreeViewStock treeViewStock;
		private ITreeViewStock treeViewCustomPortfolios;
		private IGrid gridDataView;
		private IGrid gridStockData;
		private PropertyGrid propertyGrid;
		private IListViewShareData listViewShareData;
		private ITabControlStock tabControlStock;
		private ITradeControl tradeControl;
		private IListViewIntraday listViewIntraday;
		private IGridIntraday gridIntraday;
		private IGrid gridTrade;
		/// <summary>
		/// Set by Main before InitApplication, so Instance is already non-null while the View is
		/// being built.
		/// </summary>
		static private MainClass instance = null;
		/// <summary>
		/// Intraday chart windows opened through Initialize_ChartData_AndShow; a window is removed
		/// from the list when it closes.
		/// </summary>
		private ArrayList chartWindows;
		/// <summary>
		/// Daily chart windows opened by ChartShareWindow; these are kept apart from the intraday
		/// list so each kind is checked for duplicates separately.
		/// </summary>
		ArrayList chartWindowsShare;
		/// <summary>
		/// Set to false before a download starts and to true by the download event handlers;
		/// SleepUntilUpdate polls it to end its wait early.
		/// </summary>
		private bool updateWebFinished = false;


		private QuoteUpdater quoteUpdater = null;
		/// <summary>
		/// Collects shares through AddShareToList and fetches them after StartDownload until
		/// StopDownload.
		/// </summary>
		WebYahooIntraday yahooIntraday;
		/// <summary>
		/// Filled on first use by PortfolioWebUpdate and reused afterwards.
		/// </summary>
		private IPortfolio portfolioWebUpdate = null;

		/// <summary>
		/// Chooses between the custom-portfolio tree and the stock-market tree in GetSelectedNode,
		/// GetPortfolios and GetSelectedTreeView.
		/// </summary>
		private bool customPortfolioTreeViewActive = false;
		/// <summary>
		/// ID used to look up, or else create, the portfolio in GetPortfolioWebupdate.
		/// </summary>
		private string webupdate_IntradayPortfolioName = "Webupdate_Intraday_FetchList";

		public MainClass()
		{
			// Any failure is only reported through the assert and then swallowed, so the fields
			// after the failing step stay null. For example, if CreateProgramContext throws, the
			// chart window lists are never created.
			try
			{
				programContext = CStock.ProgramContext.CreateProgramContext(false);
				chartWindows = new ArrayList();
				chartWindowsShare = new ArrayList();
				quoteUpdater = new QuoteUpdater(programContext);
				yahooIntraday = new WebYahooIntraday();
			
			}  
			catch(Exception ex)
			{
				Debug.Assert(false, "Error starting GalriNix " + ex.Message);
			}
		}

		public void InitApplication()
		{
			try
			{	
				// The View must exist before UpdateViewWithTradeSystem and UpdateViewCurrentPath
				// run, because both write into its status bar panels.
				programContext.Logfile.WriteTimeSpanLog("Initializing app");
				view = new View();
				programContext.Logfile.WriteTimeSpanLog("View created");

				// Handlers are attached before the form is shown, so changes made while it is open
				// are caught.
				AttachToObjectChangedEvents();

				AttachToConfigurationChanged();

				Form form = view as Form;
				programContext.Logfile.WriteTimeLog("Start opening View...");
				form.Focus();
				try
				{ 
					// Status bar panel 2 gets the trade system name and panel 3 the application
					// path before the dialog opens.
					UpdateViewWithTradeSystem();
					UpdateViewCurrentPath();
               
					// ShowDialog runs a modal message loop and returns only when the form closes;
					// Main then returns and the UI thread ends.
					if(form!=null)
						form.ShowDialog();
				}
				catch (Exception ex)
				{
					Debug.Assert(false, "General unhandled program exception ",ex.Message);
				}
			}
			catch(Exception ex)
			{
				Debug.Assert(false, "Error in InitApp: " + ex.Message);
			}
		}


		private void AttachToConfigurationChanged()
		{
			// Nothing is attached when either the context or its configuration is null.
			if(programContext !=null)
			{
				IStockObjectBase configuration = programContext.Configuration;
				if(configuration!=null)
				{
					configuration.ObjectChanged += new ObjectChangedEvent(OnConfigurationChanged);
				}
			}
		}


		/// <summary>
		/// WinForms dialogs such as the OpenFileDialog used below need the UI thread to be a
		/// single-threaded apartment.
		/// </summary>
		[STAThread]
		private static void Main() 
		{
			MainClass mainClass = new MainClass();
			instance = mainClass;
			mainClass.InitApplication();
		}

		public static MainClass Instance
		{
			get
			{
				return instance;
			}
		}

		public IProgramContext ProgramContext
		{
			get{return programContext;}
			set{programContext = value;}
		}


		public IView View
		{
			get	{return view;}
			set	{view = value;}
		}

		public IGrid GridDataView
		{
			get	{return gridDataView;}
			set	{gridDataView = value;}
		}

		public IGrid GridStockData
		{
			get{return gridStockData;}
			set{gridStockData = value;}
		}

		public IListViewIntraday ListViewIntraday
		{
			get	{return listViewIntraday;}
			set	{listViewIntraday = value;}
		}

		public IGridIntraday GridIntraday
		{
			get	{return gridIntraday;}
			set	{gridIntraday = value;}
		}

		public PropertyGrid PropertyGrid
		{
			get {return propertyGrid;}
			set {propertyGrid = value;}
		}

		public ITreeViewStock TreeViewStock
		{
			get	{return treeViewStock;}
			set	{treeViewStock = value;}
		}

		public ITreeViewStock TreeViewCustomPortfolios
		{
			get{return treeViewCustomPortfolios;}
			set{treeViewCustomPortfolios = value;}
		}

		public IGrid GridTrade
		{
			// Assigning the trade grid also asks the simulation to install its default trade
			// system; the system that DoTradeSystemBuySell returns is discarded here.
			set
			{
				gridTrade = value;
				DoTradeSystemBuySell();
			}
			get
			{
				return gridTrade;
			}
		}

		public IListViewShareData ListViewShareData
		{
			get {return listViewShareData;}
			set {listViewShareData = value;}
		}

		public bool CustomPortfolioTreeViewActive
		{
			set{customPortfolioTreeViewActive = value;}
			get{return customPortfolioTreeViewActive;}
		}

		public ITabControlStock TabControlStock
		{
			get	{return tabControlStock;}
			set	{tabControlStock = value;}
		}

		public ITradeControl TradeControl
		{
			get	{return tradeControl;}
			set	{tradeControl = value;}
		}


		public void Print() // = main print function - testing only
		{
			// Writes each portfolio's name to the debug output. The inner loop only casts each
			// item, so an entry that is not a DataItem throws InvalidCastException.
			for(int iPort=0; iPort < programContext.TradeEconomy.Portfolios.Items.Count; iPort++)
			{
				CStock.Portfolio port = (CStock.Portfolio)programContext.TradeEconomy.Portfolios[iPort];
				System.Diagnostics.Debug.WriteLine("Portfolio: " + port.Name);
				for(int iData=0; iData < port.DataItems.Count; iData++)
				{
						CStock.DataItem di = (CStock.DataItem)port.DataItems[iData];
				}
			}
		}


		private void ShowFinancialData(CStock.IDataItem myDataItem)
		{
			GridWindow gridWindow = new GridWindow();
			gridWindow.GridBase.CreateGrid(GridTypes.FINANCIALDATA, true);

			IDataClass dc=programContext.TradeEconomy.Portfolio_Selected.DataItem_Selected.DataClass;
			DataClass dcreal = dc as DataClass;

			// Adds one grid row for each property of the item's FinancialData; the dialog is
			// modal.
			gridWindow.GridBase.AddRow_ForEachProperty(myDataItem.FinancialData);

			gridWindow.ShowDialog();
		}


		public bool DoMenuShowQuotes_Window()
		{
			GridWindow gridWindow = new GridWindow();
			gridWindow.GridBase.CreateGrid(GridTypes.QUOTES, true);

			IDataClass dc=programContext.TradeEconomy.Portfolio_Selected.DataItem_Selected.DataClass;

			// Adds one row per quote, in collection order, from the selected item's daily quote
			// collection. The method returns true once the dialog closes.
			for(int i=0;i<dc.QuoteCollection.Count;i++)
			{
				IQuoteBase q = dc.QuoteCollection[i];
				gridWindow.GridBase.AddRow_Single(q, false);
			}

			gridWindow.ShowDialog();

			return true;
		}


		public ITradeSystem DoMenuTradeSystemBuySellChooseFile()
		{
			System.IO.Stream myStream;
			OpenFileDialog dialog = new OpenFileDialog();

			dialog.InitialDirectory = programContext.Configuration.Directories.TradeSystemsTemplatesPath;
			dialog.Filter = "Trade System files (*.xml)|*.xml|All files (*.*)|*.*" ;
			dialog.FilterIndex = 1 ;
			dialog.RestoreDirectory = true ;

			// Returns null when the dialog is cancelled or no stream is opened; otherwise the
			// trade system is read from XML and its ID is set from the chosen file name.
			if(dialog.ShowDialog() == DialogResult.OK)
			{
				if((myStream = dialog.OpenFile()) != null)
				{
					object obj = new TradeSystem();
					XMLSerializable.DeSerializeObject(ref obj, myStream);
					TradeSystem ts = obj as TradeSystem;
					ts.SetIDFromLongFileName(dialog.FileName);
					myStream.Close();

					programContext.TradeEconomy.TradeSimulation.TradeSystem = ts;
					// Drops a four-character extension, for example "Momentum.xml" becomes
					// "Momentum". A FileName shorter than four characters makes Remove throw.
					string newTradeSystemName = ts.FileName.Remove(ts.FileName.Length-4, 4);
					programContext.TradeEconomy.TradeSystemName = newTradeSystemName;

					// save simple economy props
					programContext.TradeEconomy.Serialize_OnlySimpleProperties();

					UpdateViewWithTradeSystem();
				
					return ts;
				}
			}
			return null;
		}


		private void ActivateTabPageAndSetProgramContext(string tabPageName)
		{
			TabControl tc = tabControlStock as TabControl;

			// The page is reselected, and the context passed on, only when another tab is active.
			if(tc.SelectedTab.Name != tabPageName)
			{
				SelectTabPageAndSetProgramContext(tabPageName);
			}
		}

		private void SelectTabPageAndSetProgramContext(string tabPageName)
		{
			// Selects the page by name and then gives programContext to the page's first control.
			// The page must hold an IContextProvider at index 0; otherwise the assert fires. An
			// unknown page name does nothing.
			System.Windows.Forms.TabPage tp = this.SelectTabPage(tabPageName);

			if(tp!=null)
			{
				IContextProvider cp = tp.Controls[0] as IContextProvider;
				if(cp!=null)
				{
					cp.ProgramContext = programContext;
				}
				else
				{
					Debug.Assert(false, "TabPage " + tp.Name + " is not holding stock data ");
				}
			}
		}




		public System.Windows.Forms.TabPage SelectTabPage(string tabPageName)
		{
			TabControl tc = tabControlStock as TabControl;

			// Linear search on the page Name. The first match becomes the SelectedTab, which
			// raises the tab control's selection change; null is returned when no page matches.
			// Callers pass ViewsAvailable member names through ToString.
			for(int tp=0; tp<tc.TabPages.Count ; tp++)
			{
				System.Windows.Forms.TabPage tabp = tc.TabPages[tp];
				if(tabp.Name == tabPageName)
				{
					tc.SelectedTab = tc.TabPages[tp];
					return tabp;
				}
			}

			return null;
		}


		private void FillSelectedIndicatorsListView(IDataItem myDataItem, bool intraday)
		{
			SelectTabPageAndSetProgramContext(ViewsAvailable.SelectedIndicatorsView.ToString());
			System.Windows.Forms.ListView listview = listViewShareData as System.Windows.Forms.ListView;
			// ListView.Clear removes both items and columns, so the previous share's layout does
			// not mix with the new one.
			listview.Clear();
			listViewShareData.FillSelectedIndicators(myDataItem, intraday);
		}


		private EForms.TreeNodeStock GetSelectedNode()
		{
			TreeView trv = null;

			if(customPortfolioTreeViewActive)
			{
				trv = treeViewCustomPortfolios as TreeView;
			}
			else
			{
				trv = treeViewStock as TreeView;
			}

			// The quote and financial data updates call this from a worker thread.
			if(trv.InvokeRequired)
				return (EForms.TreeNodeStock)trv.Invoke(new Func<EForms.TreeNodeStock>(GetSelectedNode));
			// Returns null when nothing is selected; callers dereference the result without
			// checking.
			EForms.TreeNodeStock tns = (EForms.TreeNodeStock)trv.SelectedNode;

			return tns;
		}

		private IPortfolios GetPortfolios()
		{
			IPortfolios returnPortfolios = null;

			if(customPortfolioTreeViewActive)
			{
				// Either branch builds a new collection on each call.
				returnPortfolios = this.Portfolios_Custom();
			}
			else
			{
				returnPortfolios = this.Portfolios_StockMarket();
			}

			return returnPortfolios;
		}

		private ITreeViewStock GetSelectedTreeView()
		{
			ITreeViewStock returnTreeView = null;

			if(customPortfolioTreeViewActive)
			{
				returnTreeView = treeViewCustomPortfolios;
			}
			else
			{
				returnTreeView = treeViewStock;
			}
			return returnTreeView;
		}



		private bool SetSelectedShareOrPortfolio()
		{
			TreeNodeStock tns = GetSelectedNode();

			// The trade system page is selected and the trade control gets the context before the
			// node type is examined.
			SelectTabPageAndSetProgramContext(ViewsAvailable.TradeSystemView.ToString());
			tradeControl.ProgramContext = programContext;

			// Only a share node returns true, after its data class has been loaded from storage in
			// the current intraday mode. The data class used is
			// Portfolio_Selected.DataItem_Selected, not the node's own object. Portfolio and other
			// nodes return false.
			string nodeType = tns.TreeNodeBase;

			switch(nodeType)
			{
				case "Portfolio":
					return false;
				case "Share":
					DataClass.DeSerialize(programContext.TradeEconomy.Portfolio_Selected.DataItem_Selected.DataClass, programContext.Configuration.IntradayModus);
					return true;
				default:
					return false;
			}
		}
          

		public void RefreshChartView()
		{
		}

		public void OnConfigurationChanged(object sender, CUtil.ObjectChangedEventArgs e )
		{
			// Every sender must implement both interfaces, or the cast throws before any property
			// name is checked.
			string objName = ((CUtil.IXMLSerializable)(CStock.IStockObjectBase)sender).Name;
			string propName = e.PropertyName;

			// Each property name is checked in turn. Date changes put a short date into status bar
			// panel 0, and some also redraw the property grid.
			if(propName=="DateMinSimulation")
			{
                this.View.StatusBar.Panels[0].Text = programContext.Configuration.Dates.DateMaxSimulation.ToShortDateString();
				propertyGrid.Refresh();
			}

			if(propName=="DateMaxUserTrade")
			{
                this.View.StatusBar.Panels[0].Text = programContext.Configuration.Dates.DateMaxUserTrade.ToShortDateString();
				propertyGrid.Refresh();
			}
	
			if(propName=="DateMinChartCurrent")
			{
				RefreshChartView();
			}

			if(propName == "DateMaxChartCurrent")
			{
				this.View.StatusBar.Panels[0].Text = programContext.Configuration.Dates.DateMaxChartCurrent.ToShortDateString();
			}

			if(propName == "ChartChanged")
			{
				RefreshChartView();
			}

			// "Intraday" updates the view's intraday toggle button.
			if(propName == "Intraday")
			{
				this.View.SetIntradayButton();
			}
		}

		private bool HandlePortfolioChanged(CStock.IPortfolio port, CUtil.ObjectChangedEventArgs e)
		{
			string propName = e.PropertyName;
			ITreeViewStock treeView = GetSelectedTreeView();

			if(port!=null)
			{
				IDataItem di = e.Sender as IDataItem;
				// The portfolio is saved on every change, before the property-specific step runs.
				port.Serialize();
				switch(propName)
				{
					case "Number":
						// The unboxing casts require OldValue and NewValue to be boxed ints, or
						// InvalidCastException is thrown. The trade is placed at the configured
						// DateMax and moves from the old share count to the new one.
						port.TradeShares(di, programContext.Configuration.Dates.DateMax, (int)e.OldValue, (int)e.NewValue);
						// saved again: the trade has moved the cash (or set a refused number back)
						port.Serialize();
						break;
					case "TransferedMoney":
						break;
					case "Name":
						// Label properties (Name, ID, WKN, Symbol) only redraw the active tree so
						// it shows the new text.
						treeView.Refresh();
						break;
					case "ID":
						treeView.Refresh();
						break;
					case "WKN":
						treeView.Refresh();
						break;
					case "Symbol":
						treeView.Refresh();
						break;
					case "Expiry":
						port.Serialize();
						break;
					case "IntradayIndicators":
						break;
					case "IntradayIndicatorsIntraday":
						break;
					case "DataItem_Serialize":
						break;
					case "SerializePortfolio":
						port.Serialize();
						break;
				}
				// Returns true for any non-null portfolio, even for unlisted property names, so
				// OnObjectChanged stops routing after this call.
				return true;
			}
			return false;
		}


		private bool HandleDataItemChanged(CStock.IDataItem di, CUtil.ObjectChangedEventArgs e)
		{
			ITreeViewStock treeView = GetSelectedTreeView();
			string propName = e.PropertyName;

			if(di != null)
			{
				IPortfolio port;

				switch(propName)
				{
					case "Name":
						treeView.Refresh();
						break;
					case "Symbol":
						treeView.Refresh();
						break;
					case "ToSerialize":
						// "ToSerialize" saves the item's parent portfolio; an item without a
						// parent throws here.
						port = di.Parent;
						port.Serialize();
						break;
				}
			
				// Like the portfolio handler, this returns true for every non-null item, whatever
				// the property.
				return true;
			}
			return false;
		}

		private bool HandleDataFeedHandlerChanged(CUtil.ObjectChangedEventArgs e)
		{
			string propName = e.PropertyName;
			// The property name carries the feed's status message, which is shown in panel 3 and
			// overwrites the file location written by UpdateViewCurrentPath.
			view.SetStatusBarText(3, propName);
			// Only a message containing "Finished download" sets the flag. Any later message
			// clears it again, so a waiting SleepUntilUpdate sees true only until the next status
			// message.
			if(propName.Contains("Finished download"))
			{
				updateWebFinished = true;
			}
			else
			{
				updateWebFinished = false;
			}
			return true;
		}

		/// <summary>
		/// Merges the downloaded last quote into the quote collection. If the stored last quote has
		/// an earlier date it is appended. If the date is equal, the stored last quote is replaced.
		/// If the stored date is later, nothing is added.
		/// </summary>
		private bool HandleFinancialDataDownloadEvent(CUtil.ObjectChangedEventArgs e)
		{
			string propertyName = e.PropertyName;
			// The downloading data item arrives in OldValue, not in the sender.
			CStock.IDataItem dataItem = e.OldValue as CStock.IDataItem;

			this.View.StatusBar.Panels[3].Text = propertyName;

			if(propertyName.Contains("Finished"))
			{
				// Removing a new delegate works because delegates compare by target and method.
				// Each subscription made before UpdateFromWeb is therefore used for one finished
				// download.
				dataItem.FinancialData.ObjectChanged -= new CUtil.ObjectChangedEvent(this.OnObjectChanged);
				IQuote quote = null;
				if(dataItem.DataClass.QuoteCollection.Count >0)
				{
					quote = dataItem.DataClass.QuoteCollection[dataItem.DataClass.QuoteCollection.Count - 1];
					// Only calendar days are compared, so two snapshots from the same day replace
					// each other. For example, a stored last quote from Monday with a download
					// from Tuesday appends; both from Tuesday replaces the stored one.
					if(quote.DATE.Date < dataItem.FinancialData.LastQuote.DATE.Date)
					{
						dataItem.DataClass.QuoteCollection.Add(dataItem.FinancialData.LastQuote);
					}
					else if(quote.DATE.Date == dataItem.FinancialData.LastQuote.DATE.Date )
					{
						dataItem.DataClass.QuoteCollection.RemoveAt(dataItem.DataClass.QuoteCollection.Count-1);
						dataItem.DataClass.QuoteCollection.Add(dataItem.FinancialData.LastQuote);
					}
				}
				else
				{
					// With an empty collection the downloaded quote becomes the first entry.
					quote = dataItem.FinancialData.LastQuote;
					dataItem.DataClass.QuoteCollection.Add(dataItem.FinancialData.LastQuote);
				}

				// The whole data class is saved after the merge.
				dataItem.DataClass.Serialize();
			}
			// Set for every event, not only the finished one, so SleepUntilUpdate may stop waiting
			// on an earlier status event.
			updateWebFinished = true;

			return true;
		}

		public void OnObjectChanged(object sender, CUtil.ObjectChangedEventArgs e )
		{
			string objName = ((CUtil.IXMLSerializable)(CStock.IStockObjectBase)sender).Name;

			// Routing order: portfolio, data item, web feed, financial data, and finally a
			// property grid refresh for anything else.
			CStock.IPortfolio port    = sender as CStock.IPortfolio;
			CStock.IDataItem di   = sender as CStock.IDataItem;

			if(port!=null)
			{
				if(HandlePortfolioChanged(port, e) == true)
				{
					return;
				}
			}

			if(di!=null)
			{
				if(HandleDataItemChanged(di, e) == true)
				{
					return;
				}
			}

			// An exact type comparison, so subclasses of WebYahoo or FinancialData fall through to
			// the property grid refresh.
			if(sender.GetType()== typeof(CStock.WebYahoo))
			{
				HandleDataFeedHandlerChanged(e);
				return;
			}

			if(sender.GetType()== typeof(CStock.FinancialData))
			{
				HandleFinancialDataDownloadEvent(e);
				return;
			}

			propertyGrid.Refresh();
		}

		public bool UpdateViewWithTradeSystem()
		{
			// Panel 2 holds the trade system name; both update methods always return true.
			view.StatusBar.Panels[2].Text = "TradeSystem: " + programContext.TradeEconomy.TradeSystemName;
			return true;
		}

		public bool UpdateViewCurrentPath()
		{
			view.StatusBar.Panels[3].Text = "File location: " + programContext.Configuration.Directories.ApplicationPath;
			return true;
		}

		public CStock.ITradeSystem DoTradeSystemBuySellSystemChange()
		{
			DialogTradeSystem dlg = new DialogTradeSystem(programContext);

			if(dlg.ShowDialog()== DialogResult.OK)
			{
				// On OK the dialog's system is installed and its ID is used as the economy's trade
				// system name; cancelling returns null.
				programContext.TradeEconomy.TradeSimulation.TradeSystem = dlg.TradeSystem;
				programContext.TradeEconomy.TradeSystemName = dlg.TradeSystem.ID;
				UpdateViewWithTradeSystem();
				return dlg.TradeSystem;
			}
			return null;
		}

		public CStock.ITradeSystem DoTradeSystemBuySell()
		{
			ITradeSystem returnTradeSystem = null;

			// Returns null when SetDefaultTradeSystem reports failure; otherwise it returns the
			// trade system now held by the economy's simulation.
			if(programContext.Trader_Simulation.TradeSimulation.SetDefaultTradeSystem())
				returnTradeSystem = programContext.TradeEconomy.TradeSimulation.TradeSystem;

			return returnTradeSystem;
		}

		private void ShowTradeSystemDialog()
		{
		}


		public void DoMenuReEvaluatesPortfolio()
		{
			programContext.TradeEconomy.Portfolio_Selected.ReEvaluates();
		}

		public void DoMenuShowSelectedIndicatorValues()
		{
			// The indicator list is filled only when a share node is selected.
			if(SetSelectedShareOrPortfolio() == true)
			{
				FillSelectedIndicatorsListView(programContext.TradeEconomy.Portfolio_Selected.DataItem_Selected, false);
			}
		}


		public void DoMenuNewShare()
		{
			IPortfolio port = programContext.TradeEconomy.Portfolio_Selected;

			// Every call uses the same ID, "NewShare", so repeated calls add items sharing it.
			IDataClass dc = new DataClassDaily();
			dc.ID = "NewShare";
			DataItem di = new DataItem();
			di.Parent = port;
			// The change handler is attached before the item is added, so later edits of the new
			// item reach OnObjectChanged.
			di.ObjectChanged += new ObjectChangedEvent(OnObjectChanged);
			di.DataClass = dc;
			di.ID = dc.ID;
			di.Parent = port;
			port.DataItems.Items.Add(di);

			// The item is saved first and its portfolio second, so the stored portfolio's list
			// includes the new item.
			di.Serialize();
			port.Serialize();

			ITreeViewStock treeView = GetSelectedTreeView();
			treeView.Refresh();

			// selection
			treeView.Select_MainNode(port.Name);
			treeView.Select_SubNode(di.Name);
		}


		public void DoMenuNewPorfolio()
		{
			IPortfolio port = new Portfolio();
			port.CustomPortfolio = true;
            port.ID = "NewPortfolio";
			// Each pass looks up port.Name and, if a portfolio with that name exists, sets the ID
			// to the next numbered candidate. If the first two lookups both hit, the ID ends as
			// NewPortfolio2. After the last pass, NewPortfolio99 is kept without being checked.
			for(int i=1; i<100;i++)
			{
				if(programContext.TradeEconomy.Portfolios[port.Name] != null)
				{
					port.ID = "NewPortfolio" + i;
				}
				else
				{
					break;
				}
			}
            
			// Saved before it is added to the economy and wired to OnObjectChanged; only the
			// custom tree is refreshed because the portfolio is flagged as custom.
			port.Serialize();
			programContext.TradeEconomy.Portfolios.Items.Add(port);
			port.ObjectChanged += new ObjectChangedEvent(OnObjectChanged);
			ITreeViewStock treeView = treeViewCustomPortfolios;
			treeView.Refresh();
		}


		public void DoMenuOptimize()
		{
			// The selected data class is loaded and the trade control gets the context before the
			// user trade page is shown.
			DataClass.DeSerialize(programContext.TradeEconomy.Portfolio_Selected.DataItem_Selected.DataClass, programContext.Configuration.IntradayModus); 
			tradeControl.ProgramContext = programContext;
			SelectTabPageAndSetProgramContext(ViewsAvailable.UserTradeView.ToString());
		}

		public void DoMenuProperties(Object selectedNode)
		{
			TreeNodeStock tns = selectedNode as TreeNodeStock;
			CStock.IPortfolio port;
			CStock.IDataItem di;

			string nodeType = tns.TreeNodeBase;
			switch(nodeType)
			{
				case "Portfolio":
					// A portfolio node is only cast. A share node first opens the modal financial
					// data grid; in both cases the indicators page is selected afterwards.
					port = (CStock.IPortfolio)tns.PortfolioOrDataItem;
					break;
				case "Share": // show financial data
					di = (CStock.IDataItem)tns.PortfolioOrDataItem;
					this.ShowFinancialData(di);
					break;
			}

			string selectedNodeName = tns.Text;

			SelectTabPageAndSetProgramContext(ViewsAvailable.SelectedIndicatorsView.ToString());
		}

		public void DoMenuToolsCustomize()
		{
			FormCustomize dlg = new FormCustomize();
			dlg.ShowDialog();
		}

		public void DoMenuToolsOptions()
		{
			FormOptions dlg = new FormOptions("", gridDataView, new DataGridClass(), programContext);
			// Exceptions raised while the dialog is open are reported with a hint about the
			// configured dates and are not rethrown.
			try
			{
				dlg.ShowDialog();
			}
			catch(Exception ex)
			{
				Debug.Assert(false, "Error showing configuration dialog - perhaps the date configured is wrong ? ",ex.Message);
			}
		}


		public void DoMenuResetConfiguration()
		{
			string appStartUpPath = Application.StartupPath + "\\";
    	
			// The stored last path is cleared before a new context is created from the startup
			// directory with "Default".
			CStock.ProgramContext.Reg_ResetLastPath();
   	
			programContext = CStock.ProgramContext.CreateProgramContext(appStartUpPath, "Default", true);
			// Trees, property grid and path panel are refilled from the new context. Page controls
			// keep the previous context until SelectTabPageAndSetProgramContext hands them the new
			// one.
			RefreshAll();
			UpdateViewCurrentPath();
		}

        

		public void DoMenuUpdateStandardPorfolio_Names()
		{
			// These three updates run synchronously on the UI thread, with a wait cursor shown for
			// the duration.
			this.View.Cursor = Cursors.WaitCursor;
			this.quoteUpdater.UpdateStandardPorfolio_Names();
			this.View.Cursor = Cursors.Default;
		}

		public void DoMenuUpdateStandardPorfolio_Quotes()
		{
			this.View.Cursor = Cursors.WaitCursor;
			this.quoteUpdater.UpdateStandardPorfolio_OnlyQuotes();
			this.View.Cursor = Cursors.Default;
		}

		public void DoMenuUpdateResetAllStandardPorfolios()
		{
			this.View.Cursor = Cursors.WaitCursor;
			this.quoteUpdater.GetSpecialDataForPortfolio();
			this.View.Cursor = Cursors.Default;
		}


		public void DoMenuHelpAbout()
		{
			FormAbout dlg = new FormAbout();
			dlg.ShowDialog();
		}


		public void RefreshTree()
		{
			ITreeViewStock treeView = GetSelectedTreeView();
			// Only the tree that is currently active is refilled.
			treeView.FillTreeFromProgramContext();
		}
		
		public void DoModeUserTrade()
		{
			TreeNodeStock tns = GetSelectedNode();

			SelectTabPageAndSetProgramContext(ViewsAvailable.UserTradeView.ToString());
			tradeControl.ProgramContext = programContext;

			// A portfolio node stops after the page switch. Every other node loads the selected
			// data class and selects the page again, so the page control receives the context
			// after the load.
			string nodeType = tns.TreeNodeBase;

			switch(nodeType)
			{
				case "Portfolio":
					return;
				case "Share":
					{
						DataClass.DeSerialize(programContext.TradeEconomy.Portfolio_Selected.DataItem_Selected.DataClass, programContext.Configuration.IntradayModus); 
						SelectTabPageAndSetProgramContext(ViewsAvailable.UserTradeView.ToString());
					}
					break;
				default:
					{
						DataClass.DeSerialize(programContext.TradeEconomy.Portfolio_Selected.DataItem_Selected.DataClass, programContext.Configuration.IntradayModus); 
						SelectTabPageAndSetProgramContext(ViewsAvailable.UserTradeView.ToString());
					}
					break;
			}
		}

		public void DoStopAction()
		{
			try
			{
				Debug.WriteLine("MainClass - Terminating Action! ");
				// Only sets the TerminateAction flag; nothing here waits for an action to stop or
				// clears the flag afterwards.
				programContext.Configuration.TerminateAction = true;
			}
			catch(Exception ex)
			{
				Debug.WriteLine("MainClass - Error terminating Action: " + ex.Message);
			}
		}


		public void RefreshAll()
		{
			this.View.Cursor = Cursors.WaitCursor;

			// Both trees are refilled whichever one is active, and the property grid is pointed at
			// the selected portfolio.
			treeViewStock.FillTreeFromProgramContext();
			treeViewCustomPortfolios.FillTreeFromProgramContext();

			propertyGrid.SelectedObject = programContext.TradeEconomy.Portfolio_Selected;
			propertyGrid.Refresh();

			this.View.Cursor = Cursors.Default;
		}

		public void DoMenuPortfolio_Delete()
		{
			ITreeViewStock treeView = GetSelectedTreeView();
			// Removes whatever node is selected in the active tree.
			treeView.DeleteSelectedNode();
		}

		public void DoMenuResetPortfolioTrade()
		{
			programContext.TradeEconomy.Portfolio_Selected.ResetTradings();
			RefreshTree();
		}

		public void DoMenuResetPortfolio_Empty() 
		{
			programContext.TradeEconomy.Portfolio_Selected.Reset_Empty();
			RefreshTree();
		}


		public void DoMenuRefreshPortfolio()
		{
			programContext.TradeEconomy.Portfolio_Selected.RefreshShareData();
		}


		public void SetView(string strTabName)
		{
			this.SelectTabPage(strTabName);
		}

	
		private void GetInstallerStartDirectory()
		{
		}

		private void DownloadUpateFile()
		{
		}

		public void DoModeUserTrade(bool enter)
		{
			// Entering needs at least one quote, because qc[0] on an empty collection throws.
			IListQuotes qc = programContext.TradeEconomy.Portfolio_Selected.DataItem_Selected.DataClass.QuoteCollection;

			if(enter) // now use min and max
			{

				// On entry the user trade and chart ranges all start and end at the first quote's
				// date, so trading begins at the start of the history.
				programContext.Configuration.Dates.DateMinUserTrade = ((CStock.Quote)qc[0]).DATE;
				programContext.Configuration.Dates.DateMaxUserTrade = ((CStock.Quote)qc[0]).DATE;
				programContext.Configuration.Dates.DateMinChartCurrent = ((CStock.Quote)qc[0]).DATE;
				programContext.Configuration.Dates.DateMaxChartCurrent = ((CStock.Quote)qc[0]).DATE;
			}
			else
			{
				// On exit the user trade and simulation ranges go back to the reset dates; the
				// chart dates are left as they are.
				programContext.Configuration.Dates.DateMinUserTrade = programContext.Configuration.Dates.DateMinReset;
				programContext.Configuration.Dates.DateMaxUserTrade = programContext.Configuration.Dates.DateMaxReset;
				programContext.Configuration.Dates.DateMinSimulation= programContext.Configuration.Dates.DateMinReset;
				programContext.Configuration.Dates.DateMaxSimulation = programContext.Configuration.Dates.DateMaxReset;
			}
		}

		/// <summary>
		/// Shows the trade events of the last simulation of the selected share (of the simulation
		/// portfolio or of the portfolio selected in the tree) in the trade results grid; empty
		/// before any simulation.
		/// </summary>
		public void DoMenuShowTradeEvents(bool simulationPortfolio)
		{
			SelectTabPageAndSetProgramContext(ViewsAvailable.TradeSystemView.ToString());
			// The grid is cleared and recreated before the check, so it ends empty when there is
			// nothing to write. Writing the events requires gridTrade to be a CGrid.GridTrade.
			gridTrade.ClearGridRows();
			gridTrade.CreateGrid(GridTypes.TRADEEVENTS, true);
			CStock.IPortfolio port = simulationPortfolio ? programContext.Trader_Simulation.Portfolio_Simulation : programContext.TradeEconomy.Portfolio_Selected;
			if (port != null && port.DataItem_Selected != null)
				((CGrid.GridTrade)gridTrade).WriteTradeEvents(port.DataItem_Selected.TradeStep.TradeEvents);
		}

		public void DoMenuRefreshShareItems()
		{
			try
			{
				programContext.Trader_Simulation.RefreshShareItems();
				RefreshTree();
			}
			catch(Exception ex)
			{
				// Failures are reported and swallowed, so the tree refresh is skipped when the
				// refresh of share items throws.
				Debug.Assert(false, "Error refreshing share items " + ex.Message);
			}
		}

		private void UpdateFinancialData(CStock.IDataItem di)
		{
			// Subscribing before UpdateFromWeb lets the finished event reach
			// HandleFinancialDataDownloadEvent, which merges the quote and then unsubscribes.
			di.FinancialData.ObjectChanged += new ObjectChangedEvent(OnObjectChanged);
			di.FinancialData.UpdateFromWeb(true);
		}

		private void UpdateFinancialData(CStock.IPortfolio port)
		{
			// Items are handled one after another, each waiting up to about a second in
			// SleepUntilUpdate, and the portfolio is saved once at the end.
			for(int i=0; i<port.DataItems.Count; i++)
			{
				IDataItem di = port.DataItems[i];
				GetShareIntradayQuotes(di);
			}
			port.Serialize();
		}

		private void UpdateFinancialData()
		{
			IPortfolio port    = programContext.TradeEconomy.Portfolio_Selected;
			ITreeViewStock treeView = GetSelectedTreeView();
			System.Windows.Forms.TreeNode tn = this.GetSelectedNode();

			// The whole portfolio is updated when the selected node's text equals the selected
			// portfolio's name, that is, when its own node is selected. Otherwise only the
			// selected item is updated.
			if(port.Name == tn.Text)
			{
				this.UpdateFinancialData(port);
				ShowPortfolioInStockGrid();
			}
			else
			{
				CStock.IDataItem di = port.DataItem_Selected;
				this.UpdateFinancialData(di);
			}
		}

		private void SleepUntilUpdate()
		{
			// Up to 100 waits of 10 ms, about one second in all, ending early once the flag is
			// true. A timeout returns silently, so callers cannot tell it apart from success.
			for(int i=0; i<100; i++)
			{
				Thread.Sleep(10);
				if(this.updateWebFinished == true)
					break;
			}
		}


		private void UpdateQuotes()
		{
			IDataItem di=null; 
			IPortfolio port    = programContext.TradeEconomy.Portfolio_Selected;
			System.Windows.Forms.TreeNode tn = this.GetSelectedNode();

			// For a portfolio node the flag is reset before each item's request and the code waits
			// after it. A single item is requested with true and no wait.
			if(port.Name == tn.Text)
			{
				for(int i=0; i<port.DataItems.Count; i++)
				{
					CStock.IDataItem iDi = port.DataItems[i];
					this.updateWebFinished = false;
					quoteUpdater.UpdateSingleDataItemQuotes(iDi, false);
					SleepUntilUpdate();
				}
			}
			else
			{
				try
				{
					di = programContext.TradeEconomy.Portfolio_Selected.DataItem_Selected;
					// This branch catches and reports failures; the portfolio branch above has no
					// handler.
					quoteUpdater.UpdateSingleDataItemQuotes(di, true);
				}
				catch(Exception ex)
				{
					// di is still null here when no item is selected or DataItem_Selected itself
					// throws; the message then names no item.
					Debug.Assert(false, "Error getting quotes for: " + (di != null ? di.Name : "") + "; " +ex.Message);
				}
			}
		}


		/// <summary>
		/// UpdateFinancialData runs on a new thread; the tree selection is read and the grid
		/// updated on the UI thread.
		/// </summary>
		public void DoMenuUpdateFinancialData()
		{
			// The thread is a foreground thread by default, so it keeps the process running until
			// it ends, even after the main form closes.
			System.Threading.Thread th = new Thread(new ThreadStart(this.UpdateFinancialData));
			th.Start();
		}

		public void DoMenuUpdateQuotes()
		{
			// Returns at once; the quote update runs on its own foreground thread.
			System.Threading.Thread th = new Thread(new ThreadStart(this.UpdateQuotes));
			th.Start();
		}

		public void DoMenuNetworkNeuralTest()
		{
			// Neural
			TestNeuronalNetwork neuralTest = new TestNeuronalNetwork(programContext);
			// Training and the test simulation both run synchronously on the calling thread.
			neuralTest.TrainNetworkNeural();
			neuralTest.SimulateTest();
		}

		public void DoMenuIndicatorBuilder()
		{
            
			DialogIndicatorBuilder dlg = new DialogIndicatorBuilder(programContext);
			dlg.ShowDialog();
		}


		public void DoMenuUpdateSymbols()
		{
		
			SymbolTable_WKN symTabWKN = new SymbolTable_WKN();


			for(int i = 0; i<programContext.TradeEconomy.Portfolio_Selected.DataItems.Count; i++)
			{
				CStock.IDataItem di = programContext.TradeEconomy.Portfolio_Selected.DataItems[i];
				CStock.IDataClass dc = programContext.TradeEconomy.Portfolio_Selected.DataItems[i].DataClass;

				Debug.Assert(false, "SW Error : Implementation changed: DoMenuUpdateSymboly - WKN there any more");
			}
			
			programContext.TradeEconomy.Portfolio_Selected.Serialize();
		}

		public void DoMenuTWS()
		{
		}

		public void DoMenuGetSingleQuote()
		{
			this.View.Cursor = Cursors.WaitCursor;
			// SelectTabPage does not pass a context on, so the list view gets the context directly
			// here. It must implement IContextProvider or the cast throws.
			SelectTabPage(ViewsAvailable.SelectedIndicatorsView.ToString());
			((IContextProvider)listViewIntraday).ProgramContext = programContext;
			listViewIntraday.UpdateQuotes();
			this.View.Cursor = Cursors.Default;
		}

		public void DoMenuActivateIntraday()
		{
			this.View.Cursor = Cursors.WaitCursor;
			SelectTabPage(ViewsAvailable.IntradayView.ToString());
			((IContextProvider)gridIntraday).ProgramContext = programContext;
            // The selected portfolio is filled in only when the grid is created successfully.
            if (gridIntraday.CreateGrid(GridTypes.INTRADAY, true)) 
                gridIntraday.FillPortfolioGrid(programContext.TradeEconomy.Portfolio_Selected);
			this.View.Cursor = Cursors.Default;
		}

		public void DoMenuAddOneDay()
		{
			programContext.TradeEconomy.AddOneDay();
		}

		public void SaveInExcel()
		{
			if(programContext.TradeEconomy!=null)
			{
				string fName = EForms.Dialogs.InputBox.Show("Please insert filename", "Excel Filename");
				if(fName != null && fName != String.Empty)
				{
					// The check looks for ".xls" anywhere in the name: "report" becomes
					// "report.xls", while "a.xlsx" is kept unchanged. An empty or cancelled input
					// writes nothing.
					if(!fName.Contains(".xls"))
					{
						fName += ".xls";
					}
					// The file is placed in the economy's Path directory.
					programContext.TradeEconomy.ExcelFileName = programContext.TradeEconomy.Path + "\\" + fName;
					programContext.WriteEconomyInExcel(programContext.TradeEconomy.ExcelFileName);
				}
			}
			else
			{
				MessageBox.Show("Could not write to Excel file ");
			}
		}

		private void OnClosedChartWindow(object sender, System.EventArgs e)
		{
			CGraph.ChartWindow cw = sender as CGraph.ChartWindow;
			// The same handler serves both window lists; ArrayList.Remove does nothing for the
			// list that does not hold the window.
			cw.Closed-= new EventHandler(this.OnClosedChartWindow);
			chartWindows.Remove(cw);
			chartWindowsShare.Remove(cw);
		}

		private bool ReturnIfChartWindowExists(CStock.IDataItem di)
		{
			// Windows are matched by data class ID; only the intraday list is searched.
			for(int i = 0; i<chartWindows.Count; i++)
			{
				ChartWindow chartw = chartWindows[i] as ChartWindow;
				if(chartw.DataItem.DataClass.ID == di.DataClass.ID)
				{
					return true;
				}
			}
			return false;
		}

		private void Initialize_ChartData_AndShow(IDataItem di)
		{
			try
			{
				programContext.Logfile.WriteTimeSpanLog("       -show chart from MainWindow");
				CGraph.ChartWindow chartwindow = new ChartWindow();

				// A window is listed and shown, without blocking, only when its chart data
				// initializes; otherwise it is dropped without a message.
				if(chartwindow.Initialize_ChartData(programContext, di))
				{
					this.chartWindows.Add(chartwindow);
					chartwindow.Closed+= new EventHandler(this.OnClosedChartWindow);
					chartwindow.Show();
				}
			}
			catch (Exception ex)
			{
				Debug.Assert(false, "SW Error - init chart data " + ex.Message);
			}
		}

		public void ChartIntradayWindow(CStock.IDataItem di)
		{
			this.View.Cursor = Cursors.WaitCursor;
			// Intraday mode is switched on even when a window for the share already exists and
			// nothing new opens.
			programContext.Configuration.IntradayModus = true;

			if(ReturnIfChartWindowExists(di) == true)
			{
				this.View.Cursor = Cursors.Default;
			}
			else
			{

				try
				{
					// The share's stored intraday quotes are read when it holds none in memory.
					if(di.DataClass.DataClassIntraday.QuoteCollection.Count < 1)
						di.DataClass.DeSerialize_IntradayPart();
					// The count is checked again after loading; a share that is still empty gets a
					// message instead of a chart.
					if(di.DataClass.DataClassIntraday.QuoteCollection.Count < 1)
					{
						MessageBox.Show("No quote data for this share available - hint: try with normal (not intraday) data.  " + di.DataClass.Name);
					}
					else
					{
						this.Initialize_ChartData_AndShow(di);
					}

				}
				catch(Exception ex)
				{
					Debug.Assert(false, "Error updating chart intraday for " + di.Name,ex.Message);
				}
				this.View.Cursor = Cursors.Default;
			}
		}

		public void RefreshIntradayChart(IDataClass dc)
		{
			try
			{
				// Redraws the first chart of every intraday window for the data class; each such
				// window must hold at least one chart.
				for(int i = 0; i<chartWindows.Count; i++)
				{
					ChartWindow chartw = chartWindows[i] as ChartWindow;
					if(chartw.DataItem.DataClass.ID == dc.ID)
					{
                        chartw.Charts[0].RefreshChart();
					}
				}
			}
			catch(Exception ex)
			{
				Debug.Assert(false, "Error updating chart intraday for " + dc.Name,ex.Message);
			}
		}

		public void DoMenuReEvaluatesDataClass() 
		{
			programContext.TradeEconomy.Portfolio_Selected.DataItem_Selected.DataClass.ReEvaluates();
		}

		private void ChartShareWindow(CStock.IDataItem di)
		{
			try
			{
				this.View.Cursor = Cursors.WaitCursor;
				// Daily mode is set before the duplicate check, even when an open window makes the
				// method return early.
				programContext.Configuration.IntradayModus = false;
				for(int i = 0; i<chartWindowsShare.Count; i++)
				{
					ChartWindow chartw = chartWindowsShare[i] as ChartWindow;
					// Windows without a DataItem are skipped when looking for an existing window.
					if(chartw.DataItem!=null && chartw.DataItem.DataClass.ID == di.DataClass.ID)
					{
						this.View.Cursor = Cursors.Default;
						return;
					}
				}

				try
				{
					ChartWindow chartwindow = new ChartWindow();

					if(chartwindow.Initialize_ChartData(programContext, di))
					{
						chartwindow.Closed+= new EventHandler(this.OnClosedChartWindow);
						this.chartWindowsShare.Add(chartwindow);
						chartwindow.Show();
					}
					else
					{
						// Each failed initialization that CheckUpdateShare answers with true leads
						// to a new ChartShareWindow call.
						this.ChartDataNotAvailable(di);
					}
				}
				catch(Exception ex)
				{
					Debug.Assert(false, "Error updating chart intraday for " + di.Name,ex.Message);
				}
				this.View.Cursor = Cursors.Default;
 
			}
			catch(Exception ex)
			{
				Debug.Assert(false, "Error updating chart intraday for " + di.Name, ex.Message);
			}
		}




		public void ChartDataNotAvailable(CStock.IDataItem di)
		{
			if(quoteUpdater.CheckUpdateShare(di)==true)
			{
   				this.ChartShareWindow(di);
			}
		}



		public void DoMenuChartControl(bool intraday)
		{
			try
			{
				CStock.IDataItem di = programContext.TradeEconomy.Portfolio_Selected.DataItem_Selected;
				if(intraday == true)
				{
					this.ChartIntradayWindow(di);
				}
				else
				{
					this.ChartShareWindow(di);
				}
			}
			catch(Exception ex)
			{
				Debug.Assert(false, "SW Error - Plotting " + ex.Message);
			}
		}


		public void DoMenuWebupdateAndChart(bool intraday)
		{
			// The quote update only starts on another thread, so the chart opens right away with
			// the data held at that moment.
			DoMenuUpdateQuotes();
			CStock.IDataItem di = programContext.TradeEconomy.Portfolio_Selected.DataItem_Selected;
			if(intraday == true)
			{
				this.ChartIntradayWindow(di);
			}
			else
			{
				this.ChartShareWindow(di);
			}
		}


		private void ShowIndicatorIntradayCharts()
		{
			IIndicators ind = programContext.TradeEconomy.Portfolio_Selected.DataItem_Selected.DataClass.IndicatorsIntraday;

			for(int i=0; i<ind.Count; i++)
			{
				// Intraday DataClass
				IIndicator curInd = ind[i];

				IDataClass dc = programContext.TradeEconomy.Portfolio_Selected.DataItem_Selected.DataClass;
				if(curInd.Values.Count < programContext.TradeEconomy.Portfolio_Selected.DataItem_Selected.DataClass.QuoteCollection.Count)
				{
					if(dc.QuoteCollection == null)
					{
						dc.DeSerialize_IntradayPart();
					}
				}
			}
		}


		public void DoMenuIntradayQuoteLast()
		{ 
			this.View.Cursor = Cursors.WaitCursor;
			CStock.IDataItem di = programContext.TradeEconomy.Portfolio_Selected.DataItem_Selected;
			CStock.YahooFeedSockets.GetYahoo_RealtimeECN(di, "http://finance.yahoo.com/q/ecn?s=");

			this.View.Cursor = Cursors.Default;
		}


		public QuoteUpdater QuoteUpdater
		{
			get{return this.quoteUpdater;}
		}

		private void ShowPortfolioInStockGrid()
		{
			// The stock grid must also implement IGridStockData; otherwise the assert fires and
			// nothing is shown.
			IGridStockData sd = gridStockData as IGridStockData;
			Debug.Assert(sd!=null, "Software error in Tree view - grid type is not correct");
			if(sd!=null)
			{
				sd.ShowPortfolio(programContext.TradeEconomy.Portfolio_Selected);
			}
		}

		private void ShowPortfolioinCustomPortfolioGrid()
		{
			// The data view grid must implement IGridShareDetails to show the portfolio.
			CStock.IGridShareDetails cps = gridDataView as CStock.IGridShareDetails;
			Debug.Assert(cps != null, "Software error in Tree view - grid type is not correct");
			if(cps != null)
			{
				cps.ShowPortfolio(programContext.TradeEconomy.Portfolio_Selected);
			}
			this.View.Cursor = Cursors.Default;
		}


		public IPortfolios Portfolios_Custom()
		{
			// Partitions the economy's portfolios by their CustomPortfolio flag into a new
			// collection holding the same portfolio objects; adding to the result does not change
			// the economy's list.
			IPortfolios custPorts = new Portfolios();
			for(int i=0; i<programContext.TradeEconomy.Portfolios.Items.Count; i++)
			{
				IPortfolio port = programContext.TradeEconomy.Portfolios[i];
				if(port.CustomPortfolio == true)
				{
					custPorts.Items.Add(port);
				}
			}
			return custPorts;
		}

		public IPortfolios Portfolios_StockMarket()
		{
			IPortfolios smPorts= new Portfolios();
			for(int i=0; i<programContext.TradeEconomy.Portfolios.Items.Count; i++)
			{
				IPortfolio port = programContext.TradeEconomy.Portfolios[i];
				if(port.CustomPortfolio == false)
				{
					smPorts.Items.Add(port);
				}
			}
			return smPorts;
		}


		public void DoMenuPortfolioShowInGrid()
		{
			this.View.Cursor = Cursors.WaitCursor;
			this.ShowPortfolioInStockGrid();

			this.View.Cursor = Cursors.Default;
		}

		public void DoMenuShareShowInGrid()
		{
		}
	
		private IPortfolio GetPortfolioWebupdate()
		{
			// When none is found, a custom portfolio owned by the economy is created and saved but
			// not added to the economy's list. PortfolioWebUpdate keeps the returned object so
			// later reads reuse it.
			IPortfolio port = programContext.TradeEconomy.GetPortfolioByID(webupdate_IntradayPortfolioName);
			if(port==null)
			{
				port = new Portfolio();
				port.CustomPortfolio = true;
				port.ID = webupdate_IntradayPortfolioName;
				port.OwnerID = programContext.TradeEconomy.ID;
				port.Serialize();
			}
			return port;
		}

		private IPortfolio PortfolioWebUpdate
		{
			get
			{
				if(portfolioWebUpdate == null)
					portfolioWebUpdate = this.GetPortfolioWebupdate();

				return portfolioWebUpdate;
			}
		}

		public void AddAssetToCustomPortfolio(string portfName)
		{
			Object obj = GetSelection();
			CStock.IPortfolio port = obj as CStock.IPortfolio;

			// A selected portfolio is ignored; only a data item is added.
			if(port != null)
			{
			}
			else
			{
				CStock.IDataItem di = obj as CStock.IDataItem;
				CStock.IPortfolios ports = Portfolios_Custom(); 
				CStock.IPortfolio tptFolio = ports[portfName];
				// An unknown portfolio name fires the assert and adds nothing. The item is not
				// checked for duplicates, so adding it twice lists it twice.
				Debug.Assert(tptFolio != null, "SW Error - in adding asset to custom portfolio");
				if(tptFolio!=null)
				{
					tptFolio.DataItems.Items.Add(di);
					tptFolio.DataItems.Sort();
					tptFolio.Serialize();
					treeViewCustomPortfolios.Refresh();
				}
			}
		}

		private Object GetSelection()
		{
			TreeNodeStock tns = GetSelectedNode();

			return tns.PortfolioOrDataItem;
		}

		public void DoMenuNews()
		{
			NewsWindow dlg = new NewsWindow();
			dlg.ShowDialog();
		}

		private void GetIntradayQuotesAndOnlySaveThem()
		{
			// all intra activ
			for(int i =0; i<programContext.TradeEconomy.Portfolios.Items.Count; i++)
			{
				CStock.IPortfolio port = programContext.TradeEconomy.Portfolios[i]; 
				if(port.FetchIntradayQuotes == true)
				{
					for(int j=0; j<port.DataItems.Count; j++)
					{
						CStock.IDataItem di = port.DataItems[j];
						yahooIntraday.AddShareToList(di);
					}
				}
			}
			yahooIntraday.StartDownload();
		}

		private void GetLastIntradayQuotes()
		{
			// all intra activ
			for(int i =0; i<programContext.TradeEconomy.Portfolios.Items.Count; i++)
			{
				CStock.IPortfolio port = programContext.TradeEconomy.Portfolios[i];
				this.GetPortfolioIntradayQuotes(port);
			}
		}

		public void GetPortfolioIntradayQuotes(CStock.IPortfolio port)
		{
			if(port.FetchIntradayQuotes == true)
			{
				this.UpdateFinancialData(port);
			}
		}

		private void GetShareIntradayQuotes(CStock.IDataItem dit)
		{
			dit.FinancialData.ObjectChanged += new ObjectChangedEvent(OnObjectChanged);
			// The flag is reset after subscribing and before the request. When UpdateFromWeb
			// returns true, the last quote goes into the data class at once, before the wait
			// starts.
			updateWebFinished = false;
			if(dit.FinancialData.UpdateFromWeb(false))
				dit.DataClass.UpdateLastQuote(dit.FinancialData.LastQuote);
			SleepUntilUpdate();
		}


		public void DoMenuIntradayQuotes_StartGet_All()
		{ 
			this.View.Cursor = Cursors.WaitCursor;
			// The last quotes are fetched synchronously first, which can take about a second per
			// item, before the background list download starts.
			this.GetLastIntradayQuotes();
			this.GetIntradayQuotesAndOnlySaveThem();

			this.View.Cursor = Cursors.Default;
		}

		public void DoMenuIntradayQuotes_StopGet_All()
		{
			yahooIntraday.StopDownload();
		}

		/// <summary>
		/// The portfolio is removed while it is rebuilt from the web; the rebuilt one (the old one
		/// for a custom portfolio) is added at the end of the list, made the selected one and shown
		/// in the trees at once.
		/// </summary>
		public void DoMenuResetPortfolioFromWeb()
		{
			this.View.Cursor = Cursors.WaitCursor;
			CStock.IPortfolio port = programContext.TradeEconomy.Portfolio_Selected;
			// If UpdatePortfolioFromWeb returns null, the old portfolio is added back and selected
			// again.
			programContext.TradeEconomy.Portfolios.Items.Remove(port);
			CStock.IPortfolio newPort = quoteUpdater.UpdatePortfolioFromWeb(port.Name);
			if(newPort != null)
			{
				// The simulation's portfolio is switched only when it was the one being replaced.
				if(programContext.Trader_Simulation.Portfolio_Simulation == port)
					programContext.Trader_Simulation.Portfolio_Simulation = newPort;
				port = newPort;
				port.ObjectChanged += new ObjectChangedEvent(OnObjectChanged);
			}
			programContext.TradeEconomy.Portfolio_Selected = port;
			programContext.TradeEconomy.Portfolios.Items.Add(port);
			this.View.Cursor = Cursors.Default;
			ITreeViewStock treeView = GetSelectedTreeView();
			this.RefreshAll();
			// The trees are refilled before the portfolio node is selected by name.
			treeView.Select_MainNode(port.Name);
		}


		public void DoMenuIntradayQuotes_WhichQuotesFetched()
		{ 
			// The symbols currently queued are shown joined by commas.
			MessageBox.Show("Intraday quotes fetched currently: " + String.Join(", ", yahooIntraday.ShareListSymbols));
		}

		private void UpdatePortfolioIntradayAndShowInGrid()
		{
			CStock.IPortfolio port = programContext.TradeEconomy.Portfolio_Selected;
			// The flag is saved with the portfolio, so later StartGet_All runs include it too.
			port.FetchIntradayQuotes = true;
			this.GetPortfolioIntradayQuotes(port);
			this.ShowPortfolioInStockGrid();
			port.Serialize();
			
		}


		public void DoMenuGetIntradayDataStart()
		{
			System.Threading.Thread th = new Thread(new ThreadStart(this.UpdatePortfolioIntradayAndShowInGrid));
			// DoMenuGetIntradayDataStop stops only the yahooIntraday download, not this thread.
			th.Start();
		}

		public void DoMenuGetIntradayDataStop()
		{
			yahooIntraday.StopDownload();
		}

		public void DoMenuChartIntraday()
		{
			this.DoMenuChartControl(true);
		}

	}
}

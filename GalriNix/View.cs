using System;
using System.Drawing;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;
using CStock;
using CUtil;


namespace GalriNix
{
    public class View : EForms.EForm, IView 
	{

        #region  Designer Code

        private EForms.MenuItem menuFileOpen_Excel; private EForms.MenuItem menuFileOpenFromLocalDirectory; private EForms.MenuItem menuFileSaveExcel; private EForms.MenuItem menuFileTest; private EForms.MenuItem menuViewChart; private EForms.MenuItem menuFile; private EForms.MenuItem menuTrade; private EForms.MenuItem menuView; private EForms.MenuItem menuTools; private EForms.MenuItem menuToolsOptions; private EForms.MenuItem menuToolsResetConfiguration; private EForms.MenuItem menuHelp; private EForms.MenuItem menuHelpAbout; private EForms.MenuItem menuUpdate; private EForms.EMainMenu formViewMainMenu; 
        private System.Windows.Forms.ToolBar toolbarButtonView; private EForms.StatusBar statusBar; 
        private System.ComponentModel.IContainer components; 
        private EForms.MenuItem menuContextOptimize; 
        private EForms.MenuItem menuContextProperties; private EForms.MenuItem menuContextTrade; private EForms.MenuItem menuContextChartMain; private EForms.MenuItem menuModeUserTrade; private System.Windows.Forms.ToolBarButton toolbarButtonTradeSystem; private System.Windows.Forms.ToolBarButton toolbarButtonToolsOptions; private EForms.MenuItem menuXmlSerialization; private System.Windows.Forms.ToolBarButton toolBarButtonStopAction; private EForms.MenuItem menuXMLGet; private EForms.MenuItem menuAddOneDay; private EForms.MenuItem menuSaveExcel; private EForms.MenuItem menuQuit; private EForms.MenuItem menuTrading; private EForms.MenuItem menuChooseTradeSystemFile; private EForms.MenuItem menuConfigureTradeSystem; private EForms.MenuItem menuSingleQuote; private EForms.MenuItem menuDeletePortfolio; private EForms.MenuItem menuContextNew; private System.Windows.Forms.ToolBarButton toolBarSep2; private System.Windows.Forms.ToolBarButton toolBarSep3; private EForms.MenuItem menuContextResetPortfolioTrade; private EForms.MenuItem menuContextPortfolioEmpty; private System.Windows.Forms.ToolBarButton toolBarButtonSep2_1; private EForms.MenuItem menuRefreshPortfolio; private EForms.MenuItem menuRecalculateIndicators; private EForms.MenuItem menuContextIndicator; 
        private EForms.MenuItem menuReEvaluates; private EForms.MenuItem menuShowSelectedIndicatorValues; private EForms.MenuItem menuShowTradeEvents; 
        
        private EForms.MenuItem menuChangeTradeSystem; 
        private EForms.MenuItem menuItemHelp; private EForms.MenuItem menuHelpContents; private EForms.MenuItem menuNetworkNeural; private EForms.MenuItem menuIndicators; private EForms.MenuItem menuItemBuildCustomIndicator; private EForms.MenuItem menuTradeWS; 
        
        private EForms.MenuItem menuUpdateSymbols; private EForms.MenuItem menuQuoteConsors; private EForms.MenuItem menuIntradayActivate; private EForms.MenuItem menuContextIntradayChart; private EForms.MenuItem menuContextShowQuotesInGrid; private EForms.MenuItem menuContextUpdateFinancialData; private EForms.MenuItem menuContextUpdateQuotesWeb; private EForms.MenuItem menuContextQuotes; 
        private StatusBarPanelClock statusBarPanel1;

        private StatusBarPanelClock statusBarPanel2; private EForms.StatusBarPanel statusBarPanel3; 
        private EForms.StatusBarPanel statusBarPanel4; private EForms.MenuItem menuItemShareChartWindow; 
        private EForms.MenuItem menuContextShareNew; 
        private EForms.StatusBarPanel statusBarPanel5; 
        private ViewRight viewRight1; 
        private System.Windows.Forms.ToolBarButton toolBarButtonIntraday; 
        private System.Windows.Forms.SplitContainer treeViewPropGridSplitContainer; 
        private System.Windows.Forms.PropertyGrid propertyGrid1; 
        private System.Windows.Forms.SplitContainer mainFormSplitContainer;
        private System.Windows.Forms.Panel mainFormPanel;
        private EForms.MenuItem menuItemResetAllPortfolios;
        private EForms.MenuItem menuContextAdvancedMain;
        private EForms.MenuItem menuContextUpdateAndChart;
        private ImageList imageList;
        private EForms.MenuItem menuContextUpdateStandardPortfolio_Names;
        private EForms.MenuItem menuContextUpdateStandardPortfolio_Quotes;
        private EForms.MenuItem menuItem1;
        private EForms.MenuItem menuContextIntradayQuoteLast;
        private EForms.MenuItem menuContextIntradayQuotes_StartGet_ALL;
        private EForms.MenuItem menuContextIntradayQuotes_StopGet_All;
        private EForms.MenuItem menuItem2;
        private EForms.MenuItem menuItem3;
        private EForms.MenuItem menuItemIntraday_WhichQuotesFetched;
        private EForms.MenuItem menuItemAddToIntradayFetchList;
        private EForms.MenuItem menuItemNews;
        private EForms.MenuItem menuChartIntraday;
        private EForms.MenuItem menuIntradayLoopStart;
        private EForms.MenuItem menuIntradayLoopStop;
        private EForms.MenuItem menuResetPortfolioWeb;
        private EForms.MenuItem menuItemUpdateLast;
        private System.Windows.Forms.TabControl tabControlTreeViews;
        private System.Windows.Forms.TabPage tabPageTreeStockMarket;
        private System.Windows.Forms.TabPage tabPageTreeCustomPortfolios;
        private TreeViewStock treeViewStock;
        private TreeViewCustomPorfolios treeViewCustomPorfolios;
        private EForms.MenuItem menuItem4;
        private EForms.MenuItem menuItemPortfolioNew;
        private EForms.MenuItem menuItemAddAssetToPortfolio;
        private IMainClass mainClass;
        private PersistWindowState persistWindowState;
        // Hinweis: Die folgende Prozedur ist für den Windows Form-Designer erforderlich
        // Sie kann mit dem Windows Form-Designer modifiziert werden.  
        // Verwenden Sie nicht den Code-Editor zur Bearbeitung.
#region outo
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(View));
            this.contextMenuTreeView = new EForms.ContextMenu();
            this.menuContextChartMain = new EForms.MenuItem();
            this.menuItemUpdateLast = new EForms.MenuItem();
            this.menuItemAddAssetToPortfolio = new EForms.MenuItem();
            this.menuContextNew = new EForms.MenuItem();
            this.menuContextShareNew = new EForms.MenuItem();
            this.menuChartIntraday = new EForms.MenuItem();
            this.menuDeletePortfolio = new EForms.MenuItem();
            this.menuContextUpdateAndChart = new EForms.MenuItem();
            this.menuContextAdvancedMain = new EForms.MenuItem();
            this.menuIntradayLoopStart = new EForms.MenuItem();
            this.menuIntradayLoopStop = new EForms.MenuItem();
            this.menuResetPortfolioWeb = new EForms.MenuItem();
            this.menuContextQuotes = new EForms.MenuItem();
            this.menuContextShowQuotesInGrid = new EForms.MenuItem();
            this.menuContextUpdateQuotesWeb = new EForms.MenuItem();
            this.menuContextUpdateFinancialData = new EForms.MenuItem();
            this.menuContextUpdateStandardPortfolio_Names = new EForms.MenuItem();
            this.menuContextUpdateStandardPortfolio_Quotes = new EForms.MenuItem();
            this.menuContextTrade = new EForms.MenuItem();
            this.menuContextResetPortfolioTrade = new EForms.MenuItem();
            this.menuContextPortfolioEmpty = new EForms.MenuItem();
            this.menuShowTradeEvents = new EForms.MenuItem();
            this.menuChangeTradeSystem = new EForms.MenuItem();
            this.menuContextOptimize = new EForms.MenuItem();
            this.menuContextIndicator = new EForms.MenuItem();
            this.menuReEvaluates = new EForms.MenuItem();
            this.menuShowSelectedIndicatorValues = new EForms.MenuItem();
            this.menuContextIntradayChart = new EForms.MenuItem();
            this.menuItem1 = new EForms.MenuItem();
            this.menuItemAddToIntradayFetchList = new EForms.MenuItem();
            this.menuContextIntradayQuotes_StartGet_ALL = new EForms.MenuItem();
            this.menuContextIntradayQuotes_StopGet_All = new EForms.MenuItem();
            this.menuItemIntraday_WhichQuotesFetched = new EForms.MenuItem();
            this.menuContextIntradayQuoteLast = new EForms.MenuItem();
            this.menuItem2 = new EForms.MenuItem();
            this.menuItem3 = new EForms.MenuItem();
            this.menuContextProperties = new EForms.MenuItem();
            this.menuItemShareChartWindow = new EForms.MenuItem();
            this.formViewMainMenu = new EForms.EMainMenu();
            this.menuFile = new EForms.MenuItem();
            this.menuFileOpen_Excel = new EForms.MenuItem();
            this.menuFileOpenFromLocalDirectory = new EForms.MenuItem();
            this.menuItem4 = new EForms.MenuItem();
            this.menuItemPortfolioNew = new EForms.MenuItem();
            this.menuFileSaveExcel = new EForms.MenuItem();
            this.menuFileTest = new EForms.MenuItem();
            this.menuQuit = new EForms.MenuItem();
            this.menuView = new EForms.MenuItem();
            this.menuViewChart = new EForms.MenuItem();
            this.menuItemNews = new EForms.MenuItem();
            this.menuIndicators = new EForms.MenuItem();
            this.menuItemBuildCustomIndicator = new EForms.MenuItem();
            this.menuTools = new EForms.MenuItem();
            this.menuToolsResetConfiguration = new EForms.MenuItem();
            this.menuItemResetAllPortfolios = new EForms.MenuItem();
            this.menuToolsOptions = new EForms.MenuItem();
            this.menuUpdate = new EForms.MenuItem();
            this.menuHelp = new EForms.MenuItem();
            this.menuHelpContents = new EForms.MenuItem();
            this.menuItemHelp = new EForms.MenuItem();
            this.menuHelpAbout = new EForms.MenuItem();
            this.menuIntradayActivate = new EForms.MenuItem();
            this.menuQuoteConsors = new EForms.MenuItem();
            this.menuXMLGet = new EForms.MenuItem();
            this.menuAddOneDay = new EForms.MenuItem();
            this.menuSaveExcel = new EForms.MenuItem();
            this.menuXmlSerialization = new EForms.MenuItem();
            this.menuSingleQuote = new EForms.MenuItem();
            this.menuRefreshPortfolio = new EForms.MenuItem();
            this.menuRecalculateIndicators = new EForms.MenuItem();
            this.menuNetworkNeural = new EForms.MenuItem();
            this.menuTradeWS = new EForms.MenuItem();
            this.menuUpdateSymbols = new EForms.MenuItem();
            this.menuTrade = new EForms.MenuItem();
            this.menuModeUserTrade = new EForms.MenuItem();
            this.menuTrading = new EForms.MenuItem();
            this.menuChooseTradeSystemFile = new EForms.MenuItem();
            this.menuConfigureTradeSystem = new EForms.MenuItem();
            this.toolbarButtonView = new System.Windows.Forms.ToolBar();
            this.toolbarButtonTradeSystem = new System.Windows.Forms.ToolBarButton();
            this.toolBarButtonSep2_1 = new System.Windows.Forms.ToolBarButton();
            this.toolBarButtonStopAction = new System.Windows.Forms.ToolBarButton();
            this.toolbarButtonToolsOptions = new System.Windows.Forms.ToolBarButton();
            this.toolBarSep2 = new System.Windows.Forms.ToolBarButton();
            this.toolBarSep3 = new System.Windows.Forms.ToolBarButton();
            this.toolBarButtonIntraday = new System.Windows.Forms.ToolBarButton();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.statusBar = new EForms.StatusBar();
            this.statusBarPanel3 = new EForms.StatusBarPanel();
            this.statusBarPanel4 = new EForms.StatusBarPanel();
            this.statusBarPanel5 = new EForms.StatusBarPanel();
            this.treeViewPropGridSplitContainer = new System.Windows.Forms.SplitContainer();
            this.tabControlTreeViews = new System.Windows.Forms.TabControl();
            this.tabPageTreeStockMarket = new System.Windows.Forms.TabPage();
            this.tabPageTreeCustomPortfolios = new System.Windows.Forms.TabPage();
            this.propertyGrid1 = new System.Windows.Forms.PropertyGrid();
            this.mainFormSplitContainer = new System.Windows.Forms.SplitContainer();
            this.mainFormPanel = new System.Windows.Forms.Panel();
            this.treeViewStock = new GalriNix.TreeViewStock();
            this.treeViewCustomPorfolios = new GalriNix.TreeViewCustomPorfolios();
            this.viewRight1 = new GalriNix.ViewRight();
            this.statusBarPanel1 = new GalriNix.StatusBarPanelClock();
            this.statusBarPanel2 = new GalriNix.StatusBarPanelClock();
            ((System.ComponentModel.ISupportInitialize)(this.statusBarPanel3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusBarPanel4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusBarPanel5)).BeginInit();
            this.treeViewPropGridSplitContainer.Panel1.SuspendLayout();
            this.treeViewPropGridSplitContainer.Panel2.SuspendLayout();
            this.treeViewPropGridSplitContainer.SuspendLayout();
            this.tabControlTreeViews.SuspendLayout();
            this.tabPageTreeStockMarket.SuspendLayout();
            this.tabPageTreeCustomPortfolios.SuspendLayout();
            this.mainFormSplitContainer.Panel1.SuspendLayout();
            this.mainFormSplitContainer.Panel2.SuspendLayout();
            this.mainFormSplitContainer.SuspendLayout();
            this.mainFormPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.statusBarPanel1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusBarPanel2)).BeginInit();
            this.SuspendLayout();
            // 
            // contextMenuTreeView
            // 
            this.contextMenuTreeView.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuContextChartMain,
            this.menuContextUpdateAndChart,
            this.menuItemUpdateLast,
            this.menuResetPortfolioWeb,
            this.menuItemAddAssetToPortfolio,
            this.menuDeletePortfolio,
            this.menuContextAdvancedMain});
            this.contextMenuTreeView.Popup += new System.EventHandler(this.contextMenuTreeView_Popup);
            // 
            // menuContextChartMain
            // 
            this.menuContextChartMain.Icon = null;
            this.menuContextChartMain.Index = 0;
            this.menuContextChartMain.OwnerDraw = true;
            this.menuContextChartMain.ShortcutText = "";
            this.menuContextChartMain.Text = "Chart (end of day)";
            this.menuContextChartMain.Click += new System.EventHandler(this.menuContextChartMain_Click);
            // 
            // menuItemUpdateLast
            // 
            this.menuItemUpdateLast.Icon = null;
            this.menuItemUpdateLast.Index = 2;
            this.menuItemUpdateLast.OwnerDraw = true;
            this.menuItemUpdateLast.ShortcutText = "";
            this.menuItemUpdateLast.Text = "Update latest (realtime) data ";
            this.menuItemUpdateLast.Click += new System.EventHandler(this.menuItemUpdateLast_Click);
            // 
            // menuItemAddAssetToPortfolio
            // 
            this.menuItemAddAssetToPortfolio.Icon = null;
            this.menuItemAddAssetToPortfolio.Index = 4;
            this.menuItemAddAssetToPortfolio.OwnerDraw = true;
            this.menuItemAddAssetToPortfolio.ShortcutText = "";
            this.menuItemAddAssetToPortfolio.Text = "Add Asset to Portolio ...";
            this.menuItemAddAssetToPortfolio.Select += new System.EventHandler(this.menuItemAddAssetToPortfolio_Select);
            // 
            // menuContextNew
            // 
            this.menuContextNew.Icon = null;
            this.menuContextNew.Index = 5;
            this.menuContextNew.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuContextShareNew});
            this.menuContextNew.OwnerDraw = true;
            this.menuContextNew.ShortcutText = "";
            this.menuContextNew.Text = "New ...";
            this.menuContextNew.Click += new System.EventHandler(this.menuContextNew_Click);
            // 
            // menuContextShareNew
            // 
            this.menuContextShareNew.Icon = null;
            this.menuContextShareNew.Index = 0;
            this.menuContextShareNew.OwnerDraw = true;
            this.menuContextShareNew.ShortcutText = "";
            this.menuContextShareNew.Text = "Share";
            this.menuContextShareNew.Click += new System.EventHandler(this.menuContextShareNew_Click);
            // 
            // menuChartIntraday
            // 
            this.menuChartIntraday.Icon = null;
            this.menuChartIntraday.Index = 3;
            this.menuChartIntraday.OwnerDraw = true;
            this.menuChartIntraday.ShortcutText = "";
            this.menuChartIntraday.Text = "Chart Intraday";
            this.menuChartIntraday.Click += new System.EventHandler(this.menuChartIntraday_Click);
            // 
            // menuDeletePortfolio
            // 
            this.menuDeletePortfolio.Icon = null;
            this.menuDeletePortfolio.Index = 5;
            this.menuDeletePortfolio.OwnerDraw = true;
            this.menuDeletePortfolio.ShortcutText = "";
            this.menuDeletePortfolio.Text = "Delete";
            this.menuDeletePortfolio.Click += new System.EventHandler(this.menuDeletePortfolio_Click);
            // 
            // menuContextUpdateAndChart
            // 
            this.menuContextUpdateAndChart.Icon = null;
            this.menuContextUpdateAndChart.Index = 1;
            this.menuContextUpdateAndChart.OwnerDraw = true;
            this.menuContextUpdateAndChart.ShortcutText = "";
            this.menuContextUpdateAndChart.Text = "Chart (end of day) and update ";
            this.menuContextUpdateAndChart.Click += new System.EventHandler(this.menuContextUpdateAndChart_Click);
            // 
            // menuContextAdvancedMain
            // 
            this.menuContextAdvancedMain.Icon = null;
            this.menuContextAdvancedMain.Index = 6;
            this.menuContextAdvancedMain.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuIntradayLoopStart,
            this.menuIntradayLoopStop,
            this.menuContextQuotes,
            this.menuChartIntraday,
            this.menuContextTrade,
            this.menuContextNew,
            this.menuContextOptimize,
            this.menuContextIndicator,
            this.menuContextIntradayChart,
            this.menuItem1,
            this.menuItem2,
            this.menuContextProperties});
            this.menuContextAdvancedMain.OwnerDraw = true;
            this.menuContextAdvancedMain.ShortcutText = "";
            this.menuContextAdvancedMain.Text = "Advanced";
            // 
            // menuIntradayLoopStart
            // 
            this.menuIntradayLoopStart.Icon = null;
            this.menuIntradayLoopStart.Index = 0;
            this.menuIntradayLoopStart.OwnerDraw = true;
            this.menuIntradayLoopStart.ShortcutText = "";
            this.menuIntradayLoopStart.Text = "Get intraday data (loop) start";
            this.menuIntradayLoopStart.Click += new System.EventHandler(this.menuIntradayLoopStart_Click);
            // 
            // menuIntradayLoopStop
            // 
            this.menuIntradayLoopStop.Icon = null;
            this.menuIntradayLoopStop.Index = 1;
            this.menuIntradayLoopStop.OwnerDraw = true;
            this.menuIntradayLoopStop.ShortcutText = "";
            this.menuIntradayLoopStop.Text = "Get intraday data (loop) stop";
            this.menuIntradayLoopStop.Click += new System.EventHandler(this.menuIntradayLoopStop_Click);
            // 
            // menuResetPortfolioWeb
            // 
            this.menuResetPortfolioWeb.Icon = null;
            this.menuResetPortfolioWeb.Index = 3;
            this.menuResetPortfolioWeb.OwnerDraw = true;
            this.menuResetPortfolioWeb.ShortcutText = "";
            this.menuResetPortfolioWeb.Text = "Update portfolio index items ";
            this.menuResetPortfolioWeb.Click += new System.EventHandler(this.menuResetPortfolioWeb_Click);
            // 
            // menuContextQuotes
            // 
            this.menuContextQuotes.Icon = null;
            this.menuContextQuotes.Index = 2;
            this.menuContextQuotes.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuContextShowQuotesInGrid,
            this.menuContextUpdateQuotesWeb,
            this.menuContextUpdateFinancialData,
            this.menuContextUpdateStandardPortfolio_Names,
            this.menuContextUpdateStandardPortfolio_Quotes});
            this.menuContextQuotes.OwnerDraw = true;
            this.menuContextQuotes.ShortcutText = "";
            this.menuContextQuotes.Text = "Quotes";
            // 
            // menuContextShowQuotesInGrid
            // 
            this.menuContextShowQuotesInGrid.Icon = null;
            this.menuContextShowQuotesInGrid.Index = 0;
            this.menuContextShowQuotesInGrid.OwnerDraw = true;
            this.menuContextShowQuotesInGrid.ShortcutText = "";
            this.menuContextShowQuotesInGrid.Text = "Show all quotes in window";
            this.menuContextShowQuotesInGrid.Click += new System.EventHandler(this.menuContextShowQuotesInGrid_Click);
            // 
            // menuContextUpdateQuotesWeb
            // 
            this.menuContextUpdateQuotesWeb.Icon = null;
            this.menuContextUpdateQuotesWeb.Index = 1;
            this.menuContextUpdateQuotesWeb.OwnerDraw = true;
            this.menuContextUpdateQuotesWeb.ShortcutText = "";
            this.menuContextUpdateQuotesWeb.Text = "Get all data from internet";
            this.menuContextUpdateQuotesWeb.Click += new System.EventHandler(this.menuContextUpdateQuotesWeb_Click);
            // 
            // menuContextUpdateFinancialData
            // 
            this.menuContextUpdateFinancialData.Icon = null;
            this.menuContextUpdateFinancialData.Index = 2;
            this.menuContextUpdateFinancialData.OwnerDraw = true;
            this.menuContextUpdateFinancialData.ShortcutText = "";
            this.menuContextUpdateFinancialData.Text = "Get most recent quote from internet";
            this.menuContextUpdateFinancialData.Click += new System.EventHandler(this.menuContextUpdateFinancialData_Click);
            // 
            // menuContextUpdateStandardPortfolio_Names
            // 
            this.menuContextUpdateStandardPortfolio_Names.Icon = null;
            this.menuContextUpdateStandardPortfolio_Names.Index = 3;
            this.menuContextUpdateStandardPortfolio_Names.OwnerDraw = true;
            this.menuContextUpdateStandardPortfolio_Names.ShortcutText = "";
            this.menuContextUpdateStandardPortfolio_Names.Text = "Update Standard Portfolio - Names";
            this.menuContextUpdateStandardPortfolio_Names.Click += new System.EventHandler(this.menuContextUpdateStandardPortfolio_Names_Click);
            // 
            // menuContextUpdateStandardPortfolio_Quotes
            // 
            this.menuContextUpdateStandardPortfolio_Quotes.Icon = null;
            this.menuContextUpdateStandardPortfolio_Quotes.Index = 4;
            this.menuContextUpdateStandardPortfolio_Quotes.OwnerDraw = true;
            this.menuContextUpdateStandardPortfolio_Quotes.ShortcutText = "";
            this.menuContextUpdateStandardPortfolio_Quotes.Text = "Update Standard Portfolio - Quotes";
            this.menuContextUpdateStandardPortfolio_Quotes.Click += new System.EventHandler(this.menuContextUpdateStandardPortfolio_Quotes_Click);
            // 
            // menuContextTrade
            // 
            this.menuContextTrade.Icon = null;
            this.menuContextTrade.Index = 4;
            this.menuContextTrade.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuContextResetPortfolioTrade,
            this.menuContextPortfolioEmpty,
            this.menuShowTradeEvents,
            this.menuChangeTradeSystem});
            this.menuContextTrade.OwnerDraw = true;
            this.menuContextTrade.ShortcutText = "";
            this.menuContextTrade.Text = "Trade";
            // 
            // menuContextResetPortfolioTrade
            // 
            this.menuContextResetPortfolioTrade.Icon = null;
            this.menuContextResetPortfolioTrade.Index = 0;
            this.menuContextResetPortfolioTrade.OwnerDraw = true;
            this.menuContextResetPortfolioTrade.ShortcutText = "";
            this.menuContextResetPortfolioTrade.Text = "Reset Portfolio Tradings";
            this.menuContextResetPortfolioTrade.Click += new System.EventHandler(this.menuContextResetPortfolioTrade_Click);
            // 
            // menuContextPortfolioEmpty
            // 
            this.menuContextPortfolioEmpty.Icon = null;
            this.menuContextPortfolioEmpty.Index = 1;
            this.menuContextPortfolioEmpty.OwnerDraw = true;
            this.menuContextPortfolioEmpty.ShortcutText = "";
            this.menuContextPortfolioEmpty.Text = "Reset Portfolio - Empty";
            this.menuContextPortfolioEmpty.Click += new System.EventHandler(this.menuContextPortfolioEmpty_Click);
            // 
            // menuShowTradeEvents
            // 
            this.menuShowTradeEvents.Icon = null;
            this.menuShowTradeEvents.Index = 2;
            this.menuShowTradeEvents.OwnerDraw = true;
            this.menuShowTradeEvents.ShortcutText = "";
            this.menuShowTradeEvents.Text = "Show Trade Events";
            this.menuShowTradeEvents.Click += new System.EventHandler(this.menuShowTradeEvents_Click);
            // 
            // menuChangeTradeSystem
            // 
            this.menuChangeTradeSystem.Icon = null;
            this.menuChangeTradeSystem.Index = 3;
            this.menuChangeTradeSystem.OwnerDraw = true;
            this.menuChangeTradeSystem.ShortcutText = "";
            this.menuChangeTradeSystem.Text = "Change Trade System";
            this.menuChangeTradeSystem.Click += new System.EventHandler(this.menuChangeTradeSystem_Click);
            // 
            // menuContextOptimize
            // 
            this.menuContextOptimize.Icon = null;
            this.menuContextOptimize.Index = 6;
            this.menuContextOptimize.OwnerDraw = true;
            this.menuContextOptimize.ShortcutText = "";
            this.menuContextOptimize.Text = "Optimize";
            this.menuContextOptimize.Click += new System.EventHandler(this.menuContextOptimize_Click);
            // 
            // menuContextIndicator
            // 
            this.menuContextIndicator.Icon = null;
            this.menuContextIndicator.Index = 7;
            this.menuContextIndicator.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuReEvaluates,
            this.menuShowSelectedIndicatorValues});
            this.menuContextIndicator.OwnerDraw = true;
            this.menuContextIndicator.ShortcutText = "";
            this.menuContextIndicator.Text = "Indicators";
            // 
            // menuReEvaluates
            // 
            this.menuReEvaluates.Icon = null;
            this.menuReEvaluates.Index = 0;
            this.menuReEvaluates.OwnerDraw = true;
            this.menuReEvaluates.ShortcutText = "";
            this.menuReEvaluates.Text = "Re - Evaluate Indicators";
            this.menuReEvaluates.Click += new System.EventHandler(this.menuReEvaluates_Click);
            // 
            // menuShowSelectedIndicatorValues
            // 
            this.menuShowSelectedIndicatorValues.Icon = null;
            this.menuShowSelectedIndicatorValues.Index = 1;
            this.menuShowSelectedIndicatorValues.OwnerDraw = true;
            this.menuShowSelectedIndicatorValues.ShortcutText = "";
            this.menuShowSelectedIndicatorValues.Text = "Show Selected Indicator Values";
            this.menuShowSelectedIndicatorValues.Click += new System.EventHandler(this.menuShowSelectedIndicatorValues1_Click);
            // 
            // menuContextIntradayChart
            // 
            this.menuContextIntradayChart.Icon = null;
            this.menuContextIntradayChart.Index = 8;
            this.menuContextIntradayChart.OwnerDraw = true;
            this.menuContextIntradayChart.ShortcutText = "";
            this.menuContextIntradayChart.Text = "Intraday Chart";
            this.menuContextIntradayChart.Click += new System.EventHandler(this.menuContextIntradayChart_Click);
            // 
            // menuItem1
            // 
            this.menuItem1.Icon = null;
            this.menuItem1.Index = 9;
            this.menuItem1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItemAddToIntradayFetchList,
            this.menuContextIntradayQuotes_StartGet_ALL,
            this.menuContextIntradayQuotes_StopGet_All,
            this.menuItemIntraday_WhichQuotesFetched,
            this.menuContextIntradayQuoteLast});
            this.menuItem1.OwnerDraw = true;
            this.menuItem1.ShortcutText = "";
            this.menuItem1.Text = "Intraday Quotes";
            // 
            // menuItemAddToIntradayFetchList
            // 
            this.menuItemAddToIntradayFetchList.Icon = null;
            this.menuItemAddToIntradayFetchList.Index = 0;
            this.menuItemAddToIntradayFetchList.OwnerDraw = true;
            this.menuItemAddToIntradayFetchList.ShortcutText = "";
            this.menuItemAddToIntradayFetchList.Text = "Add Share/Portfolio to Fetch List";
            // 
            // menuContextIntradayQuotes_StartGet_ALL
            // 
            this.menuContextIntradayQuotes_StartGet_ALL.Icon = null;
            this.menuContextIntradayQuotes_StartGet_ALL.Index = 1;
            this.menuContextIntradayQuotes_StartGet_ALL.OwnerDraw = true;
            this.menuContextIntradayQuotes_StartGet_ALL.ShortcutText = "";
            this.menuContextIntradayQuotes_StartGet_ALL.Text = "Start: Get all intraday quotes";
            this.menuContextIntradayQuotes_StartGet_ALL.Click += new System.EventHandler(this.menuItemIntraday_Start_GetQuotes_Click);
            // 
            // menuContextIntradayQuotes_StopGet_All
            // 
            this.menuContextIntradayQuotes_StopGet_All.Icon = null;
            this.menuContextIntradayQuotes_StopGet_All.Index = 2;
            this.menuContextIntradayQuotes_StopGet_All.OwnerDraw = true;
            this.menuContextIntradayQuotes_StopGet_All.ShortcutText = "";
            this.menuContextIntradayQuotes_StopGet_All.Text = "Stop: Getting all intraday quotes";
            this.menuContextIntradayQuotes_StopGet_All.Click += new System.EventHandler(this.menuItemIntraday_Stop_GetQuotes_Click);
            // 
            // menuItemIntraday_WhichQuotesFetched
            // 
            this.menuItemIntraday_WhichQuotesFetched.Icon = null;
            this.menuItemIntraday_WhichQuotesFetched.Index = 3;
            this.menuItemIntraday_WhichQuotesFetched.OwnerDraw = true;
            this.menuItemIntraday_WhichQuotesFetched.ShortcutText = "";
            this.menuItemIntraday_WhichQuotesFetched.Text = "Which quotes fetched currently";
            this.menuItemIntraday_WhichQuotesFetched.Click += new System.EventHandler(this.menuItemIntraday_WhichQuotesFetched_Click);
            // 
            // menuContextIntradayQuoteLast
            // 
            this.menuContextIntradayQuoteLast.Icon = null;
            this.menuContextIntradayQuoteLast.Index = 4;
            this.menuContextIntradayQuoteLast.OwnerDraw = true;
            this.menuContextIntradayQuoteLast.ShortcutText = "";
            this.menuContextIntradayQuoteLast.Text = "Get last price";
            this.menuContextIntradayQuoteLast.Click += new System.EventHandler(this.menuContextIntradayQuoteLast_Click);
            // 
            // menuItem2
            // 
            this.menuItem2.Icon = null;
            this.menuItem2.Index = 10;
            this.menuItem2.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItem3});
            this.menuItem2.OwnerDraw = true;
            this.menuItem2.ShortcutText = "";
            this.menuItem2.Text = "Grid View";
            // 
            // menuItem3
            // 
            this.menuItem3.Icon = null;
            this.menuItem3.Index = 0;
            this.menuItem3.OwnerDraw = true;
            this.menuItem3.ShortcutText = "";
            this.menuItem3.Text = "Portfolio - Show in Grid";
            this.menuItem3.Click += new System.EventHandler(this.menuContextPortfolioShowInGrid_Click);
            // 
            // menuContextProperties
            // 
            this.menuContextProperties.Icon = null;
            this.menuContextProperties.Index = 11;
            this.menuContextProperties.OwnerDraw = true;
            this.menuContextProperties.ShortcutText = "";
            this.menuContextProperties.Text = "Properties";
            this.menuContextProperties.Click += new System.EventHandler(this.menuContextProperties_Click);
            // 
            // menuItemShareChartWindow
            // 
            this.menuItemShareChartWindow.Icon = null;
            this.menuItemShareChartWindow.Index = -1;
            this.menuItemShareChartWindow.OwnerDraw = true;
            this.menuItemShareChartWindow.ShortcutText = "";
            this.menuItemShareChartWindow.Text = "";
            // 
            // formViewMainMenu
            // 
            this.formViewMainMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuFile,
            this.menuView,
            this.menuIndicators,
            this.menuTools,
            this.menuUpdate,
            this.menuHelp});
            // 
            // menuFile
            // 
            this.menuFile.Icon = null;
            this.menuFile.Index = 0;
            this.menuFile.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuFileOpen_Excel,
            this.menuFileOpenFromLocalDirectory,
            this.menuItem4,
            this.menuFileSaveExcel,
            this.menuFileTest,
            this.menuQuit});
            this.menuFile.OwnerDraw = true;
            this.menuFile.ShortcutText = "";
            this.menuFile.Text = "General / Portfolios";
            // 
            // menuFileOpen_Excel
            // 
            this.menuFileOpen_Excel.Icon = null;
            this.menuFileOpen_Excel.Index = 0;
            this.menuFileOpen_Excel.OwnerDraw = true;
            this.menuFileOpen_Excel.ShortcutText = "";
            this.menuFileOpen_Excel.Text = "Open from Excel";
            this.menuFileOpen_Excel.Click += new System.EventHandler(this.menuFileOpenExcel_Click);
            // 
            // menuFileOpenFromLocalDirectory
            // 
            this.menuFileOpenFromLocalDirectory.Icon = null;
            this.menuFileOpenFromLocalDirectory.Index = 1;
            this.menuFileOpenFromLocalDirectory.OwnerDraw = true;
            this.menuFileOpenFromLocalDirectory.ShortcutText = "";
            this.menuFileOpenFromLocalDirectory.Text = "Open Configuration file";
            this.menuFileOpenFromLocalDirectory.Click += new System.EventHandler(this.menuFileOpenFromLocalDirectory_Click);
            // 
            // menuItem4
            // 
            this.menuItem4.Icon = null;
            this.menuItem4.Index = 2;
            this.menuItem4.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItemPortfolioNew});
            this.menuItem4.OwnerDraw = true;
            this.menuItem4.ShortcutText = "";
            this.menuItem4.Text = "New ...";
            // 
            // menuItemPortfolioNew
            // 
            this.menuItemPortfolioNew.Icon = null;
            this.menuItemPortfolioNew.Index = 0;
            this.menuItemPortfolioNew.OwnerDraw = true;
            this.menuItemPortfolioNew.ShortcutText = "";
            this.menuItemPortfolioNew.Text = "Portfolio";
            this.menuItemPortfolioNew.Click += new System.EventHandler(this.menuItemPortfolioNew_Click);
            // 
            // menuFileSaveExcel
            // 
            this.menuFileSaveExcel.Icon = null;
            this.menuFileSaveExcel.Index = 3;
            this.menuFileSaveExcel.OwnerDraw = true;
            this.menuFileSaveExcel.ShortcutText = "";
            this.menuFileSaveExcel.Text = "Save to Excel File";
            this.menuFileSaveExcel.Click += new System.EventHandler(this.menuSaveExcel_Click);
            // 
            // menuFileTest
            // 
            this.menuFileTest.Icon = null;
            this.menuFileTest.Index = 4;
            this.menuFileTest.OwnerDraw = true;
            this.menuFileTest.ShortcutText = "";
            this.menuFileTest.Text = "Test";
            this.menuFileTest.Visible = false;
            this.menuFileTest.Click += new System.EventHandler(this.menuFileTest_Click);
            // 
            // menuQuit
            // 
            this.menuQuit.Icon = null;
            this.menuQuit.Index = 5;
            this.menuQuit.OwnerDraw = true;
            this.menuQuit.ShortcutText = "";
            this.menuQuit.Text = "Quit";
            this.menuQuit.Click += new System.EventHandler(this.menuQuit_Click);
            // 
            // menuView
            // 
            this.menuView.Icon = null;
            this.menuView.Index = 1;
            this.menuView.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuViewChart,
            this.menuItemNews});
            this.menuView.OwnerDraw = true;
            this.menuView.ShortcutText = "";
            this.menuView.Text = "View";
            // 
            // menuViewChart
            // 
            this.menuViewChart.Icon = null;
            this.menuViewChart.Index = 0;
            this.menuViewChart.OwnerDraw = true;
            this.menuViewChart.ShortcutText = "";
            this.menuViewChart.Text = "Chart";
            this.menuViewChart.Click += new System.EventHandler(this.menuViewChart_Click);
            // 
            // menuItemNews
            // 
            this.menuItemNews.Icon = null;
            this.menuItemNews.Index = 1;
            this.menuItemNews.OwnerDraw = true;
            this.menuItemNews.ShortcutText = "";
            this.menuItemNews.Text = "News";
            this.menuItemNews.Visible = false;
            this.menuItemNews.Click += new System.EventHandler(this.menuItemNews_Click);
            // 
            // menuIndicators
            // 
            this.menuIndicators.Icon = null;
            this.menuIndicators.Index = 2;
            this.menuIndicators.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItemBuildCustomIndicator});
            this.menuIndicators.OwnerDraw = true;
            this.menuIndicators.ShortcutText = "";
            this.menuIndicators.Text = "Indicators";
            // 
            // menuItemBuildCustomIndicator
            // 
            this.menuItemBuildCustomIndicator.Icon = null;
            this.menuItemBuildCustomIndicator.Index = 0;
            this.menuItemBuildCustomIndicator.OwnerDraw = true;
            this.menuItemBuildCustomIndicator.ShortcutText = "";
            this.menuItemBuildCustomIndicator.Text = "Build Custom Indicator";
            this.menuItemBuildCustomIndicator.Click += new System.EventHandler(this.menuItemBuildCustomIndicator_Click);
            // 
            // menuTools
            // 
            this.menuTools.Icon = null;
            this.menuTools.Index = 3;
            this.menuTools.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuToolsResetConfiguration,
            this.menuItemResetAllPortfolios,
            this.menuToolsOptions});
            this.menuTools.OwnerDraw = true;
            this.menuTools.ShortcutText = "";
            this.menuTools.Text = "Tools";
            // 
            // menuToolsResetConfiguration
            // 
            this.menuToolsResetConfiguration.Icon = null;
            this.menuToolsResetConfiguration.Index = 0;
            this.menuToolsResetConfiguration.OwnerDraw = true;
            this.menuToolsResetConfiguration.ShortcutText = "";
            this.menuToolsResetConfiguration.Text = "Reset Configuration";
            this.menuToolsResetConfiguration.Click += new System.EventHandler(this.menuToolsResetConfiguration_Click);
            // 
            // menuItemResetAllPortfolios
            // 
            this.menuItemResetAllPortfolios.Icon = null;
            this.menuItemResetAllPortfolios.Index = 1;
            this.menuItemResetAllPortfolios.OwnerDraw = true;
            this.menuItemResetAllPortfolios.ShortcutText = "";
            this.menuItemResetAllPortfolios.Text = "Reset All Portfolios from Web";
            this.menuItemResetAllPortfolios.Visible = false;
            this.menuItemResetAllPortfolios.Click += new System.EventHandler(this.menuItemResetAllPortfolios_Click);
            // 
            // menuToolsOptions
            // 
            this.menuToolsOptions.Icon = null;
            this.menuToolsOptions.Index = 2;
            this.menuToolsOptions.OwnerDraw = true;
            this.menuToolsOptions.ShortcutText = "";
            this.menuToolsOptions.Text = "Options";
            this.menuToolsOptions.Click += new System.EventHandler(this.menuToolsOptions_Click);
            // 
            // menuUpdate
            // 
            this.menuUpdate.Icon = null;
            this.menuUpdate.Index = 4;
            this.menuUpdate.OwnerDraw = true;
            this.menuUpdate.ShortcutText = "";
            this.menuUpdate.Text = "";
            // 
            // menuHelp
            // 
            this.menuHelp.Icon = null;
            this.menuHelp.Index = 5;
            this.menuHelp.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuHelpContents,
            this.menuItemHelp,
            this.menuHelpAbout});
            this.menuHelp.OwnerDraw = true;
            this.menuHelp.ShortcutText = "";
            this.menuHelp.Text = "Help";
            // 
            // menuHelpContents
            // 
            this.menuHelpContents.Icon = null;
            this.menuHelpContents.Index = 0;
            this.menuHelpContents.OwnerDraw = true;
            this.menuHelpContents.ShortcutText = "";
            this.menuHelpContents.Text = "Help Contents";
            this.menuHelpContents.Click += new System.EventHandler(this.menuHelpContents_Click);
            // 
            // menuItemHelp
            // 
            this.menuItemHelp.Icon = null;
            this.menuItemHelp.Index = 1;
            this.menuItemHelp.OwnerDraw = true;
            this.menuItemHelp.ShortcutText = "";
            this.menuItemHelp.Text = "Help Index";
            this.menuItemHelp.Click += new System.EventHandler(this.menuItemHelp_Click);
            // 
            // menuHelpAbout
            // 
            this.menuHelpAbout.Icon = null;
            this.menuHelpAbout.Index = 2;
            this.menuHelpAbout.OwnerDraw = true;
            this.menuHelpAbout.ShortcutText = "";
            this.menuHelpAbout.Text = "About";
            this.menuHelpAbout.Click += new System.EventHandler(this.menuHelpAbout_Click);
            // 
            // menuIntradayActivate
            // 
            this.menuIntradayActivate.Icon = null;
            this.menuIntradayActivate.Index = -1;
            this.menuIntradayActivate.OwnerDraw = true;
            this.menuIntradayActivate.ShortcutText = "";
            this.menuIntradayActivate.Text = "Activate Intraday View";
            this.menuIntradayActivate.Click += new System.EventHandler(this.menuIntradayActivate_Click);
            // 
            // menuQuoteConsors
            // 
            this.menuQuoteConsors.Icon = null;
            this.menuQuoteConsors.Index = -1;
            this.menuQuoteConsors.OwnerDraw = true;
            this.menuQuoteConsors.ShortcutText = "";
            this.menuQuoteConsors.Text = "Consors Quote";
            this.menuQuoteConsors.Click += new System.EventHandler(this.menuQuoteConsors_Click);
            // 
            // menuXMLGet
            // 
            this.menuXMLGet.Icon = null;
            this.menuXMLGet.Index = -1;
            this.menuXMLGet.OwnerDraw = true;
            this.menuXMLGet.ShortcutText = "";
            this.menuXMLGet.Text = "XML get ";
            this.menuXMLGet.Click += new System.EventHandler(this.menuXMLGet_Click);
            // 
            // menuAddOneDay
            // 
            this.menuAddOneDay.Icon = null;
            this.menuAddOneDay.Index = -1;
            this.menuAddOneDay.OwnerDraw = true;
            this.menuAddOneDay.ShortcutText = "";
            this.menuAddOneDay.Text = "Add One Day";
            this.menuAddOneDay.Click += new System.EventHandler(this.menuAddOneDay_Click);
            // 
            // menuSaveExcel
            // 
            this.menuSaveExcel.Icon = null;
            this.menuSaveExcel.Index = -1;
            this.menuSaveExcel.OwnerDraw = true;
            this.menuSaveExcel.ShortcutText = "";
            this.menuSaveExcel.Text = "Save Excel";
            this.menuSaveExcel.Click += new System.EventHandler(this.menuSaveExcel_Click);
            // 
            // menuXmlSerialization
            // 
            this.menuXmlSerialization.Icon = null;
            this.menuXmlSerialization.Index = -1;
            this.menuXmlSerialization.OwnerDraw = true;
            this.menuXmlSerialization.ShortcutText = "";
            this.menuXmlSerialization.Text = "XmlSerialization";
            this.menuXmlSerialization.Click += new System.EventHandler(this.menuXmlSerialization_Click);
            // 
            // menuSingleQuote
            // 
            this.menuSingleQuote.Icon = null;
            this.menuSingleQuote.Index = -1;
            this.menuSingleQuote.OwnerDraw = true;
            this.menuSingleQuote.ShortcutText = "";
            this.menuSingleQuote.Text = "Get Single Quote From Web";
            this.menuSingleQuote.Click += new System.EventHandler(this.menuSingleQuote_Click);
            // 
            // menuRefreshPortfolio
            // 
            this.menuRefreshPortfolio.Icon = null;
            this.menuRefreshPortfolio.Index = -1;
            this.menuRefreshPortfolio.OwnerDraw = true;
            this.menuRefreshPortfolio.ShortcutText = "";
            this.menuRefreshPortfolio.Text = "Refresh Portfolio";
            this.menuRefreshPortfolio.Click += new System.EventHandler(this.menuRefreshPortfolio_Click);
            // 
            // menuRecalculateIndicators
            // 
            this.menuRecalculateIndicators.Icon = null;
            this.menuRecalculateIndicators.Index = -1;
            this.menuRecalculateIndicators.OwnerDraw = true;
            this.menuRecalculateIndicators.ShortcutText = "";
            this.menuRecalculateIndicators.Text = "Recalculate Indicators";
            this.menuRecalculateIndicators.Click += new System.EventHandler(this.menuRecalculateIndicators_Click);
            // 
            // menuNetworkNeural
            // 
            this.menuNetworkNeural.Icon = null;
            this.menuNetworkNeural.Index = -1;
            this.menuNetworkNeural.OwnerDraw = true;
            this.menuNetworkNeural.ShortcutText = "";
            this.menuNetworkNeural.Text = "Neural Network Test";
            this.menuNetworkNeural.Click += new System.EventHandler(this.menuNetworkNeural_Click);
            // 
            // menuTradeWS
            // 
            this.menuTradeWS.Icon = null;
            this.menuTradeWS.Index = -1;
            this.menuTradeWS.OwnerDraw = true;
            this.menuTradeWS.ShortcutText = "";
            this.menuTradeWS.Text = "TradeWS Data";
            this.menuTradeWS.Click += new System.EventHandler(this.menuTradeWS_Click);
            // 
            // menuUpdateSymbols
            // 
            this.menuUpdateSymbols.Icon = null;
            this.menuUpdateSymbols.Index = -1;
            this.menuUpdateSymbols.OwnerDraw = true;
            this.menuUpdateSymbols.ShortcutText = "";
            this.menuUpdateSymbols.Text = "Update Symbols";
            this.menuUpdateSymbols.Click += new System.EventHandler(this.menuUpdateSymbols_Click);
            // 
            // menuTrade
            // 
            this.menuTrade.Icon = null;
            this.menuTrade.Index = 2;
            this.menuTrade.OwnerDraw = true;
            this.menuTrade.ShortcutText = "";
            this.menuTrade.Text = "";
            // 
            // menuModeUserTrade
            // 
            this.menuModeUserTrade.Icon = null;
            this.menuModeUserTrade.Index = -1;
            this.menuModeUserTrade.OwnerDraw = true;
            this.menuModeUserTrade.ShortcutText = "";
            this.menuModeUserTrade.Text = "";
            // 
            // menuTrading
            // 
            this.menuTrading.Icon = null;
            this.menuTrading.Index = -1;
            this.menuTrading.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuChooseTradeSystemFile,
            this.menuConfigureTradeSystem,
            this.menuTrade});
            this.menuTrading.OwnerDraw = true;
            this.menuTrading.ShortcutText = "";
            this.menuTrading.Text = "Trade System";
            this.menuTrading.Click += new System.EventHandler(this.menuTradeTradeSystem_Click);
            // 
            // menuChooseTradeSystemFile
            // 
            this.menuChooseTradeSystemFile.Icon = null;
            this.menuChooseTradeSystemFile.Index = 0;
            this.menuChooseTradeSystemFile.OwnerDraw = true;
            this.menuChooseTradeSystemFile.ShortcutText = "";
            this.menuChooseTradeSystemFile.Text = "Choose Trade System";
            this.menuChooseTradeSystemFile.Click += new System.EventHandler(this.menuChooseTradeSystemFile_Click);
            // 
            // menuConfigureTradeSystem
            // 
            this.menuConfigureTradeSystem.Icon = null;
            this.menuConfigureTradeSystem.Index = 1;
            this.menuConfigureTradeSystem.OwnerDraw = true;
            this.menuConfigureTradeSystem.ShortcutText = "";
            this.menuConfigureTradeSystem.Text = "Configure Trade System";
            this.menuConfigureTradeSystem.Click += new System.EventHandler(this.menuConfigureTradeSystem_Click);
            // 
            // toolbarButtonView
            // 
            this.toolbarButtonView.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
            this.toolbarButtonView.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this.toolbarButtonTradeSystem,
            this.toolBarButtonSep2_1,
            this.toolBarButtonStopAction,
            this.toolbarButtonToolsOptions,
            this.toolBarSep2,
            this.toolBarSep3,
            this.toolBarButtonIntraday});
            this.toolbarButtonView.ButtonSize = new System.Drawing.Size(23, 23);
            this.toolbarButtonView.DropDownArrows = true;
            this.toolbarButtonView.ImageList = this.imageList;
            this.toolbarButtonView.Location = new System.Drawing.Point(0, 0);
            this.toolbarButtonView.Name = "toolbarButtonView";
            this.toolbarButtonView.ShowToolTips = true;
            this.toolbarButtonView.Size = new System.Drawing.Size(944, 40);
            this.toolbarButtonView.TabIndex = 0;
            this.toolbarButtonView.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolbarButtonView_ButtonClick);
            // 
            // toolbarButtonTradeSystem
            // 
            this.toolbarButtonTradeSystem.ImageIndex = 2;
            this.toolbarButtonTradeSystem.Name = "toolbarButtonTradeSystem";
            this.toolbarButtonTradeSystem.ToolTipText = "Trade System";
            // 
            // toolBarButtonSep2_1
            // 
            this.toolBarButtonSep2_1.Name = "toolBarButtonSep2_1";
            this.toolBarButtonSep2_1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // toolBarButtonStopAction
            // 
            this.toolBarButtonStopAction.ImageIndex = 4;
            this.toolBarButtonStopAction.Name = "toolBarButtonStopAction";
            this.toolBarButtonStopAction.ToolTipText = "Stop Actions";
            // 
            // toolbarButtonToolsOptions
            // 
            this.toolbarButtonToolsOptions.ImageIndex = 5;
            this.toolbarButtonToolsOptions.Name = "toolbarButtonToolsOptions";
            this.toolbarButtonToolsOptions.ToolTipText = "Tools Options";
            // 
            // toolBarSep2
            // 
            this.toolBarSep2.Name = "toolBarSep2";
            this.toolBarSep2.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // toolBarSep3
            // 
            this.toolBarSep3.Name = "toolBarSep3";
            this.toolBarSep3.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // toolBarButtonIntraday
            // 
            this.toolBarButtonIntraday.ImageIndex = 1;
            this.toolBarButtonIntraday.Name = "toolBarButtonIntraday";
            this.toolBarButtonIntraday.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
            this.toolBarButtonIntraday.ToolTipText = "Intraday Mode";
            this.toolBarButtonIntraday.Visible = false;
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            // View.resx ships no image stream: blank placeholder pictures for the 14 indexes below
            if (this.imageList.Images.Count == 0) for (int i = 0; i < 14; i++) this.imageList.Images.Add(new System.Drawing.Bitmap(16, 16));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "");
            this.imageList.Images.SetKeyName(1, "");
            this.imageList.Images.SetKeyName(2, "");
            this.imageList.Images.SetKeyName(3, "");
            this.imageList.Images.SetKeyName(4, "");
            this.imageList.Images.SetKeyName(5, "");
            this.imageList.Images.SetKeyName(6, "");
            this.imageList.Images.SetKeyName(7, "");
            this.imageList.Images.SetKeyName(8, "");
            this.imageList.Images.SetKeyName(9, "");
            this.imageList.Images.SetKeyName(10, "");
            this.imageList.Images.SetKeyName(11, "");
            this.imageList.Images.SetKeyName(12, "");
            this.imageList.Images.SetKeyName(13, "");
            // 
            // statusBar
            // 
            this.statusBar.Location = new System.Drawing.Point(0, 418);
            this.statusBar.Name = "statusBar";
            this.statusBar.Padding = new System.Windows.Forms.Padding(3);
            this.statusBar.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
            this.statusBarPanel1,
            this.statusBarPanel2,
            this.statusBarPanel3,
            this.statusBarPanel4,
            this.statusBarPanel5});
            this.statusBar.ShowPanels = true;
            this.statusBar.Size = new System.Drawing.Size(944, 24);
            this.statusBar.TabIndex = 1;
            // 
            // statusBarPanel3
            // 
            this.statusBarPanel3.BorderStyle = System.Windows.Forms.StatusBarPanelBorderStyle.None;
            this.statusBarPanel3.Name = "statusBarPanel3";
            this.statusBarPanel3.Style = System.Windows.Forms.StatusBarPanelStyle.OwnerDraw;
            this.statusBarPanel3.Width = 200;
            // 
            // statusBarPanel4
            // 
            this.statusBarPanel4.BorderStyle = System.Windows.Forms.StatusBarPanelBorderStyle.None;
            this.statusBarPanel4.Name = "statusBarPanel4";
            this.statusBarPanel4.Style = System.Windows.Forms.StatusBarPanelStyle.OwnerDraw;
            this.statusBarPanel4.Width = 300;
            // 
            // statusBarPanel5
            // 
            this.statusBarPanel5.BorderStyle = System.Windows.Forms.StatusBarPanelBorderStyle.None;
            this.statusBarPanel5.Name = "statusBarPanel5";
            this.statusBarPanel5.Style = System.Windows.Forms.StatusBarPanelStyle.OwnerDraw;
            // 
            // treeViewPropGridSplitContainer
            // 
            this.treeViewPropGridSplitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeViewPropGridSplitContainer.Location = new System.Drawing.Point(0, 0);
            this.treeViewPropGridSplitContainer.Name = "treeViewPropGridSplitContainer";
            this.treeViewPropGridSplitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // treeViewPropGridSplitContainer.Panel1
            // 
            this.treeViewPropGridSplitContainer.Panel1.Controls.Add(this.tabControlTreeViews);
            this.treeViewPropGridSplitContainer.Panel1.Padding = new System.Windows.Forms.Padding(3);
            // 
            // treeViewPropGridSplitContainer.Panel2
            // 
            this.treeViewPropGridSplitContainer.Panel2.Controls.Add(this.propertyGrid1);
            this.treeViewPropGridSplitContainer.Panel2.Padding = new System.Windows.Forms.Padding(3);
            this.treeViewPropGridSplitContainer.Size = new System.Drawing.Size(226, 372);
            this.treeViewPropGridSplitContainer.SplitterDistance = 138;
            this.treeViewPropGridSplitContainer.SplitterWidth = 8;
            this.treeViewPropGridSplitContainer.TabIndex = 5;
            // 
            // tabControlTreeViews
            // 
            this.tabControlTreeViews.Controls.Add(this.tabPageTreeStockMarket);
            this.tabControlTreeViews.Controls.Add(this.tabPageTreeCustomPortfolios);
            this.tabControlTreeViews.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlTreeViews.Location = new System.Drawing.Point(3, 3);
            this.tabControlTreeViews.Name = "tabControlTreeViews";
            this.tabControlTreeViews.SelectedIndex = 0;
            this.tabControlTreeViews.Size = new System.Drawing.Size(220, 132);
            this.tabControlTreeViews.TabIndex = 0;
            // 
            // tabPageTreeStockMarket
            // 
            this.tabPageTreeStockMarket.Controls.Add(this.treeViewStock);
            this.tabPageTreeStockMarket.Location = new System.Drawing.Point(4, 22);
            this.tabPageTreeStockMarket.Name = "tabPageTreeStockMarket";
            this.tabPageTreeStockMarket.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageTreeStockMarket.Size = new System.Drawing.Size(212, 106);
            this.tabPageTreeStockMarket.TabIndex = 0;
            this.tabPageTreeStockMarket.Text = "Stock Market";
            this.tabPageTreeStockMarket.UseVisualStyleBackColor = true;
            // 
            // tabPageTreeCustomPortfolios
            // 
            this.tabPageTreeCustomPortfolios.Controls.Add(this.treeViewCustomPorfolios);
            this.tabPageTreeCustomPortfolios.Location = new System.Drawing.Point(4, 22);
            this.tabPageTreeCustomPortfolios.Name = "tabPageTreeCustomPortfolios";
            this.tabPageTreeCustomPortfolios.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageTreeCustomPortfolios.Size = new System.Drawing.Size(212, 106);
            this.tabPageTreeCustomPortfolios.TabIndex = 1;
            this.tabPageTreeCustomPortfolios.Text = "Custom Portfolios";
            this.tabPageTreeCustomPortfolios.UseVisualStyleBackColor = true;
            // 
            // propertyGrid1
            // 
            this.propertyGrid1.CommandsBackColor = System.Drawing.Color.Lavender;
            this.propertyGrid1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.propertyGrid1.LineColor = System.Drawing.SystemColors.ScrollBar;
            this.propertyGrid1.Location = new System.Drawing.Point(3, 3);
            this.propertyGrid1.Name = "propertyGrid1";
            this.propertyGrid1.Size = new System.Drawing.Size(220, 220);
            this.propertyGrid1.TabIndex = 0;
            // 
            // mainFormSplitContainer
            // 
            this.mainFormSplitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainFormSplitContainer.Location = new System.Drawing.Point(3, 3);
            this.mainFormSplitContainer.Name = "mainFormSplitContainer";
            // 
            // mainFormSplitContainer.Panel1
            // 
            this.mainFormSplitContainer.Panel1.Controls.Add(this.treeViewPropGridSplitContainer);
            this.mainFormSplitContainer.Panel1MinSize = 180;
            // 
            // mainFormSplitContainer.Panel2
            // 
            this.mainFormSplitContainer.Panel2.Controls.Add(this.viewRight1);
            this.mainFormSplitContainer.Size = new System.Drawing.Size(938, 372);
            this.mainFormSplitContainer.SplitterDistance = 226;
            this.mainFormSplitContainer.SplitterWidth = 8;
            this.mainFormSplitContainer.TabIndex = 5;
            // 
            // mainFormPanel
            // 
            this.mainFormPanel.Controls.Add(this.mainFormSplitContainer);
            this.mainFormPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainFormPanel.Location = new System.Drawing.Point(0, 40);
            this.mainFormPanel.Name = "mainFormPanel";
            this.mainFormPanel.Padding = new System.Windows.Forms.Padding(3);
            this.mainFormPanel.Size = new System.Drawing.Size(944, 378);
            this.mainFormPanel.TabIndex = 6;
            // 
            // treeViewStock
            // 
            this.treeViewStock.AllowDrop = true;
            this.treeViewStock.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeViewStock.HideSelection = false;
            this.treeViewStock.HotTracking = true;
            this.treeViewStock.LabelEdit = true;
            this.treeViewStock.Location = new System.Drawing.Point(3, 3);
            this.treeViewStock.Name = "treeViewStock";
            this.treeViewStock.Size = new System.Drawing.Size(206, 100);
            this.treeViewStock.TabIndex = 3;
            // 
            // treeViewCustomPorfolios
            // 
            this.treeViewCustomPorfolios.AllowDrop = true;
            this.treeViewCustomPorfolios.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeViewCustomPorfolios.HideSelection = false;
            this.treeViewCustomPorfolios.HotTracking = true;
            this.treeViewCustomPorfolios.LabelEdit = true;
            this.treeViewCustomPorfolios.Location = new System.Drawing.Point(3, 3);
            this.treeViewCustomPorfolios.Name = "treeViewCustomPorfolios";
            this.treeViewCustomPorfolios.Size = new System.Drawing.Size(206, 100);
            this.treeViewCustomPorfolios.TabIndex = 4;
            // 
            // viewRight1
            // 
            this.viewRight1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.viewRight1.Location = new System.Drawing.Point(0, 0);
            this.viewRight1.Name = "viewRight1";
            this.viewRight1.Size = new System.Drawing.Size(704, 372);
            this.viewRight1.TabIndex = 4;
            // 
            // statusBarPanel1
            // 
            this.statusBarPanel1.BorderStyle = System.Windows.Forms.StatusBarPanelBorderStyle.None;
            this.statusBarPanel1.Name = "statusBarPanel1";
            this.statusBarPanel1.Style = System.Windows.Forms.StatusBarPanelStyle.OwnerDraw;
            this.statusBarPanel1.Text = "Berlin: 20:05:18";
            this.statusBarPanel1.TimeZone = 1;
            // 
            // statusBarPanel2
            // 
            this.statusBarPanel2.BorderStyle = System.Windows.Forms.StatusBarPanelBorderStyle.None;
            this.statusBarPanel2.Name = "statusBarPanel2";
            this.statusBarPanel2.Style = System.Windows.Forms.StatusBarPanelStyle.OwnerDraw;
            this.statusBarPanel2.Text = "Berlin: 20:05:18";
            this.statusBarPanel2.TimeZone = 1;
            // 
            // View
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(944, 442);
            this.Controls.Add(this.mainFormPanel);
            this.Controls.Add(this.statusBar);
            this.Controls.Add(this.toolbarButtonView);
            this.HelpButton = true;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Location = new System.Drawing.Point(0, 0);
            this.Menu = this.formViewMainMenu;
            this.MinimumSize = new System.Drawing.Size(860, 480);
            this.Name = "View";
            this.Text = "GalriNix";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            ((System.ComponentModel.ISupportInitialize)(this.statusBarPanel3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusBarPanel4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusBarPanel5)).EndInit();
            this.treeViewPropGridSplitContainer.Panel1.ResumeLayout(false);
            this.treeViewPropGridSplitContainer.Panel2.ResumeLayout(false);
            this.treeViewPropGridSplitContainer.ResumeLayout(false);
            this.tabControlTreeViews.ResumeLayout(false);
            this.tabPageTreeStockMarket.ResumeLayout(false);
            this.tabPageTreeCustomPortfolios.ResumeLayout(false);
            this.mainFormSplitContainer.Panel1.ResumeLayout(false);
            this.mainFormSplitContainer.Panel2.ResumeLayout(false);
            this.mainFormSplitContainer.ResumeLayout(false);
            this.mainFormPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.statusBarPanel1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusBarPanel2)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
#endregion
#region Treeview Events
        private void menuRefreshPortfolio_Click(
		System.Object sender,
		System.EventArgs e)
		{
			// Hint: possible from all flavors of controls and on several nodes - so choose here from TreeView
			//
			this.Cursor = Cursors.WaitCursor;
			mainClass.DoMenuRefreshPortfolio();
			this.Cursor = Cursors.Default;
		} // eom
        

        private void menuRecalculateIndicators_Click(
				System.Object sender,
				System.EventArgs e)
			{
				// Hint: possible from all flavors of controls
				this.Cursor = Cursors.WaitCursor;
				mainClass.DoMenuReEvaluatesDataClass();
				this.Cursor = Cursors.Default;
			} // eom

        private void menuChangeTradeSystem_Click(System.Object sender, System.EventArgs e)
        {
            mainClass.DoTradeSystemBuySellSystemChange();

        } // eom

        private void menuShowTradeEvents_Click(System.Object sender, System.EventArgs e)
        {
            mainClass.DoMenuShowTradeEvents(false);
        }
        #endregion

#region Global EventsMenu

		private void menuItemHelp_Click(System.Object sender, System.EventArgs e)
		{
			Help.ShowHelpIndex( this, mainClass.ProgramContext.Helpfile );

		} // eom

		private void menuHelpContents_Click(System.Object sender, System.EventArgs e)
		{

			HelpNavigator helpNavigator = HelpNavigator.TableOfContents;
			Help.ShowHelp( this, mainClass.ProgramContext.Helpfile, helpNavigator, "Contents" );
		} // eom

        private void menuNetworkNeural_Click(
            System.Object sender,
            System.EventArgs e)
        {
            mainClass.DoMenuNetworkNeuralTest();
        } // eom


        private void menuItemBuildCustomIndicator_Click(
            System.Object sender,
            System.EventArgs e)
        {
            mainClass.DoMenuIndicatorBuilder();   
        } // eom

        private void menuTradeWS_Click(System.Object sender, System.EventArgs e)

        {
            mainClass.DoMenuTWS();
        }

        private void menuUpdateSymbols_Click(System.Object sender, System.EventArgs e)
        {
            mainClass.DoMenuUpdateSymbols();
            
        } // eom


        private void menuQuoteConsors_Click(System.Object sender, System.EventArgs e)
        {
            mainClass.DoMenuGetSingleQuote();
        } // eom

        private void menuIntradayActivate_Click(System.Object sender, System.EventArgs e)
        {
            mainClass.DoMenuActivateIntraday();
        } // eom

        private void menuContextIntradayChart_Click(System.Object sender, System.EventArgs e)
        {
            mainClass.DoMenuChartControl(true); // aktuell auf intraday!
        } // eom

        private void menuContextUpdateFinancialData_Click(System.Object sender, System.EventArgs e)
        {
            mainClass.DoMenuUpdateFinancialData();

        } // eom

        private void menuContextUpdateQuotesWeb_Click(System.Object sender, System.EventArgs e)
        {
            mainClass.DoMenuUpdateQuotes();

        } // eom

        private void menuContextShowQuotesInGrid_Click(System.Object sender, System.EventArgs e)
        {
            mainClass.DoMenuShowQuotes_Window();
            
        } // eom


        private void menuContextShareNew_Click(System.Object sender, System.EventArgs e)
        {
            mainClass.DoMenuNewShare();
            
        } // eom
        #endregion
        #region Browser/other controls Events
        private void menuItemResetAllPortfolios_Click(System.Object sender, System.EventArgs e)
        {
            mainClass.DoMenuUpdateResetAllStandardPorfolios();
        }

        private void menuContextChartMain_Click(System.Object sender, System.EventArgs e)
        {
            mainClass.DoMenuChartControl(false);
        }

        private void menuContextUpdateAndChart_Click(System.Object sender, System.EventArgs e)
        {
            MainClass mainClasss = (MainClass)mainClass;
            mainClasss.QuoteUpdater.UpdateSingleDataItemQuotes(false);
            mainClass.DoMenuChartControl(false);
        }
        #endregion
        #region Menu Events
        private void menuReEvaluates_Click(System.Object sender, System.EventArgs e)
        {
            mainClass.DoMenuReEvaluatesDataClass();
        }

        private void menuShowSelectedIndicatorValues1_Click(System.Object sender, System.EventArgs e)
        {
            mainClass.DoMenuShowSelectedIndicatorValues();
        }

        private void menuChooseTradeSystemFile_Click(System.Object sender, System.EventArgs e)
        {
            mainClass.DoMenuTradeSystemBuySellChooseFile();
        }


        private void menuConfigureTradeSystem_Click(System.Object sender, System.EventArgs e)
        {
            mainClass.DoTradeSystemBuySellSystemChange();
        }

        private void menuTrade_Click(System.Object sender, System.EventArgs e)
        {
            mainClass.DoTradeSystemBuySell();
        }
        private void menuSingleQuote_Click(System.Object sender, System.EventArgs e)
        {
            mainClass.DoMenuGetSingleQuote();
            
        } // eom


        private void menuDeletePortfolio_Click(System.Object sender, System.EventArgs e)
        {
            mainClass.DoMenuPortfolio_Delete();
            
        } 



        private void menuContextNew_Click(System.Object sender, System.EventArgs e)
        {
            mainClass.DoMenuNewPorfolio();
        } // eom

        private void menuContextResetPortfolioTrade_Click(System.Object sender, System.EventArgs e)
        {
            mainClass.DoMenuResetPortfolioTrade();
        } // eom


        private void menuContextPortfolioEmpty_Click(System.Object sender, System.EventArgs e)
        {
            mainClass.DoMenuResetPortfolio_Empty();
        } // eom
        #endregion


        #endregion
#region intialisation
		private EForms.ContextMenu contextMenuTreeView = null;

		public View() 
		{
            try
            {
                mainClass = MainClass.Instance;
                mainClass.View = this; // global interface

                InitializeComponent();

                mainClass.PropertyGrid = propertyGrid1;

                
                // Init TreeView
                mainClass.TreeViewStock = treeViewStock;
                mainClass.TreeViewStock.InitTree(true);


                // Custom Portfolios
                mainClass.TreeViewCustomPortfolios = treeViewCustomPorfolios;
                mainClass.TreeViewCustomPortfolios.InitTree(false);


                // By default help is enabled for the whole form
                mainClass.ProgramContext.HelpProvider.SetShowHelp(this, true);

                                // PersistWindowState: nice, nach Absturz wieder da
                persistWindowState = new PersistWindowState();
                persistWindowState.Parent = this;
                persistWindowState.RegistryPath = "Software\\Tordano\\GalriNix";


                // Init Clock, Timezone Berlin = +1
                statusBarPanel1.TimeZone = 1;
                statusBarPanel2.TimeZone = -5;

                toolBarButtonIntraday.Pushed = MainClass.Instance.ProgramContext.Configuration.IntradayModus;

                propertyGrid1.ToolbarVisible = false;

                propertyGrid1.HelpBackColor = EForms.Themes.Colors.ApplicationBackground;
                propertyGrid1.LineColor = EForms.Themes.Colors.ApplicationBackground;

            }
            catch (Exception e)
			{
                #if (DEBUG )	
						Debug.WriteLine("Error in View caught : " + e.Message);
                #endif
            }
			

			try 
			{
				IProgramContext progCtx = mainClass.ProgramContext;
				if (progCtx != null)
					if (progCtx.TradeEconomy != null)
					{
						progCtx.TradeEconomy.Portfolio_Selected = progCtx.TradeEconomy.Portfolios[0];
						mainClass.PropertyGrid.SelectedObject = progCtx.TradeEconomy.Portfolios[0];
					}
			}
			catch (Exception e)
			{
				System.Diagnostics.Debug.Assert (false, "Error initializing view " + e.Message);
			} 

		} // eom ctor

        #region Statusbar
        public void SetIntradayButton()
        {
            this.toolBarButtonIntraday.Pushed = MainClass.Instance.ProgramContext.Configuration.IntradayModus;
        }

        public StatusBar StatusBar
        {
            get
            {
                return statusBar;
            }
        }


        #endregion
        private void toolbarButtonView_ButtonClick(
			System.Object sender,
			System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			
			try 
			{
				ToolBarButton toolBarButtonClicked = e.Button;

				if (toolBarButtonClicked == this.toolbarButtonToolsOptions)
				{
					mainClass.DoMenuToolsOptions();
				}
				else if (toolBarButtonClicked == this.toolBarButtonStopAction)
				{
					mainClass.DoStopAction();
				}
				else if (toolBarButtonClicked == this.toolBarButtonIntraday)
				{
					this.mainClass.ProgramContext.Configuration.IntradayModusSilent = this.toolBarButtonIntraday.Pushed;
				}
                else if (toolBarButtonClicked == this.toolbarButtonTradeSystem)
                {
                    mainClass.DoMenuTradeSystemBuySellChooseFile();
                }
                else 
				{
					Debug.WriteLine("View - Error recognizing ToolBarButton: Unknown ToolBarButton.");
				}
			}
			catch (Exception f) 
			{
				Debug.WriteLine("View - Error performing ToolBarButtonAction:  " + f.Message);
                Debug.Assert(false, "View - Error performing ToolBarButtonAction: ", f.Message);
			}
		} // eom

        public MenuItem MenuItemChartIndicators
        {
            get
            {
                return null;
            }
        }

        public ContextMenu ContextMenuTreeView
        {
            get { return contextMenuTreeView; }
        }
        #endregion
        private void contextMenuTreeView_Popup(object sender, EventArgs e)
        {
            // Mono raises no Select for the items of a context menu: the portfolios are listed here
            menuItemAddAssetToPortfolio_Select(sender, e);
        }
        #region Builder: task dispatch funcions for every menu

        private void menuContextOptimize_Click(object sender, EventArgs e)
        {
            mainClass.DoMenuOptimize();
        }


        private void menuContextProperties_Click(object sender, System.EventArgs e)
        {
            mainClass.DoMenuProperties(((TreeView)contextMenuTreeView.SourceControl).SelectedNode);
        } // eom

        private void menuFileTest_Click(object sender, EventArgs e)
        {
        }

private void menuFileShareQuotes_Click(object sender, EventArgs e)
        {
}
        #region MainMenu

		private void menuHelpAbout_Click(object sender, EventArgs e)
	{
			mainClass.DoMenuHelpAbout();
	} // eom 
	

	private void menuToolsCustomize_Click(object sender, EventArgs e)
	{
			mainClass.DoMenuToolsCustomize();

	} // eom

	private void menuToolsResetConfiguration_Click(object sender, System.EventArgs e)
	{
		mainClass.DoMenuResetConfiguration();
	} // eom

	private void menuToolsOptions_Click(object sender, System.EventArgs e)
	{
		mainClass.DoMenuToolsOptions();
	} // eom
	
	
	private void menuFileOpen_Click(object sender, EventArgs e)
	{
	} // eom

	private void menuFileOpenExcel_Click(object sender, EventArgs e)
	{
		if (mainClass.ProgramContext.DoMenuOpenExcelFile ())
			mainClass.RefreshTree ();

	} // eom


	private void menuFileOpenFromLocalDirectory_Click(object sender, EventArgs e)
	{
			CStock.ITradeEconomy economy = mainClass.ProgramContext.TradeEconomy;
			mainClass.ProgramContext.TradeEconomy = null;
			this.mainClass.RefreshTree();
			if (mainClass.ProgramContext.ProgramContext_OpenConfigurationFile())
			{
				mainClass.UpdateViewCurrentPath();
				MainClass.Instance.RefreshAll();
			}
			else
			{
				// The open failed: the economy loaded before is shown again.
				mainClass.ProgramContext.TradeEconomy = economy;
				this.mainClass.RefreshTree();
			}
	} // eom
		

private void menuTradeTradeSystem_Click(object sender, System.EventArgs e)
		{
		} // eom

	private void menuViewChart_Click(object sender, EventArgs e)
	{
			mainClass.DoMenuChartControl(mainClass.ProgramContext.Configuration.IntradayModus);
	} // eom

		
	private void menuModeUserTrade_Click(object sender, System.EventArgs e)
	{
			mainClass.DoModeUserTrade();
	} // eom
		
	private void menuAddOneDay_Click(object sender, System.EventArgs e)
	{
			mainClass.DoMenuAddOneDay();
	} // eom
		
	private void menuSaveExcel_Click(object sender, System.EventArgs e)
	{
			mainClass.SaveInExcel();
	} // eom
		
	private void menuXMLGet_Click(object sender, System.EventArgs e)
	{
		object serializedClass = null;
        CUtil.XMLSerializable tmp1 = new CUtil.XMLSerializable();
		tmp1.Name = "xx";
		serializedClass = tmp1;
		tmp1.DeSerialize(ref serializedClass);

        CUtil.XMLSerializable tmp = new CUtil.XMLSerializable();
		tmp.Name = "xx";
		serializedClass = tmp;
		tmp.DeSerialize(ref serializedClass);
        CUtil.XMLSerializable gg1 = serializedClass as CUtil.XMLSerializable;

		serializedClass = tmp1;
		tmp1.DeSerialize(ref serializedClass);
        CUtil.XMLSerializable gg2 = serializedClass as CUtil.XMLSerializable;

		DataItem dataItem1 = new CStock.DataItem();
		dataItem1.DataClass = new DataClassDaily();
		dataItem1.DataClass.ID = "22222";
		dataItem1.DataClass.Serialize();

		serializedClass = dataItem1.DataClass;
		if (dataItem1.DataClass.DeSerialize(ref serializedClass))
		{
			IDataClass gg3 = serializedClass as IDataClass;
		}

		
		DataItem dataItem = new CStock.DataItem(); 
		serializedClass = dataItem;

		Portfolio zz1 = new Portfolio();
        zz1.Name = "030_Demo";
		Portfolio zz = new Portfolio();
        zz.Name = "030_Demo";
		serializedClass = zz;

        zz1.DeSerialize(ref serializedClass);

        IPortfolio ggportf = serializedClass as IPortfolio;
		Debug.Assert (ggportf != null);
	} // eom
		
	private void menuQuit_Click(object sender, System.EventArgs e)
		{
		    Close();
		} // eom
	private void menuXmlSerialization_Click(object sender, System.EventArgs e)
		{	
			TestPortfolioXmlSerialization();
		} // eom		

	private void TestPortfolioXmlSerialization()
	{
		try 
		{
            string appdir = mainClass.ProgramContext.Configuration.Directories.ApplicationPath;


            CUtil.IXMLSerializable tstc = new StockObjectBase();
            tstc.ID = "Configuration";
            tstc.Serialize();

            CUtil.IXMLSerializable tstcc = mainClass.ProgramContext.Configuration;
            tstcc.ID = "Configuration";
            tstcc.Serialize();



			IDataClass dataClass = new DataClassDaily();
			dataClass.ID = "22222";

            dataClass.QuoteCollection.Add(new Quote());
            dataClass.Serialize();

			DataItem dataItem = new DataItem();
			dataItem.DataClass = dataClass;
			dataItem.Serialize();

            IPortfolio portf = new Portfolio();
            portf.CustomPortfolio = true;
            Portfolio portf1 = (Portfolio)portf;

            DataItems dItems = new DataItems();
            for (int i = 0; i < mainClass.ProgramContext.TradeEconomy.Portfolios[0].DataItems.Count; i++)
				dItems.Add(mainClass.ProgramContext.TradeEconomy.Portfolios[0].DataItems[i], mainClass.ProgramContext.TradeEconomy.Portfolios[0]);

            portf1.DataItems = dItems;
            CUtil.IXMLSerializable ser = portf1;
            if (ser != null)
            {
                ser.ID = "xxxPortfolio";
                ser.Serialize();
            }

            portf1 = null;
            portf1 = mainClass.ProgramContext.TradeEconomy.Portfolios[0] as Portfolio;

            ser = portf1;
            if (ser != null)
            {
                ser.ID = "xxxNewPort";
                ser.Serialize();
            }

		} 
		catch (Exception e)
		{
            Debug.Assert (false, "View - Error serializing Portfolio: ", e.Message);
		}
	} // eom
        #endregion
        #region STATUS-Bar



        private void ResizeStatusBar() 
		{
			int iCount = this.statusBar.Panels.Count;
			if (iCount > 1)
			{ // 
				int iFixWidthPanels = 0;
					// resize panel 1
					for (int i = 1; i < iCount; i++)
						iFixWidthPanels += this.statusBar.Panels[i].Width;

					if (this.statusBar.Panels[0].MinWidth < this.statusBar.Width - iFixWidthPanels)
						this.statusBar.Panels[0].Width = this.statusBar.Width - iFixWidthPanels; 
			}
		} // eom

		public void SetStatusBarText(int panelNumber, string text)
		{
			EForms.StatusBarPanel panel = this.statusBar.Panels[panelNumber] as EForms.StatusBarPanel;
			panel.Text = text;
		} // eom
		#endregion

        private void DoMenuUpdateStandardPorfolios_OnlyQuotes_Click(object sender, System.EventArgs e)
		{
			mainClass.DoMenuUpdateStandardPorfolio_Quotes();
		} // eom

		private void menuContextUpdateStandardPortfolio_Names_Click(object sender, System.EventArgs e)
		{
			mainClass.DoMenuUpdateStandardPorfolio_Names();
		} // eom

		private void menuContextUpdateStandardPortfolio_Quotes_Click(object sender, System.EventArgs e)
		{
			mainClass.DoMenuUpdateStandardPorfolio_Quotes();
		} // eom


		private void menuContextIntradayQuoteLast_Click(object sender, System.EventArgs e)
		{
            mainClass.DoMenuIntradayQuoteLast();

		} // eom


		
		private void menuContextPortfolioShowInGrid_Click(object sender, System.EventArgs e)
		{
			mainClass.DoMenuPortfolioShowInGrid();

		} // eom

		


		private void menuItemIntraday_WhichQuotesFetched_Click(object sender, System.EventArgs e)
		{
            mainClass.DoMenuIntradayQuotes_WhichQuotesFetched();
		} // eom
		
		private void menuItemIntraday_Start_GetQuotes_Click(object sender, System.EventArgs e)
		{
			mainClass.DoMenuIntradayQuotes_StartGet_All();

		} // eom

		private void menuItemIntraday_Stop_GetQuotes_Click(object sender, System.EventArgs e)
		{
            mainClass.DoMenuIntradayQuotes_StopGet_All();
		} // eomma 

		protected override void Dispose(bool disposing)
		{
			base.Dispose (disposing);
		} // eom

        private void menuItemNews_Click(object sender, System.EventArgs e)
        {
            this.mainClass.DoMenuNews();
        }

        private void menuIntradayLoopStart_Click(object sender, System.EventArgs e)
        {
            mainClass.DoMenuGetIntradayDataStart();
        }

        private void menuIntradayLoopStop_Click(object sender, System.EventArgs e)
        {
            mainClass.DoMenuGetIntradayDataStop();
        }

        private void menuChartIntraday_Click(object sender, System.EventArgs e)
        {
            mainClass.DoMenuChartIntraday();
        }

        private void menuResetPortfolioWeb_Click(object sender, System.EventArgs e)
        {
            mainClass.DoMenuResetPortfolioFromWeb();

        }

        private void menuItemUpdateLast_Click(object sender, System.EventArgs e)
        {
            mainClass.DoMenuUpdateFinancialData();
        }

        private void menuItemPortfolioNew_Click(object sender, System.EventArgs e)
        {
            mainClass.DoMenuNewPorfolio();
            this.tabControlTreeViews.SelectedIndex = 1;
        }

        private void handlerAddAssetToPortfolio(object sender, System.EventArgs e)
        {
            EForms.MenuItem mnu = sender as EForms.MenuItem;
            string portfName = mnu.Text;
            mainClass.AddAssetToCustomPortfolio(portfName);  // handler for each portfolio-entry here
        }

        private void menuItemAddAssetToPortfolio_Select(object sender, System.EventArgs e)
        {
            for (int i = 0; i < this.menuItemAddAssetToPortfolio.MenuItems.Count; i++)
            {
                EForms.MenuItem mnu = this.menuItemAddAssetToPortfolio.MenuItems[i] as EForms.MenuItem;
                mnu.Click -= new System.EventHandler(this.handlerAddAssetToPortfolio);
            }
            this.menuItemAddAssetToPortfolio.MenuItems.Clear();

            IPortfolios pfs = mainClass.Portfolios_Custom();

            for (int i = 0; i < pfs.Items.Count; i++)
            {
                IPortfolio pfi = pfs.Items[i] as IPortfolio;
                EForms.MenuItem mni = new EForms.MenuItem();
                mni.Text = pfi.Name;
                this.menuItemAddAssetToPortfolio.MenuItems.Add(mni);
                mni.Click += new System.EventHandler(this.handlerAddAssetToPortfolio);
            }
        }
        #endregion
    }
} // eons

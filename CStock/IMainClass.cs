using System.Windows.Forms;

namespace CStock
{
	/// <summary>
	/// This interface contains the externel functions we need from
	/// the main form.
	/// </summary>
	public interface IMainClass : IViewMenus
	{
		#region Externel Referenced Functions

		/// <summary>
		/// Show the current quotes in a small form.
		/// </summary>
		/// <returns>true, if no error accured.</returns>
		bool DoMenuShowQuotes_Window();
		
		
		/// <summary>
		/// Get the current program context
		/// </summary>
		IProgramContext ProgramContext {get;set;}

		
		/// <summary>
		/// Get the allocated current viewe
		/// </summary>
		IView View {get; set;}

		
		/// <summary>
		/// Reference to the current tree view
		/// </summary>
		ITreeViewStock TreeViewStock {get; set;}

		
		/// <summary>
		/// Set this to show the currently selected customer portfolio
		/// </summary>
		bool CustomPortfolioTreeViewActive {get;set;}
		
		/// <summary>
		/// Reference to the current tree view
		/// </summary>
		ITreeViewStock TreeViewCustomPortfolios {get; set;}

		/// <summary>
		/// A portfolio is a dataClass collection for Custom or Stock market
		/// </summary>
		IPortfolios Portfolios_Custom();

		
		/// <summary>
		/// A portfolio is a dataClass collection for Custom or Stock market
		/// </summary>
		IPortfolios Portfolios_StockMarket();

		
		/// <summary>				The one and only property grid</summary>
		PropertyGrid PropertyGrid {get; set;}

		
		/// <summary>				The daily share data view list</summary>
		IListViewShareData ListViewShareData {get; set;}
		
		/// <summary>				The Intraday view</summary>
		IListViewIntraday ListViewIntraday {get; set;}

		
		/// <summary>				The trade control user interface</summary>
		ITradeControl TradeControl {get; set;}
		
		
		/// <summary>				The main tab control</summary>
		ITabControlStock TabControlStock {get; set;}
		
		
		/// <summary>				Grid hosted by the dataViewer.					</summary>
		IGrid GridDataView {get; set;}		
		
		
		/// <summary>				Grid hosted by the dataViewer.					</summary>
		IGridIntraday GridIntraday {get; set;}		
		
		
		/// <summary>				Grid hosted by the dataViewer.					</summary>
		IGrid GridStockData {get; set;}	
			
		/// <summary>				Grid hosted by the trade view</summary>
		IGrid GridTrade {get; set;}
				
		/// <summary>				Fundamental data grid.					</summary>
		IGridFundamentalData GridFundamentalData {get; set;}

		/// <summary>				Print chart</summary>
		void Print();

		/// <summary>				Refresh tree view</summary>
		void RefreshTree();


        /// <summary>
        /// Runs the buy/sell trade system after a change of system and returns the system used.
        /// </summary>
        ITradeSystem DoTradeSystemBuySellSystemChange();

        /// <summary>
        /// Runs the buy/sell trade system and returns the system used.
        /// </summary>
        ITradeSystem DoTradeSystemBuySell();
        
        /// <summary>
        /// The tab page to show is chosen by its name.
        /// </summary>
        void SetView(string tabPageName);
        /// <summary>
        /// Redraws the intraday chart of the given data class.
        /// </summary>
        void RefreshIntradayChart(IDataClass dc);

        /// <summary>
        /// Updates the view to match the current path.
        /// </summary>
        bool UpdateViewCurrentPath();

        #endregion

        /// <summary>
        /// Selects the tab page with the given name and returns it.
        /// </summary>
        TabPage SelectTabPage(string tabPageName);

        /// <summary>
        /// The target custom portfolio is given by its name.
        /// </summary>
        void AddAssetToCustomPortfolio(string portfName);

        /// <summary>
        /// Trade work station menu entry.
        /// </summary>
        void DoMenuTWS();

        /// <summary>
        /// Shows the news of the trade economy.
        /// </summary>
        void DoMenuNews();
        }
}

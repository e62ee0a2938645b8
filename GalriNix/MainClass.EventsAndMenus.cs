using System;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;
using CUtil;
using CStock;

namespace GalriNix
{
	/// <summary>
	/// The rest of MainClass: the change events it listens to, the fundamental data menus and
	/// grid, and the buy/sell menu.
	/// </summary>
	public partial class MainClass
	{
		private IGridFundamentalData gridFundamentalData;
		private WebFundamentalData webFundamentalData = null;

		/// <summary>				Fundamental data grid, hosted by the right-hand view.</summary>
		public IGridFundamentalData GridFundamentalData
		{
			get { return gridFundamentalData; }
			set { gridFundamentalData = value; }
		}

		/// <summary>
		/// Subscribes OnObjectChanged to every portfolio of the trade economy and to each of their
		/// shares (HandlePortfolioChanged, HandleDataItemChanged) and to the quote downloader
		/// (HandleDataFeedHandlerChanged). The financial data of a share is subscribed when its
		/// download starts (UpdateFinancialData, GetShareIntradayQuotes).
		/// </summary>
		private void AttachToObjectChangedEvents()
		{
			if (programContext == null)
				return;

			ITradeEconomy tradeEconomy = programContext.TradeEconomy;
			if (tradeEconomy != null && tradeEconomy.Portfolios != null)
			{
				for (int i = 0; i < tradeEconomy.Portfolios.Items.Count; i++)
				{
					IPortfolio port = tradeEconomy.Portfolios[i];
					if (port == null)
						continue;
					port.ObjectChanged += new ObjectChangedEvent(OnObjectChanged);
					if (port.DataItems == null)
						continue;
					for (int j = 0; j < port.DataItems.Count; j++)
					{
						IDataItem di = port.DataItems[j];
						if (di != null)
							di.ObjectChanged += new ObjectChangedEvent(OnObjectChanged);
					}
				}
			}

			if (quoteUpdater != null && quoteUpdater.DatafeedHandlerYahoo != null)
			{
				IStockObjectBase datafeedHandler = quoteUpdater.DatafeedHandlerYahoo;
				datafeedHandler.ObjectChanged += new ObjectChangedEvent(OnObjectChanged);
			}
		}

		/// <summary>
		/// Runs the buy/sell trade system.
		/// </summary>
		public void DoMenuBuySell()
		{
			DoTradeSystemBuySell();
		}

		/// <summary>
		/// Downloads the yearly fundamental data of the selected share, or of every share of the
		/// selected portfolio, on a worker thread.
		/// </summary>
		public void DoMenuUpdateFundamentalData_Years()
		{
			System.Collections.Generic.List<IDataItem> items = GetFundamentalDataItems();
			System.Threading.Thread th = new Thread(new ThreadStart(delegate { UpdateFundamentalData(items, true); }));
			th.Start();
		}

		/// <summary>
		/// Downloads the quarterly fundamental data of the selected share, or of every share of the
		/// selected portfolio, on a worker thread.
		/// </summary>
		public void DoMenuUpdateFundamentalData_Quarter()
		{
			System.Collections.Generic.List<IDataItem> items = GetFundamentalDataItems();
			System.Threading.Thread th = new Thread(new ThreadStart(delegate { UpdateFundamentalData(items, false); }));
			th.Start();
		}

		/// <summary>
		/// Every share of the selected portfolio when a portfolio node is selected in the tree,
		/// else the selected share.
		/// </summary>
		private System.Collections.Generic.List<IDataItem> GetFundamentalDataItems()
		{
			System.Collections.Generic.List<IDataItem> items = new System.Collections.Generic.List<IDataItem>();
			IPortfolio port = programContext.TradeEconomy.Portfolio_Selected;
			if (GetSelection() is IPortfolio)
			{
				for (int i = 0; i < port.DataItems.Count; i++)
					items.Add(port.DataItems[i]);
			}
			else if (port.DataItem_Selected != null)
			{
				items.Add(port.DataItem_Selected);
			}
			return items;
		}

		/// <summary>
		/// The shares are fetched one after the other (the downloader keeps one share at a time);
		/// the portfolio of each share is saved afterwards.
		/// </summary>
		private void UpdateFundamentalData(System.Collections.Generic.List<IDataItem> items, bool years)
		{
			try
			{
				if (webFundamentalData == null)
					webFundamentalData = new WebFundamentalData();

				for (int i = 0; i < items.Count; i++)
				{
					if (years)
						webFundamentalData.GetFundamentalData_Years(items[i], programContext.Configuration.Dates.DateMin, false);
					else
						webFundamentalData.GetFundamentalData_Quartal(items[i], false);
					if (items[i].Parent != null)
						items[i].Parent.Serialize();
				}
			}
			catch (Exception ex)
			{
				Debug.Assert(false, "Error getting fundamental data ", ex.Message);
			}
		}

		/// <summary>
		/// Shows the yearly fundamental data of the selected share in the fundamental data grid.
		/// </summary>
		public void ShowFundamentalDataInGrid()
		{
			IDataItem di = programContext.TradeEconomy.Portfolio_Selected.DataItem_Selected;
			Debug.Assert(gridFundamentalData != null, "Software error - fundamental data grid is not set");
			if (di == null || gridFundamentalData == null)
				return;

			this.View.Cursor = Cursors.WaitCursor;
			SelectTabPage(ViewsAvailable.FundamentalDataView.ToString());
			gridFundamentalData.ProgramContext = programContext;
			gridFundamentalData.ShowFundamentalData(di.FundamentalData);
			this.View.Cursor = Cursors.Default;
		}
	}
}

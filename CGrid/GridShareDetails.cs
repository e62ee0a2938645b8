using System;

using CUtil;
using CStock;

namespace CGrid
{
	/// <summary>
	/// Grid of the shares of a portfolio with their details (current financial data from the web):
	/// one row per share. Used for the custom portfolios (MainClass.GridDataView).
	/// </summary>
	public class GridShareDetails : GridBase, IGridShareDetails
	{
		private delegate void ShowPortfolioHandler(IPortfolio port);

		/// <summary>
		/// The grid type ShowPortfolio creates.
		/// </summary>
		protected GridTypes portfolioGridType = GridTypes.ShareDetails;

		public GridShareDetails() : base()
		{
		}

		/// <summary>
		/// Shows one row per share of the portfolio (see AddShareRow).
		/// </summary>
		public void ShowPortfolio(IPortfolio port)
		{
			if(this.InvokeRequired)
			{
				this.Invoke(new ShowPortfolioHandler(ShowPortfolio), new object[] {port});
				return;
			}
			if(!CreateGrid(portfolioGridType, true))
				return;
			if(port == null || port.DataItems == null)
				return;

			for(int i = 0; i < port.DataItems.Count; i++)
			{
				IDataItem di = port.DataItems[i];
				if(di != null)
					AddShareRow(di);
			}
			RefreshGrid();
		}

		/// <summary>
		/// Adds the row of one share: its financial data (quote, bid, ask, day range, ratios) and the
		/// data item's values (number, value, performance).
		/// </summary>
		protected virtual void AddShareRow(IDataItem di)
		{
			// the financial data first, so that the data item's own name, ID and symbol win
			if(di.FinancialData != null)
			{
				AddRow_Single(di.FinancialData, false);
				AddRow_Single_Update(di, Grid.RowsCount);
			}
			else
			{
				AddRow_Single(di, false);
			}
		}
	}
}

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

		public GridShareDetails() : base()
		{
		}

		/// <summary>
		/// Shows one row per share of the portfolio: its financial data (quote, bid, ask, day range,
		/// ratios) and the data item's values (number, value, performance).
		/// </summary>
		public virtual void ShowPortfolio(IPortfolio port)
		{
			if(this.InvokeRequired)
			{
				this.Invoke(new ShowPortfolioHandler(ShowPortfolio), new object[] {port});
				return;
			}
			if(!CreateGrid(GridTypes.ShareDetails, true))
				return;
			if(port == null || port.DataItems == null)
				return;

			for(int i = 0; i < port.DataItems.Count; i++)
			{
				IDataItem di = port.DataItems[i];
				if(di == null)
					continue;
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
			RefreshGrid();
		}
	}
}

using System;

using CUtil;
using CStock;

namespace CGrid
{
	/// <summary>
	/// Grid of the shares of a portfolio with their holdings and last quote: one row per share
	/// ("Portfolio - Show in Grid", MainClass.GridStockData).
	/// </summary>
	public class GridStockData : GridShareDetails, IGridStockData
	{
		private delegate void ShowPortfolioHandler(IPortfolio port);

		public GridStockData() : base()
		{
		}

		/// <summary>
		/// Shows one row per share of the portfolio: the data item's values (number, buy quote,
		/// value, performance), then its last quote with the change coloured.
		/// </summary>
		public override void ShowPortfolio(IPortfolio port)
		{
			if(this.InvokeRequired)
			{
				this.Invoke(new ShowPortfolioHandler(ShowPortfolio), new object[] {port});
				return;
			}
			if(!CreateGrid(GridTypes.StockData, true))
				return;
			if(port == null || port.DataItems == null)
				return;

			for(int i = 0; i < port.DataItems.Count; i++)
			{
				IDataItem di = port.DataItems[i];
				if(di == null)
					continue;
				AddRow_Single(di, false);

				IDataClass dc = di.DataClass;
				if(dc != null && dc.QuoteCollection != null && dc.QuoteCollection.Count > 0)
				{
					AddRow_Single_Update(dc.QuoteCollection[dc.QuoteCollection.Count - 1], Grid.RowsCount);
				}
			}
			RefreshGrid();
		}
	}
}

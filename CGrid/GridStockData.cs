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
		public GridStockData() : base()
		{
			portfolioGridType = GridTypes.StockData;
		}

		/// <summary>
		/// Adds the row of one share: the data item's values (number, buy quote, value,
		/// performance), then its last quote.
		/// </summary>
		protected override void AddShareRow(IDataItem di)
		{
			AddRow_Single(di, false);

			IDataClass dc = di.DataClass;
			if(dc != null && dc.QuoteCollection != null && dc.QuoteCollection.Count > 0)
			{
				AddRow_Single_Update(dc.QuoteCollection[dc.QuoteCollection.Count - 1], Grid.RowsCount);
			}
		}
	}
}

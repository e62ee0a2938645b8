using System;

using CUtil;
using CStock;

namespace CGrid
{
	/// <summary>
	/// Grid of the intraday quotes of a portfolio: one row per share with its latest intraday quote
	/// (MainClass.GridIntraday, "Activate intraday").
	/// </summary>
	public class GridIntraday : GridBase, IGridIntraday
	{
		public GridIntraday() : base()
		{
		}

		/// <summary>
		/// Fills one row per share of the portfolio: name and ID, then the share's web quote once filled,
		/// or else its last intraday quote. Creates the grid for GridTypes.INTRADAY if it is not created yet.
		/// </summary>
		/// <returns>false if there is no portfolio or the grid cannot be created</returns>
		public bool FillPortfolioGrid(IPortfolio port)
		{
			if(port == null || port.DataItems == null)
				return false;
			if(!Initialized || GridType != GridTypes.INTRADAY)
			{
				if(!CreateGrid(GridTypes.INTRADAY, true))
					return false;
			}
			ClearGridRows();

			for(int i = 0; i < port.DataItems.Count; i++)
			{
				IDataItem di = port.DataItems[i];
				if(di == null)
					continue;
				AddRow_Single(di, false);

				// the web quote only once it has been filled (its date set)
				object quote = di.QuoteWeb.DATE != DateTime.MinValue ? di.QuoteWeb : null;
				if(quote == null && di.DataClass != null && di.DataClass.DataClassIntraday != null)
				{
					IListQuotes quotes = di.DataClass.DataClassIntraday.QuoteCollection;
					if(quotes != null && quotes.Count > 0)
						quote = quotes[quotes.Count - 1];
				}
				if(quote != null)
					AddRow_Single_Update(quote, Grid.RowsCount);
			}
			RefreshGrid();
			return true;
		}
	}
}

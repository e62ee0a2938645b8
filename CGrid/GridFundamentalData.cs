using System;
using System.Collections.Generic;

using CUtil;
using CStock;

namespace CGrid
{
	/// <summary>
	/// Grid of fundamental data (e.g. of the shares of a portfolio or the years of one share), one
	/// row per entry (MainClass.GridFundamentalData).
	/// </summary>
	public class GridFundamentalData : GridBase, IGridFundamentalData
	{
		public GridFundamentalData() : base()
		{
		}

		/// <summary>
		/// Shows one row per fundamental data entry of the list.
		/// </summary>
		public void ShowFundamentalData(IList<IFundamentalData> list)
		{
			if(!CreateGrid(GridTypes.FundamentalData, true))
				return;
			if(list == null)
				return;

			for(int i = 0; i < list.Count; i++)
			{
				AddRow_Single(list[i], false);
			}
			RefreshGrid();
		}
	}
}

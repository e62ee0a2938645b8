using System;
using System.Collections;

using CUtil;
using CStock;

namespace CGrid
{
	/// <summary>
	/// The result grid of the trade control: the trade steps of simulations, optimizations and
	/// prognoses (written by the trade simulation through IGrid.AddRow_Single) and the trade events.
	/// </summary>
	public class GridTrade : GridBase
	{
		public GridTrade() : base()
		{
		}

		/// <summary>
		/// Writes one row per trade event (CUtil.TradeEvent) of the list, replacing the rows shown.
		/// The grid has to be created for GridTypes.TradeEvents first.
		/// </summary>
		/// <param name="tradeEvents">The trade events, e.g. of the simulation portfolio's trade step.</param>
		public void WriteTradeEvents(ArrayList tradeEvents)
		{
			ClearGridRows();
			if(tradeEvents == null)
				return;

			for(int i = 0; i < tradeEvents.Count; i++)
			{
				AddRow_Single(tradeEvents[i], false);
			}
			RefreshGrid();
		}
	}
}

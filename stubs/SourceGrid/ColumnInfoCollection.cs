// Stand-in for SourceGrid.ColumnInfoCollection (SourceGrid 4): the columns of a grid, with StretchToFit.
using System.Collections.Generic;

namespace SourceGrid
{
	/// <summary>
	/// The columns of a grid; their number follows Grid.ColumnsCount.
	/// </summary>
	public class ColumnInfoCollection
	{
		private Grid grid;
		private List<ColumnInfo> list = new List<ColumnInfo>();

		internal ColumnInfoCollection(Grid grid)
		{
			this.grid = grid;
		}

		/// <summary>
		/// The number of columns.
		/// </summary>
		public int Count
		{
			get { return list.Count; }
		}

		/// <summary>
		/// The column at the index.
		/// </summary>
		public ColumnInfo this[int index]
		{
			get { return list[index]; }
		}

		/// <summary>
		/// The index of the column, -1 if it is not in this grid.
		/// </summary>
		public int IndexOf(ColumnInfo column)
		{
			return list.IndexOf(column);
		}

		internal void SetCount(int count)
		{
			while (list.Count < count)
				list.Add(new ColumnInfo(grid));
			if (list.Count > count)
				list.RemoveRange(count, list.Count - count);
		}

		/// <summary>
		/// Widens the columns whose AutoSizeMode has EnableStretch, evenly, until together they fill the
		/// visible width of the grid. Columns are never made narrower.
		/// </summary>
		public void StretchToFit()
		{
			int available = grid.AvailableWidth;
			int total = 0;
			int stretchable = 0;
			for (int i = 0; i < list.Count; i++)
			{
				total += list[i].Width;
				if ((list[i].AutoSizeMode & AutoSizeMode.EnableStretch) != 0)
					stretchable++;
			}
			if (stretchable == 0 || total >= available)
				return;

			int extra = available - total;
			int each = extra / stretchable;
			int rest = extra - each * stretchable;
			for (int i = 0; i < list.Count; i++)
			{
				if ((list[i].AutoSizeMode & AutoSizeMode.EnableStretch) != 0)
				{
					int add = each;
					if (rest > 0)
					{
						add++;
						rest--;
					}
					list[i].Width = list[i].Width + add;
				}
			}
		}
	}
}

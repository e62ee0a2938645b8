// Stand-in for SourceGrid.ColumnInfo (SourceGrid 4): width and auto-size mode of one grid column.
namespace SourceGrid
{
	/// <summary>
	/// One column of a grid.
	/// </summary>
	public class ColumnInfo
	{
		private Grid grid;
		private int width = 80;
		private AutoSizeMode autoSizeMode = AutoSizeMode.Default;

		internal ColumnInfo(Grid grid)
		{
			this.grid = grid;
		}

		/// <summary>
		/// The index of the column in the grid.
		/// </summary>
		public int Index
		{
			get { return grid.Columns.IndexOf(this); }
		}

		/// <summary>
		/// The width in pixels.
		/// </summary>
		public int Width
		{
			get { return width; }
			set
			{
				width = value < 2 ? 2 : value;
				grid.OnColumnWidthChanged(this);
			}
		}

		/// <summary>
		/// Whether AutoSizeCells and StretchToFit change this column.
		/// </summary>
		public AutoSizeMode AutoSizeMode
		{
			get { return autoSizeMode; }
			set { autoSizeMode = value; }
		}
	}
}

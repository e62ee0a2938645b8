// Stand-in for SourceGrid.RowInfoCollection (SourceGrid 4): the rows of a grid (Count, Insert, Remove,
// RemoveRange).
namespace SourceGrid
{
	/// <summary>
	/// The rows of a grid.
	/// </summary>
	public class RowInfoCollection
	{
		private Grid grid;

		internal RowInfoCollection(Grid grid)
		{
			this.grid = grid;
		}

		/// <summary>
		/// The number of rows.
		/// </summary>
		public int Count
		{
			get { return grid.RowsCount; }
		}

		/// <summary>
		/// Inserts one empty row at the index (0 .. Count); the rows from there move one down.
		/// </summary>
		public void Insert(int index)
		{
			grid.InsertRows(index, 1);
		}

		/// <summary>
		/// Removes the row at the index.
		/// </summary>
		public void Remove(int index)
		{
			grid.RemoveRows(index, 1);
		}

		/// <summary>
		/// Removes count rows from the start index on.
		/// </summary>
		public void RemoveRange(int startIndex, int count)
		{
			grid.RemoveRows(startIndex, count);
		}
	}
}

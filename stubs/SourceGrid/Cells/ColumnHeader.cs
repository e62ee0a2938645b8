// Stand-in for SourceGrid.Cells.ColumnHeader (SourceGrid 4): a header cell with the header text as value.
namespace SourceGrid.Cells
{
	/// <summary>
	/// A column header cell.
	/// </summary>
	public class ColumnHeader : Cell
	{
		public ColumnHeader() : this(null)
		{
		}

		public ColumnHeader(object value) : base(value)
		{
			View = new Views.ColumnHeader();
		}
	}
}

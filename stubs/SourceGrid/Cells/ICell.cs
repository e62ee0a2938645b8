// Stand-in for SourceGrid.Cells.ICell (SourceGrid 4): a cell with its own value.
namespace SourceGrid.Cells
{
	/// <summary>
	/// A cell holding a value.
	/// </summary>
	public interface ICell : ICellVirtual
	{
		/// <summary>The value of the cell.</summary>
		object Value { get; set; }
	}
}

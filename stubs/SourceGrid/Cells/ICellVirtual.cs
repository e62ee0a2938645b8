// Stand-in for SourceGrid.Cells.ICellVirtual (SourceGrid 4): the editor and view of a cell.
namespace SourceGrid.Cells
{
	/// <summary>
	/// A cell's editing rules and look.
	/// </summary>
	public interface ICellVirtual
	{
		/// <summary>The editor; null makes the cell read-only.</summary>
		Editors.EditorBase Editor { get; set; }

		/// <summary>The look of the cell.</summary>
		Views.Cell View { get; set; }
	}
}

// Stand-in for SourceGrid.Cells.Views.ColumnHeader (SourceGrid 4): the look of a column header cell.
using System.Drawing;

namespace SourceGrid.Cells.Views
{
	/// <summary>
	/// The visual settings of a column header: a grey, bold cell by default.
	/// </summary>
	public class ColumnHeader : Cell
	{
		public ColumnHeader()
		{
			BackColor = SystemColors.Control;
			TextAlignment = DevAge.Drawing.ContentAlignment.MiddleCenter;
		}
	}
}

// Stand-in for SourceGrid.Cells.Views.Cell (SourceGrid 4): the look of a cell (back colour, text
// alignment); the grid hands it to the DataGridView's cell style when the cell is drawn.
using System.Drawing;

namespace SourceGrid.Cells.Views
{
	/// <summary>
	/// The visual settings of a cell.
	/// </summary>
	public class Cell
	{
		private Color backColor = Color.Empty;
		private Color foreColor = Color.Empty;
		private Font font;
		private DevAge.Drawing.ContentAlignment textAlignment = DevAge.Drawing.ContentAlignment.MiddleLeft;

		public Cell()
		{
		}

		/// <summary>
		/// The back colour; Color.Empty keeps the grid's colour.
		/// </summary>
		public Color BackColor
		{
			get { return backColor; }
			set { backColor = value; }
		}

		/// <summary>
		/// The text colour; Color.Empty keeps the grid's colour.
		/// </summary>
		public Color ForeColor
		{
			get { return foreColor; }
			set { foreColor = value; }
		}

		/// <summary>
		/// The font; null keeps the grid's font.
		/// </summary>
		public Font Font
		{
			get { return font; }
			set { font = value; }
		}

		/// <summary>
		/// The alignment of the text.
		/// </summary>
		public DevAge.Drawing.ContentAlignment TextAlignment
		{
			get { return textAlignment; }
			set { textAlignment = value; }
		}
	}
}

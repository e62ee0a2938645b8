// Stand-in for SourceGrid.Grid (SourceGrid 4): a grid of cells addressed as grid[row, column], row 0
// usually holding the column headers. The cells (value, editor, view) are kept here; drawing and
// editing are handed on to a DataGridView in virtual mode, which asks this grid for each cell's text
// and look and hands edited text back.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using SourceGrid.Cells;

namespace SourceGrid
{
	/// <summary>
	/// A grid of cells shown through a DataGridView.
	/// </summary>
	public class Grid : UserControl
	{
		/// <summary>Rows measured by AutoSizeCells (the first ones), so large grids stay fast.</summary>
		private const int AutoSizeRowLimit = 1000;

		private List<ICell[]> cells = new List<ICell[]>();
		private int columnsCount;
		private RowInfoCollection rows;
		private ColumnInfoCollection columns;
		private DataGridView dataGridView;

		private GridSelectionMode selectionMode = GridSelectionMode.Cell;
		private ClipboardMode clipboardMode = ClipboardMode.Copy;
		private GridSpecialKeys specialKeys = GridSpecialKeys.Default;
		private CellOptimizeMode optimizeMode = CellOptimizeMode.Both;
		private bool autoStretchColumnsToFitWidth;
		private int fixedRows;
		private int fixedColumns;

		public Grid()
		{
			rows = new RowInfoCollection(this);
			columns = new ColumnInfoCollection(this);

			dataGridView = new DataGridView();
			dataGridView.Dock = DockStyle.Fill;
			dataGridView.VirtualMode = true;
			dataGridView.AllowUserToAddRows = false;
			dataGridView.AllowUserToDeleteRows = false;
			dataGridView.AllowUserToOrderColumns = false;
			dataGridView.AllowUserToResizeRows = false;
			dataGridView.AutoGenerateColumns = false;
			dataGridView.RowHeadersVisible = false;
			dataGridView.ColumnHeadersVisible = false;
			dataGridView.EditMode = DataGridViewEditMode.EditOnKeystrokeOrF2;
			dataGridView.ClipboardCopyMode = DataGridViewClipboardCopyMode.EnableWithoutHeaderText;
			dataGridView.BackgroundColor = SystemColors.Window;
			dataGridView.CellValueNeeded += new DataGridViewCellValueEventHandler(OnCellValueNeeded);
			dataGridView.CellValuePushed += new DataGridViewCellValueEventHandler(OnCellValuePushed);
			dataGridView.CellFormatting += new DataGridViewCellFormattingEventHandler(OnCellFormatting);
			dataGridView.CellBeginEdit += new DataGridViewCellCancelEventHandler(OnCellBeginEdit);
			dataGridView.CellClick += new DataGridViewCellEventHandler(OnCellClick);
			dataGridView.CellDoubleClick += new DataGridViewCellEventHandler(OnCellDoubleClick);
			dataGridView.ColumnWidthChanged += new DataGridViewColumnEventHandler(OnViewColumnWidthChanged);
			dataGridView.KeyDown += new KeyEventHandler(OnViewKeyDown);
			Controls.Add(dataGridView);
		}

		#region Properties
		/// <summary>
		/// The DataGridView that draws and edits the cells.
		/// </summary>
		public DataGridView DataGridView
		{
			get { return dataGridView; }
		}

		/// <summary>
		/// The number of rows; a larger value adds empty rows at the end, a smaller one removes the last rows.
		/// </summary>
		public int RowsCount
		{
			get { return cells.Count; }
			set
			{
				if (value < 0)
					throw new ArgumentOutOfRangeException("value");
				if (value > cells.Count)
					InsertRows(cells.Count, value - cells.Count);
				else if (value < cells.Count)
					RemoveRows(value, cells.Count - value);
			}
		}

		/// <summary>
		/// The number of columns; a larger value adds empty columns at the right, a smaller one removes the last columns.
		/// </summary>
		public int ColumnsCount
		{
			get { return columnsCount; }
			set
			{
				if (value < 0)
					throw new ArgumentOutOfRangeException("value");
				if (value == columnsCount)
					return;
				for (int r = 0; r < cells.Count; r++)
				{
					ICell[] old = cells[r];
					ICell[] row = new ICell[value];
					Array.Copy(old, row, Math.Min(old.Length, value));
					for (int c = value; c < old.Length; c++)
						Detach(old[c]);
					cells[r] = row;
				}
				columnsCount = value;
				columns.SetCount(value);
				SyncView();
			}
		}

		/// <summary>
		/// The rows of the grid.
		/// </summary>
		public RowInfoCollection Rows
		{
			get { return rows; }
		}

		/// <summary>
		/// The columns of the grid.
		/// </summary>
		public ColumnInfoCollection Columns
		{
			get { return columns; }
		}

		/// <summary>
		/// The cell at row and column. An empty position gets a new empty cell (no editor), so writers can
		/// set its Value straight away; a position outside the grid throws ArgumentOutOfRangeException.
		/// </summary>
		public ICell this[int row, int column]
		{
			get
			{
				CheckPosition(row, column);
				ICell cell = cells[row][column];
				if (cell == null)
				{
					cell = new Cell();
					Attach(cell);
					cells[row][column] = cell;
				}
				return cell;
			}
			set
			{
				CheckPosition(row, column);
				ICell old = cells[row][column];
				if (old != null && !object.ReferenceEquals(old, value))
					Detach(old);
				cells[row][column] = value;
				Attach(value);
				InvalidateView();
			}
		}

		/// <summary>
		/// What a click selects: a cell, a row or a column.
		/// </summary>
		public GridSelectionMode SelectionMode
		{
			get { return selectionMode; }
			set
			{
				selectionMode = value;
				dataGridView.SelectionMode = value == GridSelectionMode.Row ? DataGridViewSelectionMode.FullRowSelect : DataGridViewSelectionMode.CellSelect;
			}
		}

		/// <summary>
		/// The clipboard actions allowed (Ctrl+C, Ctrl+X, Ctrl+V, Delete).
		/// </summary>
		public ClipboardMode ClipboardMode
		{
			get { return clipboardMode; }
			set
			{
				clipboardMode = value;
				dataGridView.ClipboardCopyMode = (value & ClipboardMode.Copy) != 0 ? DataGridViewClipboardCopyMode.EnableWithoutHeaderText : DataGridViewClipboardCopyMode.Disable;
			}
		}

		/// <summary>
		/// The keys the grid handles; without Tab the Tab key leaves the grid.
		/// </summary>
		public GridSpecialKeys SpecialKeys
		{
			get { return specialKeys; }
			set
			{
				specialKeys = value;
				dataGridView.StandardTab = (value & GridSpecialKeys.Tab) == 0;
			}
		}

		/// <summary>
		/// Storage hint; the stand-in stores all grids alike.
		/// </summary>
		public CellOptimizeMode OptimizeMode
		{
			get { return optimizeMode; }
			set { optimizeMode = value; }
		}

		/// <summary>
		/// True stretches the columns to the grid's width whenever the grid is resized.
		/// </summary>
		public bool AutoStretchColumnsToFitWidth
		{
			get { return autoStretchColumnsToFitWidth; }
			set
			{
				autoStretchColumnsToFitWidth = value;
				if (value)
					columns.StretchToFit();
			}
		}

		/// <summary>
		/// The number of top rows that stay in place when scrolling.
		/// </summary>
		public int FixedRows
		{
			get { return fixedRows; }
			set
			{
				fixedRows = value < 0 ? 0 : value;
				ApplyFixed();
			}
		}

		/// <summary>
		/// The number of left columns that stay in place when scrolling.
		/// </summary>
		public int FixedColumns
		{
			get { return fixedColumns; }
			set
			{
				fixedColumns = value < 0 ? 0 : value;
				ApplyFixed();
			}
		}

		internal int AvailableWidth
		{
			get
			{
				int width = dataGridView.ClientSize.Width > 0 ? dataGridView.ClientSize.Width : Width;
				width -= 2;
				int rowHeight = dataGridView.RowTemplate.Height;
				if (cells.Count * rowHeight > dataGridView.ClientSize.Height)
					width -= SystemInformation.VerticalScrollBarWidth;
				return width;
			}
		}
		#endregion

		#region Size
		/// <summary>
		/// Sets the width of each column whose AutoSizeMode has EnableAutoSize to fit its text (the
		/// first rows are measured).
		/// </summary>
		public void AutoSizeCells()
		{
			Font font = dataGridView.Font ?? Font;
			int rowsToMeasure = Math.Min(cells.Count, AutoSizeRowLimit);
			for (int c = 0; c < columnsCount; c++)
			{
				ColumnInfo column = columns[c];
				if ((column.AutoSizeMode & SourceGrid.AutoSizeMode.EnableAutoSize) == 0)
					continue;
				int width = 20;
				for (int r = 0; r < rowsToMeasure; r++)
				{
					ICell cell = cells[r][c];
					if (cell == null)
						continue;
					string text = DisplayText(cell);
					if (text.Length == 0)
						continue;
					Font cellFont = (cell.View != null && cell.View.Font != null) ? cell.View.Font : font;
					int w = TextRenderer.MeasureText(text, cellFont).Width + 8;
					if (w > width)
						width = w;
				}
				column.Width = width;
			}
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			if (autoStretchColumnsToFitWidth)
				columns.StretchToFit();
		}

		protected override void OnBackColorChanged(EventArgs e)
		{
			base.OnBackColorChanged(e);
			dataGridView.BackgroundColor = BackColor;
		}
		#endregion

		#region Structure
		internal void InsertRows(int index, int count)
		{
			if (index < 0 || index > cells.Count)
				throw new ArgumentOutOfRangeException("index");
			for (int i = 0; i < count; i++)
				cells.Insert(index, new ICell[columnsCount]);
			SyncView();
		}

		internal void RemoveRows(int index, int count)
		{
			if (count <= 0)
				return;
			if (index < 0 || index + count > cells.Count)
				throw new ArgumentOutOfRangeException("index");
			for (int r = index; r < index + count; r++)
				foreach (ICell cell in cells[r])
					Detach(cell);
			cells.RemoveRange(index, count);
			SyncView();
		}

		private void CheckPosition(int row, int column)
		{
			if (row < 0 || row >= cells.Count)
				throw new ArgumentOutOfRangeException("row", row, "Row outside the grid (" + cells.Count + " rows)");
			if (column < 0 || column >= columnsCount)
				throw new ArgumentOutOfRangeException("column", column, "Column outside the grid (" + columnsCount + " columns)");
		}

		private void Attach(ICell cell)
		{
			Cell c = cell as Cell;
			if (c != null)
				c.owner = this;
		}

		private void Detach(ICell cell)
		{
			Cell c = cell as Cell;
			if (c != null && c.owner == this)
				c.owner = null;
		}

		internal void OnCellChanged()
		{
			InvalidateView();
		}

		internal void OnColumnWidthChanged(ColumnInfo column)
		{
			int index = columns.IndexOf(column);
			if (index >= 0 && index < dataGridView.ColumnCount && dataGridView.Columns[index].Width != column.Width)
				dataGridView.Columns[index].Width = column.Width;
		}

		private void OnViewColumnWidthChanged(object sender, DataGridViewColumnEventArgs e)
		{
			int index = e.Column.Index;
			if (index >= 0 && index < columns.Count && columns[index].Width != e.Column.Width)
				columns[index].Width = e.Column.Width;
		}

		/// <summary>
		/// Brings the DataGridView's row and column count up to the cells held here.
		/// </summary>
		private void SyncView()
		{
			if (dataGridView.ColumnCount != columnsCount)
			{
				if (columnsCount == 0)
					dataGridView.RowCount = 0;
				dataGridView.ColumnCount = columnsCount;
				for (int c = 0; c < columnsCount; c++)
				{
					dataGridView.Columns[c].SortMode = DataGridViewColumnSortMode.NotSortable;
					dataGridView.Columns[c].Width = columns[c].Width;
				}
			}
			int rowCount = columnsCount > 0 ? cells.Count : 0;
			if (dataGridView.RowCount != rowCount)
				dataGridView.RowCount = rowCount;
			ApplyFixed();
			InvalidateView();
		}

		private void ApplyFixed()
		{
			for (int r = 0; r < dataGridView.RowCount && r <= fixedRows; r++)
			{
				bool frozen = r < fixedRows;
				if (dataGridView.Rows[r].Frozen != frozen)
					dataGridView.Rows[r].Frozen = frozen;
			}
			for (int c = 0; c < dataGridView.ColumnCount && c <= fixedColumns; c++)
			{
				bool frozen = c < fixedColumns;
				if (dataGridView.Columns[c].Frozen != frozen)
					dataGridView.Columns[c].Frozen = frozen;
			}
		}

		private void InvalidateView()
		{
			if (dataGridView.IsHandleCreated)
				dataGridView.Invalidate();
		}
		#endregion

		#region Drawing and editing through the DataGridView
		private static string DisplayText(ICell cell)
		{
			Cell c = cell as Cell;
			if (c != null)
				return c.DisplayText;
			return cell.Value == null ? string.Empty : cell.Value.ToString();
		}

		private ICell CellAt(int row, int column)
		{
			if (row < 0 || row >= cells.Count || column < 0 || column >= columnsCount)
				return null;
			return cells[row][column];
		}

		private bool IsEditable(ICell cell)
		{
			return cell != null && cell.Editor != null && cell.Editor.EnableEdit;
		}

		private void OnCellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
		{
			ICell cell = CellAt(e.RowIndex, e.ColumnIndex);
			e.Value = cell == null ? string.Empty : DisplayText(cell);
		}

		private void OnCellValuePushed(object sender, DataGridViewCellValueEventArgs e)
		{
			ICell cell = CellAt(e.RowIndex, e.ColumnIndex);
			if (!IsEditable(cell))
				return;
			string text = e.Value == null ? null : e.Value.ToString();
			object val;
			if (cell.Editor.TryStringToValue(text, out val))
				cell.Value = val;
		}

		private void OnCellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
		{
			if (!IsEditable(CellAt(e.RowIndex, e.ColumnIndex)))
				e.Cancel = true;
		}

		private void OnCellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
		{
			ICell cell = CellAt(e.RowIndex, e.ColumnIndex);
			if (cell == null || cell.View == null)
				return;
			Cells.Views.Cell view = cell.View;
			if (view.BackColor != Color.Empty)
				e.CellStyle.BackColor = view.BackColor;
			if (view.ForeColor != Color.Empty)
				e.CellStyle.ForeColor = view.ForeColor;
			if (view.Font != null)
				e.CellStyle.Font = view.Font;
			e.CellStyle.Alignment = ToViewAlignment(view.TextAlignment);
		}

		private static DataGridViewContentAlignment ToViewAlignment(DevAge.Drawing.ContentAlignment alignment)
		{
			switch (alignment)
			{
				case DevAge.Drawing.ContentAlignment.TopLeft: return DataGridViewContentAlignment.TopLeft;
				case DevAge.Drawing.ContentAlignment.TopCenter: return DataGridViewContentAlignment.TopCenter;
				case DevAge.Drawing.ContentAlignment.TopRight: return DataGridViewContentAlignment.TopRight;
				case DevAge.Drawing.ContentAlignment.MiddleCenter: return DataGridViewContentAlignment.MiddleCenter;
				case DevAge.Drawing.ContentAlignment.MiddleRight: return DataGridViewContentAlignment.MiddleRight;
				case DevAge.Drawing.ContentAlignment.BottomLeft: return DataGridViewContentAlignment.BottomLeft;
				case DevAge.Drawing.ContentAlignment.BottomCenter: return DataGridViewContentAlignment.BottomCenter;
				case DevAge.Drawing.ContentAlignment.BottomRight: return DataGridViewContentAlignment.BottomRight;
				default: return DataGridViewContentAlignment.MiddleLeft;
			}
		}

		private void OnCellClick(object sender, DataGridViewCellEventArgs e)
		{
			if (e.RowIndex < 0 || e.ColumnIndex < 0)
				return;
			if (selectionMode == GridSelectionMode.Column)
			{
				dataGridView.ClearSelection();
				for (int r = 0; r < dataGridView.RowCount; r++)
					dataGridView[e.ColumnIndex, r].Selected = true;
			}
			ICell cell = CellAt(e.RowIndex, e.ColumnIndex);
			if (IsEditable(cell) && (cell.Editor.EditableMode & (EditableMode.SingleClick | EditableMode.Focus)) != 0)
				dataGridView.BeginEdit(true);
		}

		private void OnCellDoubleClick(object sender, DataGridViewCellEventArgs e)
		{
			ICell cell = CellAt(e.RowIndex, e.ColumnIndex);
			if (IsEditable(cell) && (cell.Editor.EditableMode & EditableMode.DoubleClick) != 0)
				dataGridView.BeginEdit(true);
		}

		/// <summary>
		/// Cut, paste and delete on the selected cells, as ClipboardMode allows (copy is the DataGridView's own).
		/// </summary>
		private void OnViewKeyDown(object sender, KeyEventArgs e)
		{
			if (dataGridView.IsCurrentCellInEditMode)
				return;
			if (e.KeyCode == Keys.Delete && (clipboardMode & ClipboardMode.Delete) != 0)
			{
				ClearSelectedCells();
				e.Handled = true;
			}
			else if (e.Control && e.KeyCode == Keys.X && (clipboardMode & ClipboardMode.Cut) != 0)
			{
				DataObject data = dataGridView.GetClipboardContent();
				if (data != null)
					Clipboard.SetDataObject(data);
				ClearSelectedCells();
				e.Handled = true;
			}
			else if (e.Control && e.KeyCode == Keys.V && (clipboardMode & ClipboardMode.Paste) != 0)
			{
				if (Clipboard.ContainsText() && dataGridView.CurrentCell != null)
					PasteText(Clipboard.GetText(), dataGridView.CurrentCell.RowIndex, dataGridView.CurrentCell.ColumnIndex);
				e.Handled = true;
			}
		}

		private void ClearSelectedCells()
		{
			foreach (DataGridViewCell viewCell in dataGridView.SelectedCells)
			{
				ICell cell = CellAt(viewCell.RowIndex, viewCell.ColumnIndex);
				if (IsEditable(cell) && cell.Editor.AllowNull)
					cell.Value = null;
			}
		}

		/// <summary>
		/// Writes tab/line separated text into the editable cells from the given position on.
		/// </summary>
		public void PasteText(string text, int startRow, int startColumn)
		{
			string[] lines = text.Replace("\r\n", "\n").Split('\n');
			for (int l = 0; l < lines.Length; l++)
			{
				if (l == lines.Length - 1 && lines[l].Length == 0)
					break;
				string[] parts = lines[l].Split('\t');
				for (int p = 0; p < parts.Length; p++)
				{
					ICell cell = CellAt(startRow + l, startColumn + p);
					object val;
					if (IsEditable(cell) && cell.Editor.TryStringToValue(parts[p], out val))
						cell.Value = val;
				}
			}
		}

		/// <summary>
		/// The text of all cells, tab separated, one line per row.
		/// </summary>
		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();
			for (int r = 0; r < cells.Count; r++)
			{
				for (int c = 0; c < columnsCount; c++)
				{
					if (c > 0)
						sb.Append('\t');
					if (cells[r][c] != null)
						sb.Append(DisplayText(cells[r][c]));
				}
				sb.AppendLine();
			}
			return sb.ToString();
		}
		#endregion
	}
}

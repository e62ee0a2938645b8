// Stand-in for SourceGrid.Cells.Cell (SourceGrid 4): a grid cell with a value, an editor and a view.
// A change redraws the grid the cell stands in.
namespace SourceGrid.Cells
{
	/// <summary>
	/// A cell with its value, editor and view.
	/// </summary>
	public class Cell : ICell
	{
		private object val;
		private Editors.EditorBase editor;
		private Views.Cell view;
		internal Grid owner;

		public Cell()
		{
			view = new Views.Cell();
		}

		public Cell(object value) : this()
		{
			val = value;
		}

		public Cell(object value, Editors.EditorBase editor) : this(value)
		{
			this.editor = editor;
		}

		/// <summary>
		/// The value of the cell.
		/// </summary>
		public object Value
		{
			get { return val; }
			set
			{
				val = value;
				Changed();
			}
		}

		/// <summary>
		/// The editor; null makes the cell read-only.
		/// </summary>
		public Editors.EditorBase Editor
		{
			get { return editor; }
			set
			{
				editor = value;
				Changed();
			}
		}

		/// <summary>
		/// The look of the cell; never null (a null value gives a plain view).
		/// </summary>
		public Views.Cell View
		{
			get { return view; }
			set
			{
				view = value ?? new Views.Cell();
				Changed();
			}
		}

		/// <summary>
		/// The text shown for the value.
		/// </summary>
		public virtual string DisplayText
		{
			get
			{
				if (editor != null)
					return editor.ValueToDisplayString(val);
				return val == null ? string.Empty : val.ToString();
			}
		}

		private void Changed()
		{
			if (owner != null)
				owner.OnCellChanged();
		}

		public override string ToString()
		{
			return DisplayText;
		}
	}
}

// Stand-in for SourceGrid.Cells.Editors.TextBox (SourceGrid 4): a text box editor for values of a type.
using System;

namespace SourceGrid.Cells.Editors
{
	/// <summary>
	/// Edits a value of the given type as text.
	/// </summary>
	public class TextBox : EditorBase
	{
		public TextBox(Type valueType) : base(valueType)
		{
		}
	}
}

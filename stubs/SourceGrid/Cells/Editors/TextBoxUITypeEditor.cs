// Stand-in for SourceGrid.Cells.Editors.TextBoxUITypeEditor (SourceGrid 4): a text editor for types with
// a UI type editor (e.g. DateTime); here edited as text and converted with the TypeConverter.
using System;

namespace SourceGrid.Cells.Editors
{
	/// <summary>
	/// Edits a value of the given type (e.g. DateTime) as text.
	/// </summary>
	public class TextBoxUITypeEditor : EditorBase
	{
		public TextBoxUITypeEditor(Type valueType) : base(valueType)
		{
		}
	}
}

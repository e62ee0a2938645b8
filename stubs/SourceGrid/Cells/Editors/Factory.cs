// Stand-in for SourceGrid.Cells.Editors.Factory (SourceGrid 4): creates the default editor of a type.
using System;

namespace SourceGrid.Cells.Editors
{
	/// <summary>
	/// Creates editors.
	/// </summary>
	public static class Factory
	{
		/// <summary>
		/// The default editor for values of the type: a date editor for DateTime, a text box otherwise.
		/// </summary>
		public static EditorBase Create(Type type)
		{
			if (type == typeof(DateTime))
				return new TextBoxUITypeEditor(type);
			return new TextBox(type);
		}
	}
}

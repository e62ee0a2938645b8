// Stand-in for SourceGrid.Cells.Editors.EditorBase (SourceGrid 4): the editing rules of a cell
// (value type, type converter, when editing starts, whether it is allowed). The editing itself is done
// by the DataGridView's text box; the grid converts the text back with these settings.
using System;
using System.ComponentModel;
using System.Globalization;

namespace SourceGrid.Cells.Editors
{
	/// <summary>
	/// The editing settings shared by the cells that use this editor.
	/// </summary>
	public class EditorBase
	{
		private Type valueType;
		private TypeConverter typeConverter;
		private EditableMode editableMode = EditableMode.Default;
		private bool allowNull = true;
		private bool allowStringConversion = true;
		private bool enableEdit = true;

		public EditorBase(Type valueType)
		{
			this.valueType = valueType;
			if (valueType != null && valueType != typeof(string) && valueType != typeof(object))
				typeConverter = TypeDescriptor.GetConverter(valueType);
		}

		/// <summary>
		/// The type of the values edited.
		/// </summary>
		public Type ValueType
		{
			get { return valueType; }
			set { valueType = value; }
		}

		/// <summary>
		/// Converts the values to and from display text; null converts with ToString.
		/// </summary>
		public TypeConverter TypeConverter
		{
			get { return typeConverter; }
			set { typeConverter = value; }
		}

		/// <summary>
		/// The user actions that start editing.
		/// </summary>
		public EditableMode EditableMode
		{
			get { return editableMode; }
			set { editableMode = value; }
		}

		/// <summary>
		/// True if an empty text gives a null value.
		/// </summary>
		public bool AllowNull
		{
			get { return allowNull; }
			set { allowNull = value; }
		}

		/// <summary>
		/// True if the value may be parsed from text.
		/// </summary>
		public bool AllowStringConversion
		{
			get { return allowStringConversion; }
			set { allowStringConversion = value; }
		}

		/// <summary>
		/// False makes the cells of this editor read-only.
		/// </summary>
		public bool EnableEdit
		{
			get { return enableEdit; }
			set { enableEdit = value; }
		}

		/// <summary>
		/// The display text of a value.
		/// </summary>
		public virtual string ValueToDisplayString(object value)
		{
			if (value == null)
				return string.Empty;
			if (typeConverter != null && !(value is string))
			{
				try
				{
					return typeConverter.ConvertToString(null, CultureInfo.CurrentCulture, value);
				}
				catch (Exception)
				{
				}
			}
			return value.ToString();
		}

		/// <summary>
		/// Converts an edited text to a value of ValueType; returns false if the text is not valid.
		/// </summary>
		public virtual bool TryStringToValue(string text, out object value)
		{
			value = null;
			if (text == null || text.Trim().Length == 0)
				return allowNull;
			if (valueType == null || valueType == typeof(string) || valueType == typeof(object))
			{
				value = text;
				return true;
			}
			if (!allowStringConversion)
				return false;
			try
			{
				if (typeConverter != null && typeConverter.CanConvertFrom(typeof(string)))
					value = typeConverter.ConvertFrom(null, CultureInfo.CurrentCulture, text);
				else
					value = Convert.ChangeType(text, valueType, CultureInfo.CurrentCulture);
				return true;
			}
			catch (Exception)
			{
				value = null;
				return false;
			}
		}
	}
}

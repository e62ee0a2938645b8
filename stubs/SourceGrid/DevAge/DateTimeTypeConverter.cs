// Stand-in for DevAge.ComponentModel.Converter.DateTimeTypeConverter (DevAge library of SourceGrid 4):
// converts DateTime values to and from text, with an optional format.
using System;
using System.ComponentModel;
using System.Globalization;

namespace DevAge.ComponentModel.Converter
{
	/// <summary>
	/// Converts DateTime to string and back; Format (null for the general format) is used for display.
	/// </summary>
	public class DateTimeTypeConverter : DateTimeConverter
	{
		private string format;

		public DateTimeTypeConverter()
		{
		}

		public DateTimeTypeConverter(string format)
		{
			this.format = format;
		}

		/// <summary>
		/// The display format; null for the general format.
		/// </summary>
		public string Format
		{
			get { return format; }
			set { format = value; }
		}

		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			if (destinationType == typeof(string) && value is DateTime)
			{
				DateTime dt = (DateTime)value;
				if (format == null || format.Length == 0)
					return dt.ToString(culture ?? CultureInfo.CurrentCulture);
				return dt.ToString(format, culture ?? CultureInfo.CurrentCulture);
			}
			return base.ConvertTo(context, culture, value, destinationType);
		}

		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			string s = value as string;
			if (s != null && format != null && format.Length > 0)
			{
				DateTime dt;
				if (DateTime.TryParseExact(s.Trim(), format, culture ?? CultureInfo.CurrentCulture, DateTimeStyles.None, out dt))
					return dt;
			}
			return base.ConvertFrom(context, culture, value);
		}
	}
}

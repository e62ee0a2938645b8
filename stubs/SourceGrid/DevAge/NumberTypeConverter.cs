// Stand-in for DevAge.ComponentModel.Converter.NumberTypeConverter (DevAge library of SourceGrid 4):
// converts numbers of a given type to text with a format (e.g. "#.00") and parses text back.
using System;
using System.ComponentModel;
using System.Globalization;

namespace DevAge.ComponentModel.Converter
{
	/// <summary>
	/// Converts a number of the given type to a string with Format and parses strings back.
	/// </summary>
	public class NumberTypeConverter : TypeConverter
	{
		private Type numberType;
		private string format;

		public NumberTypeConverter(Type numberType)
		{
			this.numberType = numberType;
		}

		public NumberTypeConverter(Type numberType, string format) : this(numberType)
		{
			this.format = format;
		}

		/// <summary>
		/// The number type converted.
		/// </summary>
		public Type NumberType
		{
			get { return numberType; }
		}

		/// <summary>
		/// The display format, e.g. "#.00"; null for the general format.
		/// </summary>
		public string Format
		{
			get { return format; }
			set { format = value; }
		}

		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
		{
			return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
		}

		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
		{
			return destinationType == typeof(string) || base.CanConvertTo(context, destinationType);
		}

		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			string s = value as string;
			if (s != null)
			{
				s = s.Trim();
				if (s.Length == 0)
					return null;
				return Convert.ChangeType(double.Parse(s, NumberStyles.Any, culture ?? CultureInfo.CurrentCulture), numberType, culture ?? CultureInfo.CurrentCulture);
			}
			if (value != null && value is IConvertible)
				return Convert.ChangeType(value, numberType, culture ?? CultureInfo.CurrentCulture);
			return base.ConvertFrom(context, culture, value);
		}

		private static bool IsNumber(object value)
		{
			if (value == null)
				return false;
			switch (Type.GetTypeCode(value.GetType()))
			{
				case TypeCode.Byte: case TypeCode.SByte: case TypeCode.Int16: case TypeCode.UInt16:
				case TypeCode.Int32: case TypeCode.UInt32: case TypeCode.Int64: case TypeCode.UInt64:
				case TypeCode.Single: case TypeCode.Double: case TypeCode.Decimal:
					return true;
				default:
					return false;
			}
		}

		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			if (destinationType == typeof(string) && IsNumber(value))
			{
				if (format == null || format.Length == 0)
					return ((IFormattable)value).ToString(null, culture ?? CultureInfo.CurrentCulture);
				return ((IFormattable)value).ToString(format, culture ?? CultureInfo.CurrentCulture);
			}
			return base.ConvertTo(context, culture, value, destinationType);
		}
	}
}

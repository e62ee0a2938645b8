using System;
using System.Xml.Serialization;

namespace CStock
{
	/// <summary>
	/// A single value at a date: the base of all quotes and of the indicator values.
	/// Sorting (IComparable) is by DATE.
	/// </summary>
	public class QuoteBase : IQuoteBase
	{
		/// <summary>date of the quote</summary>
		protected DateTime dATE;
		/// <summary>closing value of the quote</summary>
		protected double cLOSEc;
		/// <summary>time of day, kept apart from DATE</summary>
		protected DateTime tIME_OfDay;

		/// <summary>
		/// Creates an empty quote (needed by the XmlSerializer)
		/// </summary>
		public QuoteBase()
		{
		}

		/// <summary>
		/// Creates a quote with date and (closing) value
		/// </summary>
		public QuoteBase(DateTime myDate, double myValue)
		{
			this.dATE = myDate;
			this.cLOSEc = myValue;
		}

		/// <summary>
		/// Closing value (Kurswert)
		/// </summary>
		public double CLOSEc
		{
			get { return this.cLOSEc; }
			set { this.cLOSEc = value; }
		}

		/// <summary>
		/// Date of the quote
		/// </summary>
		public DateTime DATE
		{
			get { return this.dATE; }
			set { this.dATE = value; }
		}

		/// <summary>
		/// The time of day, kept apart from DATE
		/// </summary>
		public DateTime TIME_OfDay
		{
			get { return this.tIME_OfDay; }
			set { this.tIME_OfDay = value; }
		}

		/// <summary>
		/// Copy of this quote with all values
		/// </summary>
		public virtual object Clone()
		{
			return this.MemberwiseClone();
		}

		/// <summary>
		/// Compares by date; a quote without a date (null or no quote) comes first
		/// </summary>
		public int CompareTo(object obj)
		{
			IQuoteBase q = obj as IQuoteBase;
			if (q == null)
				return 1;
			return this.dATE.CompareTo(q.DATE);
		}

		/// <summary>
		/// Date and value as text
		/// </summary>
		public override string ToString()
		{
			return this.dATE.ToShortDateString() + " " + this.cLOSEc.ToString();
		}
	}
}

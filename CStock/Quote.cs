using System;
using System.Xml.Serialization;

namespace CStock
{
	/// <summary>
	/// Daily quote with open, high, low, close, volume and change;
	/// saved as element of DataProvider.QuoteCollectionArray
	/// </summary>
	public class Quote : QuoteBase, IQuote
	{
		/// <summary>highest price of the day</summary>
		protected double hIGH;
		/// <summary>lowest price of the day</summary>
		protected double lOW;
		/// <summary>opening price</summary>
		protected double oPENc;
		/// <summary>traded volume</summary>
		protected long vOLUME;
		/// <summary>change to the quote before</summary>
		protected double change;

		/// <summary>
		/// Creates an empty quote
		/// </summary>
		public Quote() : base()
		{
		}

		/// <summary>
		/// Creates a quote with date and closing price
		/// </summary>
		public Quote(DateTime myDate, double myClose) : base(myDate, myClose)
		{
		}

		/// <summary>
		/// Highest price
		/// </summary>
		public double HIGH
		{
			get { return this.hIGH; }
			set { this.hIGH = value; }
		}

		/// <summary>
		/// Lowest price
		/// </summary>
		public double LOW
		{
			get { return this.lOW; }
			set { this.lOW = value; }
		}

		/// <summary>
		/// Opening price
		/// </summary>
		public double OPENc
		{
			get { return this.oPENc; }
			set { this.oPENc = value; }
		}

		/// <summary>
		/// Volume
		/// </summary>
		public long VOLUME
		{
			get { return this.vOLUME; }
			set { this.vOLUME = value; }
		}

		/// <summary>
		/// Change to the quote before
		/// </summary>
		public double Change
		{
			get { return this.change; }
			set { this.change = value; }
		}
	}
}

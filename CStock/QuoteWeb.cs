using System;
using System.Diagnostics;
using CUtil;

namespace CStock
{
	/// <summary>
	/// Live web quote built up from individual tick fields (see TickTypeEnum).
	/// CLOSEc and DATE of the base hold the last price and its time.
	/// </summary>
	public class QuoteWeb : QuoteBase, IQuoteWeb
	{
		private double bid;
		private double ask;
		private double lastPrice;
		private int wKN;
		private DateTime timeLastTransaction;
		private string symbol;
		private long volumeTotal;
		private int bidSize;
		private int askSize;
		private double oPEN_PRICE;
		private double cLOSE_PRICE;
		private int tickType;
		private int lAST_SIZE;
		private double high;
		private double low;

		/// <summary>
		/// Creates an empty web quote
		/// </summary>
		public QuoteWeb() : base()
		{
		}

		/// <summary>Bid price</summary>
		public double Bid
		{
			get { return this.bid; }
			set { this.bid = value; }
		}

		/// <summary>Ask price</summary>
		public double Ask
		{
			get { return this.ask; }
			set { this.ask = value; }
		}

		/// <summary>Last traded price</summary>
		public double LastPrice
		{
			get { return this.lastPrice; }
			set { this.lastPrice = value; }
		}

		/// <summary>German security number</summary>
		public System.Int32 WKN
		{
			get { return this.wKN; }
			set { this.wKN = value; }
		}

		/// <summary>Time of the last transaction</summary>
		public DateTime TimeLastTransaction
		{
			get { return this.timeLastTransaction; }
			set { this.timeLastTransaction = value; }
		}

		/// <summary>Symbol of the share</summary>
		public string Symbol
		{
			get { return this.symbol; }
			set { this.symbol = value; }
		}

		/// <summary>Total volume of the day</summary>
		public long VolumeTotal
		{
			get { return this.volumeTotal; }
			set { this.volumeTotal = value; }
		}

		/// <summary>Bid size</summary>
		public System.Int32 BidSize
		{
			get { return this.bidSize; }
			set { this.bidSize = value; }
		}

		/// <summary>Ask size</summary>
		public System.Int32 AskSize
		{
			get { return this.askSize; }
			set { this.askSize = value; }
		}

		/// <summary>Opening price</summary>
		public double OPEN_PRICE
		{
			get { return this.oPEN_PRICE; }
			set { this.oPEN_PRICE = value; }
		}

		/// <summary>Closing price of the day before</summary>
		public double CLOSE_PRICE
		{
			get { return this.cLOSE_PRICE; }
			set { this.cLOSE_PRICE = value; }
		}

		/// <summary>Type of the last tick set (TickTypeEnum)</summary>
		public int TickType
		{
			get { return this.tickType; }
			set { this.tickType = value; }
		}

		/// <summary>Size of the last trade</summary>
		public int LAST_SIZE
		{
			get { return this.lAST_SIZE; }
			set { this.lAST_SIZE = value; }
		}

		/// <summary>
		/// Sets the field chosen by tickType (TickTypeEnum) from an untyped value;
		/// returns false if the type is unknown or the value cannot be converted.
		/// </summary>
		public bool SetTickData(int myTickType, object val)
		{
			try
			{
				switch ((TickTypeEnum)myTickType)
				{
					case TickTypeEnum.BID_SIZE:
						this.bidSize = Convert.ToInt32(val);
						break;
					case TickTypeEnum.BID_PRICE:
						this.bid = Convert.ToDouble(val);
						break;
					case TickTypeEnum.ASK_PRICE:
						this.ask = Convert.ToDouble(val);
						break;
					case TickTypeEnum.ASK_SIZE:
						this.askSize = Convert.ToInt32(val);
						break;
					case TickTypeEnum.LAST_PRICE:
						this.lastPrice = Convert.ToDouble(val);
						this.cLOSEc = this.lastPrice;
						this.timeLastTransaction = DateTime.Now;
						break;
					case TickTypeEnum.LAST_SIZE:
						this.lAST_SIZE = Convert.ToInt32(val);
						break;
					case TickTypeEnum.HIGH:
						this.high = Convert.ToDouble(val);
						break;
					case TickTypeEnum.LOW:
						this.low = Convert.ToDouble(val);
						break;
					case TickTypeEnum.VOLUME:
						this.volumeTotal = Convert.ToInt64(val);
						break;
					case TickTypeEnum.CLOSE_PRICE:
						this.cLOSE_PRICE = Convert.ToDouble(val);
						break;
					case TickTypeEnum.OPEN_PRICE:
						this.oPEN_PRICE = Convert.ToDouble(val);
						break;
					default:
						return false;
				}
				this.tickType = myTickType;
				return true;
			}
			catch (Exception ex)
			{
				Debug.WriteLine("Error setting tick data " + myTickType.ToString() + " : " + ex.Message);
				return false;
			}
		}
	}
}

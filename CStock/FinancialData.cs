using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Xml.Serialization;
using CUtil;

namespace CStock
{
	/// <summary>
	/// Current market data of a share: the last quote from the web with bid, ask, day range,
	/// volume and ratios. UpdateFromWeb gets the last price from the web and raises ObjectChanged
	/// ("Finished download ..." with the data item as old value) when done. Saved as
	/// &lt;DataItemsPath&gt;\FinancialData\&lt;ID of the share&gt;.xml.
	/// </summary>
	[XmlRoot()]
	public class FinancialData : StockObjectBase, IFinancialData
	{
		[XmlIgnore]
		private IDataItem dataItem;
		private IQuote lastQuote;
		private string symbol;
		private double alertUnder;
		private double alertOver;
		private int amount;
		private double bid;
		private double ask;
		private double open;
		private double dayHigh;
		private double dayLow;
		private double prevClose;
		private string changeAndPercent;
		private int volume;
		private int averageDailyVolume;
		private string dayRange;
		private string yearRange;
		private double earningsPerShare;
		private double peRatio;
		private DateTime dividbedPayDate;
		private DateTime exDevidedDate;
		private double dividendPerShare;
		private double dividendYield;
		private double marketCapitalization;
		private string lastTradeDate;
		private string lastTradeTime;
		private double lastTradeRate;
		private double change;
		private double percent;
		private string stockexchange;
		private bool downwards;

		/// <summary>
		/// Creates empty financial data (needed by the XmlSerializer).
		/// </summary>
		public FinancialData() : base()
		{
			this.lastQuote = new Quote();
			this.ResetPathFromConfiguration();
		}

		/// <summary>
		/// Creates the financial data of the share given.
		/// </summary>
		public FinancialData(IDataItem myDataItem) : base(myDataItem)
		{
			this.dataItem = myDataItem;
			this.lastQuote = new Quote();
			if (myDataItem != null)
			{
				this.iD = myDataItem.ID;
				this.symbol = myDataItem.Symbol;
			}
			this.ResetPathFromConfiguration();
		}

		/// <summary>
		/// The path is the folder FinancialData in the data item folder of the configuration.
		/// </summary>
		public override bool ResetPathFromConfiguration()
		{
			ProgramContext pc = ProgramContext.Instance;
			Debug.Assert(pc != null, "Initialize ProgramContext first ...");
			if (pc != null && pc.Configuration != null)
				this.path = pc.Configuration.Directories.DataItemsPath + "\\FinancialData";
			return true;
		}

		/// <summary>
		/// Saves the financial data; the folder is created when missing.
		/// </summary>
		public override bool Serialize()
		{
			if (this.dataItem != null)
				this.iD = this.dataItem.ID;
			if (this.path != null && !Directory.Exists(this.path))
				Directory.CreateDirectory(this.path);
			return base.Serialize();
		}

		#region Web update

		/// <summary>
		/// Gets the last price of the share (by its symbol) from the web, in a thread when
		/// inThread is true. The end is reported by ObjectChanged "Finished download ..." (or
		/// "Error download ...") with the data item as old value.
		/// </summary>
		public bool UpdateFromWeb(bool inThread)
		{
			if (this.dataItem == null)
				return false;
			if (!DataItem.CheckDataItemSymbol(this.dataItem))
				return false;
			this.symbol = this.dataItem.Symbol;
			if (inThread)
			{
				Thread th = new Thread(new ThreadStart(delegate { this.DownloadLastQuote(); }));
				th.IsBackground = true;
				th.Start();
				return true;
			}
			return this.DownloadLastQuote();
		}

		private bool DownloadLastQuote()
		{
			try
			{
				IQuoteWeb qw = YahooFeedSockets.GetLastIntradayQuote(this.dataItem);
				if (qw == null || qw.LastPrice <= 0)
				{
					RaiseObjectChangedEvent(this, "Error download " + this.dataItem.ID, this.dataItem, null);
					return false;
				}
				this.SetFromWebQuote(qw);
				RaiseObjectChangedEvent(this, "Finished download " + this.dataItem.ID, this.dataItem, this.lastQuote);
				return true;
			}
			catch (Exception ex)
			{
				Debug.WriteLine("Error getting financial data of " + this.iD + " : " + ex.Message);
				RaiseObjectChangedEvent(this, "Error download " + this.dataItem.ID, this.dataItem, null);
				return false;
			}
		}

		/// <summary>
		/// Takes the values of the web quote: last price, bid, ask, time; the last quote of the
		/// day gets the last price as close.
		/// </summary>
		private void SetFromWebQuote(IQuoteWeb qw)
		{
			double previous = this.lastTradeRate;
			this.lastTradeRate = qw.LastPrice;
			this.bid = qw.Bid;
			this.ask = qw.Ask;
			if (qw.VolumeTotal > 0)
				this.volume = (int)Math.Min(int.MaxValue, qw.VolumeTotal);
			if (qw.OPEN_PRICE > 0)
				this.open = qw.OPEN_PRICE;
			if (qw.CLOSE_PRICE > 0)
				this.prevClose = qw.CLOSE_PRICE;

			DateTime dt = qw.DATE == DateTime.MinValue ? DateTime.Now : qw.DATE;
			this.lastTradeDate = dt.ToShortDateString();
			this.lastTradeTime = qw.TIME_OfDay == DateTime.MinValue ? dt.ToShortTimeString() : qw.TIME_OfDay.ToShortTimeString();

			if (this.open <= 0)
				this.open = qw.LastPrice;
			if (this.dayHigh < qw.LastPrice || this.dayHigh <= 0)
				this.dayHigh = qw.LastPrice;
			if (this.dayLow > qw.LastPrice || this.dayLow <= 0)
				this.dayLow = qw.LastPrice;

			double reference = this.prevClose > 0 ? this.prevClose : previous;
			if (reference > 0)
			{
				this.change = FormatNumbers.FormatDoubleWithTwoDigits(qw.LastPrice - reference);
				this.percent = FormatNumbers.FormatDoubleWithTwoDigits(this.change * 100.0 / reference);
				this.changeAndPercent = this.change.ToString() + " (" + this.percent.ToString() + "%)";
				this.downwards = this.change < 0;
			}

			Quote q = new Quote(dt.Date, qw.LastPrice);
			q.OPENc = this.open;
			q.HIGH = this.dayHigh;
			q.LOW = this.dayLow;
			q.VOLUME = this.volume;
			q.Change = this.change;
			q.TIME_OfDay = dt;
			this.lastQuote = q;
		}

		#endregion

		#region Properties

		/// <summary>The last quote from the web</summary>
		[XmlIgnore]
		public IQuote LastQuote { get { return this.lastQuote; } set { this.lastQuote = value; } }

		/// <summary>The last quote, for saving</summary>
		[System.ComponentModel.Browsable(false)]
		public Quote LastQuoteSerialized
		{
			get { return this.lastQuote as Quote; }
			set { this.lastQuote = value; }
		}

		/// <summary>Symbol</summary>
		public string Symbol { get { return this.symbol; } set { this.symbol = value; } }

		/// <summary>Alert level below the price</summary>
		public double AlertUnder { get { return this.alertUnder; } set { this.alertUnder = value; } }

		/// <summary>Alert level above the price</summary>
		public double AlertOver { get { return this.alertOver; } set { this.alertOver = value; } }

		/// <summary>Amount</summary>
		public int Amount { get { return this.amount; } set { this.amount = value; } }

		/// <summary>Bid</summary>
		public double Bid { get { return this.bid; } set { this.bid = value; } }

		/// <summary>Ask</summary>
		public double Ask { get { return this.ask; } set { this.ask = value; } }

		/// <summary>Opening price</summary>
		public double Open { get { return this.open; } set { this.open = value; } }

		/// <summary>Highest price of the day</summary>
		public double DayHigh { get { return this.dayHigh; } set { this.dayHigh = value; } }

		/// <summary>Lowest price of the day</summary>
		public double DayLow { get { return this.dayLow; } set { this.dayLow = value; } }

		/// <summary>Close of the day before</summary>
		public double PrevClose { get { return this.prevClose; } set { this.prevClose = value; } }

		/// <summary>Change and percent as text</summary>
		public string ChangeAndPercent { get { return this.changeAndPercent; } set { this.changeAndPercent = value; } }

		/// <summary>Volume</summary>
		public int Volume { get { return this.volume; } set { this.volume = value; } }

		/// <summary>Average daily volume</summary>
		public int AverageDailyVolume { get { return this.averageDailyVolume; } set { this.averageDailyVolume = value; } }

		/// <summary>Day range as text</summary>
		public string DayRange { get { return this.dayRange; } set { this.dayRange = value; } }

		/// <summary>Year range as text</summary>
		public string YearRange { get { return this.yearRange; } set { this.yearRange = value; } }

		/// <summary>Earnings per share</summary>
		public double EarningsPerShare { get { return this.earningsPerShare; } set { this.earningsPerShare = value; } }

		/// <summary>Price earning ratio</summary>
		public double PeRatio { get { return this.peRatio; } set { this.peRatio = value; } }

		/// <summary>Dividend pay date</summary>
		public DateTime DividbedPayDate { get { return this.dividbedPayDate; } set { this.dividbedPayDate = value; } }

		/// <summary>Ex dividend date</summary>
		public DateTime ExDevidedDate { get { return this.exDevidedDate; } set { this.exDevidedDate = value; } }

		/// <summary>Dividend per share</summary>
		public double DividendPerShare { get { return this.dividendPerShare; } set { this.dividendPerShare = value; } }

		/// <summary>Dividend yield</summary>
		public double DividendYield { get { return this.dividendYield; } set { this.dividendYield = value; } }

		/// <summary>Market capitalization</summary>
		public double MarketCapitalization { get { return this.marketCapitalization; } set { this.marketCapitalization = value; } }

		/// <summary>Last trade date as text</summary>
		public string LastTradeDate { get { return this.lastTradeDate; } set { this.lastTradeDate = value; } }

		/// <summary>Last trade time as text</summary>
		public string LastTradeTime { get { return this.lastTradeTime; } set { this.lastTradeTime = value; } }

		/// <summary>Last trade price</summary>
		public double LastTradeRate { get { return this.lastTradeRate; } set { this.lastTradeRate = value; } }

		/// <summary>Change to the close before</summary>
		public double Change { get { return this.change; } set { this.change = value; } }

		/// <summary>Change in percent</summary>
		public double Percent { get { return this.percent; } set { this.percent = value; } }

		/// <summary>Stock exchange</summary>
		public string Stockexchange { get { return this.stockexchange; } set { this.stockexchange = value; } }

		/// <summary>The price went down</summary>
		public bool Downwards { get { return this.downwards; } set { this.downwards = value; } }

		#endregion
	}
}

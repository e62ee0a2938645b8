using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;
using CUtil;
using CIndicators;

namespace CStock
{
	/// <summary>
	/// A share in a portfolio: the number held, the buy quote and date, the chart settings and
	/// the reference to its quotes (DataClass). It is saved inside Portfolio.Shares and in the
	/// data item folder (Directories.DataItemsPath); the quotes are saved by the data class.
	/// </summary>
	[XmlRoot()]
	public class DataItem : StockObjectBase, IDataItem
	{
		#region Members

		private List<IFundamentalData> fundamentalData;
		private List<IFundamentalData> fundamentalData_Quartals;
		private IFinancialData financialData;
		private IDataClass dataClass;
		private IPortfolio parentPortfolio;
		private NameObjectCollection tradeOrders;
		private IOrders orders;
		private IList<string> indicatorsOnChart;
		private Web.WebStockType webStockType = Web.WebStockType.Yahoo;
		private ITradeStep tradeStep;
		private int chartNumberToShow;
		private int chartSizeHeight;
		private int chartSizeWidth;
		private bool chartCandleStick;
		private IQuoteWeb quoteWeb;
		private double buyQuote;
		private double priceFirst;
		private double priceLast;
		private int number;
		private DateTime buyDate;
		private bool showIntradayIndicators;
		private bool show100PercentGraph;
		private bool hideIndicatorsOnChart;
		private string symbol;
		private string exchange;
		private string marketType;
		private string expiry;
		private string externalID;
		private string profileName;
		private IProfile profile;
		private string symbol_Intraday;
		private IList<TradeEvent> tradeEventsList;

		/// <summary>
		/// true while the portfolio handles a change of Number; a Number set back by the
		/// portfolio (refused buy) then raises no second trade
		/// </summary>
		private bool numberChangeRaising = false;

		#endregion

		#region Constructor

		/// <summary>
		/// Creates an empty share item; its path is the data item folder of the configuration.
		/// </summary>
		public DataItem() : base()
		{
			this.ResetPathFromConfiguration();
			this.fundamentalData = new List<IFundamentalData>();
			this.fundamentalData_Quartals = new List<IFundamentalData>();
			this.tradeOrders = new NameObjectCollection();
			this.orders = new Orders();
			this.indicatorsOnChart = new List<string>();
			this.tradeEventsList = new List<TradeEvent>();
			this.buyDate = DateTime.Today;
		}

		/// <summary>
		/// The path is the data item folder of the current configuration.
		/// </summary>
		public override bool ResetPathFromConfiguration()
		{
			ProgramContext pc = ProgramContext.Instance;
			Debug.Assert(pc != null, "Initialize ProgramContext first ...");
			if (pc != null && pc.Configuration != null)
				this.path = pc.Configuration.Directories.DataItemsPath;
			return true;
		}

		#endregion

		#region Serialization

		/// <summary>
		/// Saves the data class (the quotes) and the item itself.
		/// </summary>
		public override bool Serialize()
		{
			if (this.dataClass != null)
			{
				if (!this.dataClass.Serialize())
					return false;
			}
			return this.Serialize_WithoutDataClass();
		}

		/// <summary>
		/// Saves the item without its data class.
		/// </summary>
		public bool Serialize_WithoutDataClass()
		{
			if (this.path != null && !Directory.Exists(this.path))
				Directory.CreateDirectory(this.path);
			return base.Serialize();
		}

		/// <summary>
		/// A share without symbol cannot be fetched from the web: a message asks for it.
		/// </summary>
		public static bool CheckDataItemSymbol(IDataItem dataItem)
		{
			Debug.Assert(dataItem != null);

			if (dataItem == null)
				return false;
			if (dataItem.Symbol == null || dataItem.Symbol == string.Empty)
			{
				MessageBox.Show("For getting data for equity: " + dataItem.ID + " - please set SYMBOL and retry");
				return false;
			}

			return true;
		}

		#endregion

		#region Data

		/// <summary>
		/// Yearly fundamental data
		/// </summary>
		[XmlIgnore]
		[Browsable(false)]
		public List<IFundamentalData> FundamentalData
		{
			get { return this.fundamentalData; }
			set { this.fundamentalData = value; }
		}

		/// <summary>
		/// Quarterly fundamental data
		/// </summary>
		[XmlIgnore]
		[Browsable(false)]
		public List<IFundamentalData> FundamentalData_Quartals
		{
			get { return this.fundamentalData_Quartals; }
			set { this.fundamentalData_Quartals = value; }
		}

		/// <summary>
		/// Yearly fundamental data for saving
		/// </summary>
		[Browsable(false)]
		public FundamentalData[] FundamentalDataArray
		{
			get { return ToFundamentalArray(this.fundamentalData); }
			set { this.fundamentalData = FromFundamentalArray(value); }
		}

		/// <summary>
		/// Quarterly fundamental data for saving
		/// </summary>
		[Browsable(false)]
		public FundamentalData[] FundamentalData_QuartalsArray
		{
			get { return ToFundamentalArray(this.fundamentalData_Quartals); }
			set { this.fundamentalData_Quartals = FromFundamentalArray(value); }
		}

		private static FundamentalData[] ToFundamentalArray(List<IFundamentalData> list)
		{
			if (list == null || list.Count == 0)
				return null;
			List<FundamentalData> result = new List<FundamentalData>();
			for (int i = 0; i < list.Count; i++)
			{
				FundamentalData fd = list[i] as FundamentalData;
				if (fd != null)
					result.Add(fd);
			}
			return result.ToArray();
		}

		private static List<IFundamentalData> FromFundamentalArray(FundamentalData[] arr)
		{
			List<IFundamentalData> result = new List<IFundamentalData>();
			if (arr != null)
			{
				for (int i = 0; i < arr.Length; i++)
					result.Add(arr[i]);
			}
			return result;
		}

		/// <summary>
		/// Current market data of the share (created on first use)
		/// </summary>
		[XmlIgnore]
		[Browsable(false)]
		public IFinancialData FinancialData
		{
			get
			{
				if (this.financialData == null)
					this.financialData = new FinancialData(this);
				return this.financialData;
			}
			set { this.financialData = value; }
		}

		/// <summary>
		/// The data class holding the quotes. A share read from a portfolio file gets its data
		/// class on first use, read from the quote folder when it is saved there.
		/// </summary>
		[XmlIgnore]
		[Browsable(false)]
		public IDataClass DataClass
		{
			get
			{
				if (this.dataClass == null)
				{
					DataClassDaily dc = new DataClassDaily();
					dc.ID = this.iD;
					object obj = dc;
					if (this.iD != null && dc.Exists() && dc.DeSerialize(ref obj) && obj is DataClassDaily)
					{
						dc = obj as DataClassDaily;
					}
					dc.Parent = this;
					this.dataClass = dc;
				}
				return this.dataClass;
			}
			set
			{
				this.dataClass = value;
				if (this.dataClass != null && this.dataClass.Parent == null)
					this.dataClass.Parent = this;
			}
		}

		/// <summary>
		/// The portfolio holding this item
		/// </summary>
		[XmlIgnore]
		[Browsable(false)]
		public new IPortfolio Parent
		{
			get { return this.parentPortfolio; }
			set
			{
				this.parentPortfolio = value;
				this.parent = value;
			}
		}

		/// <summary>
		/// Trade orders stored under a name key
		/// </summary>
		[XmlIgnore]
		[Browsable(false)]
		public NameObjectCollection TradeOrders
		{
			get { return this.tradeOrders; }
			set { this.tradeOrders = value; }
		}

		/// <summary>
		/// Orders of this share
		/// </summary>
		[XmlIgnore]
		[Browsable(false)]
		public IOrders Orders
		{
			get { return this.orders; }
			set { this.orders = value; }
		}

		/// <summary>
		/// Names of the indicators shown on the chart
		/// </summary>
		[XmlIgnore]
		[Browsable(false)]
		public IList<string> IndicatorsOnChart
		{
			get { return this.indicatorsOnChart; }
			set { this.indicatorsOnChart = value; }
		}

		/// <summary>
		/// Names of the indicators shown on the chart, for saving
		/// </summary>
		[Browsable(false)]
		public string[] IndicatorsOnChartSerialized
		{
			get
			{
				if (this.indicatorsOnChart == null)
					return null;
				string[] arr = new string[this.indicatorsOnChart.Count];
				this.indicatorsOnChart.CopyTo(arr, 0);
				return arr;
			}
			set
			{
				this.indicatorsOnChart = new List<string>();
				if (value != null)
				{
					for (int i = 0; i < value.Length; i++)
						this.indicatorsOnChart.Add(value[i]);
				}
			}
		}

		/// <summary>
		/// Source of the web data of this share
		/// </summary>
		[Category("Web Data")]
		public Web.WebStockType WebStockType
		{
			get { return this.webStockType; }
			set { this.webStockType = value; }
		}

		/// <summary>
		/// Trade step of the share in trade simulations (created on first use)
		/// </summary>
		[XmlIgnore]
		[Browsable(false)]
		public ITradeStep TradeStep
		{
			get
			{
				if (this.tradeStep == null)
					this.tradeStep = new TradeStep(this);
				return this.tradeStep;
			}
			set { this.tradeStep = value; }
		}

		/// <summary>
		/// Trade events of this share
		/// </summary>
		[XmlIgnore]
		[Browsable(false)]
		public IList<TradeEvent> TradeEventsList
		{
			get { return this.tradeEventsList; }
			set { this.tradeEventsList = value; }
		}

		/// <summary>
		/// Live web quote of the share (created on first use)
		/// </summary>
		[XmlIgnore]
		[Browsable(false)]
		public IQuoteWeb QuoteWeb
		{
			get
			{
				if (this.quoteWeb == null)
				{
					this.quoteWeb = new QuoteWeb();
					this.quoteWeb.Symbol = this.symbol;
				}
				return this.quoteWeb;
			}
			set { this.quoteWeb = value; }
		}

		#endregion

		#region Chart

		/// <summary>Number of charts shown</summary>
		[Category("Chart")]
		public int ChartNumberToShow
		{
			get { return this.chartNumberToShow; }
			set { this.chartNumberToShow = value; }
		}

		/// <summary>Chart height</summary>
		[Category("Chart")]
		public int ChartSizeHeight
		{
			get { return this.chartSizeHeight; }
			set { this.chartSizeHeight = value; }
		}

		/// <summary>Chart width</summary>
		[Category("Chart")]
		public int ChartSizeWidth
		{
			get { return this.chartSizeWidth; }
			set { this.chartSizeWidth = value; }
		}

		/// <summary>Candle sticks instead of lines</summary>
		[Category("Chart")]
		public bool ChartCandleStick
		{
			get { return this.chartCandleStick; }
			set { this.chartCandleStick = value; }
		}

		/// <summary>Show the intraday indicators</summary>
		[Category("Chart")]
		public bool ShowIntradayIndicators
		{
			get { return this.showIntradayIndicators; }
			set { this.showIntradayIndicators = value; }
		}

		/// <summary>Show the graph in percent of the first value</summary>
		[Category("Chart")]
		public bool Show100PercentGraph
		{
			get { return this.show100PercentGraph; }
			set { this.show100PercentGraph = value; }
		}

		/// <summary>Hide the indicators on the chart</summary>
		[Category("Chart")]
		public bool HideIndicatorsOnChart
		{
			get { return this.hideIndicatorsOnChart; }
			set { this.hideIndicatorsOnChart = value; }
		}

		/// <summary>
		/// Name of the chart profile (file of the profile folder)
		/// </summary>
		[Category("Chart")]
		public string ProfileName
		{
			get { return this.profileName; }
			set
			{
				this.profile = null;
				this.profileName = value;
			}
		}

		/// <summary>
		/// The chart profile named by ProfileName (read once, again after ProfileName is set); the
		/// default profile when the name is not set
		/// </summary>
		[XmlIgnore]
		[Browsable(false)]
		public IProfile Profile
		{
			get
			{
				if (this.profile != null)
					return this.profile;
				if (string.IsNullOrEmpty(this.profileName))
				{
					IProfile pDefault = CStock.Profile.GetProfileDefault();
					if (pDefault != null)
						this.profileName = pDefault.ID;
					return this.profile = pDefault;
				}
				return this.profile = CStock.Profile.GetProfileByName(this.profileName);
			}
		}

		#endregion

		#region Trade values

		/// <summary>
		/// Value of the items at the buy quote
		/// </summary>
		[XmlIgnore]
		[Category("Performance")]
		public double Value_Initial
		{
			get { return this.buyQuote * this.number; }
		}

		/// <summary>
		/// Quote the items were bought at
		/// </summary>
		[Category("Performance")]
		public double BuyQuote
		{
			get { return this.buyQuote; }
			set { this.buyQuote = value; }
		}

		/// <summary>
		/// Sets the buy quote
		/// </summary>
		public void BuyQuote_Set(double val)
		{
			this.buyQuote = val;
		}

		/// <summary>First price of the share</summary>
		[Browsable(false)]
		public double PriceFirst
		{
			get { return this.priceFirst; }
			set { this.priceFirst = value; }
		}

		/// <summary>Last price of the share</summary>
		[Browsable(false)]
		public double PriceLast
		{
			get { return this.priceLast; }
			set { this.priceLast = value; }
		}

		/// <summary>
		/// Number of items held. A change is reported to the portfolio holding the item
		/// (ObjectChanged "Number" with the old and the new number), which trades the difference.
		/// </summary>
		[Category("Performance")]
		public int Number
		{
			get { return this.number; }
			set
			{
				int oldVal = this.number;
				this.number = value;
				if (this.parentPortfolio != null && !this.numberChangeRaising)
				{
					this.numberChangeRaising = true;
					try
					{
						this.parentPortfolio.RaiseObjectChangedEvent(this, "Number", oldVal, value);
					}
					finally
					{
						this.numberChangeRaising = false;
					}
				}
			}
		}

		/// <summary>
		/// Performance in percent since buying: current value to the value at the buy quote
		/// </summary>
		[XmlIgnore]
		[Category("Performance")]
		[DisplayName("Performance %")]
		public double Performance
		{
			get
			{
				double initial = this.Value_Initial;
				if (initial == 0)
					return 0;
				return FormatNumbers.FormatDoubleWithTwoDigits((this.Value_Current - initial) * 100.0 / initial);
			}
		}

		/// <summary>
		/// Performance in percent per year since the buy date
		/// </summary>
		[XmlIgnore]
		[Category("Performance")]
		public double PerformancePerYear
		{
			get
			{
				double days = (DateTime.Today - this.buyDate).TotalDays;
				if (days < 1)
					return this.Performance;
				return FormatNumbers.FormatDoubleWithTwoDigits(this.Performance * 365.0 / days);
			}
		}

		/// <summary>
		/// Current value: number of items times the current quote (the last price if there are no
		/// quotes)
		/// </summary>
		[XmlIgnore]
		[Category("Performance")]
		public double Value_Current
		{
			get
			{
				double quote = this.priceLast;
				IDataClass dc = this.DataClass;
				if (dc != null && dc.QuoteCollection != null && dc.QuoteCollection.Count > 0)
					quote = dc.QuoteCollection[dc.QuoteCollection.Count - 1].CLOSEc;
				return this.number * quote;
			}
		}

		/// <summary>
		/// Date the items were bought
		/// </summary>
		[Category("Performance")]
		public DateTime BuyDate
		{
			get { return this.buyDate; }
			set { this.buyDate = value; }
		}

		/// <summary>
		/// Sets the buy date
		/// </summary>
		public void SetBuyDate(DateTime val)
		{
			this.buyDate = val;
		}

		/// <summary>
		/// A purchase of numberOfItems at price: the buy quote becomes the mean of the items held
		/// and the items bought, the buy date the date given.
		/// </summary>
		public bool AdjustBuyQuote(int numberOfItems, double price, DateTime dateBought)
		{
			int total = this.number + numberOfItems;
			if (total <= 0)
			{
				this.buyQuote = price;
			}
			else
			{
				this.buyQuote = (this.buyQuote * this.number + price * numberOfItems) / total;
			}
			this.buyDate = dateBought;
			return true;
		}

		#endregion

		#region Exchange data

		/// <summary>Symbol of the share at the exchange</summary>
		[Category("ExchangeData")]
		public string Symbol
		{
			get { return this.symbol; }
			set
			{
				object oldVal = this.symbol;
				this.symbol = value;
				if (this.quoteWeb != null)
					this.quoteWeb.Symbol = value;
				RaiseObjectChangedEvent(this, "Symbol", oldVal, value);
			}
		}

		/// <summary>Symbol for the intraday quotes</summary>
		[Category("ExchangeData")]
		public string Symbol_Intraday
		{
			get { return this.symbol_Intraday; }
			set { this.symbol_Intraday = value; }
		}

		/// <summary>Exchange</summary>
		[Category("ExchangeData")]
		public string Exchange
		{
			get { return this.exchange; }
			set { this.exchange = value; }
		}

		/// <summary>Market type</summary>
		[Category("ExchangeData")]
		public string MarketType
		{
			get { return this.marketType; }
			set { this.marketType = value; }
		}

		/// <summary>Expiry (futures, options)</summary>
		[Category("ExchangeData")]
		public string Expiry
		{
			get { return this.expiry; }
			set
			{
				object oldVal = this.expiry;
				this.expiry = value;
				if (this.parentPortfolio != null)
					this.parentPortfolio.RaiseObjectChangedEvent(this, "Expiry", oldVal, value);
			}
		}

		/// <summary>ID of the share in other systems</summary>
		[Category("ExchangeData")]
		public string ExternalID
		{
			get { return this.externalID; }
			set { this.externalID = value; }
		}

		#endregion

		#region Methods

		/// <summary>
		/// Another share (by ID, searched in the portfolios of the trade economy) as indicator,
		/// its values the closing quotes of that share, so it can be drawn beside this one.
		/// </summary>
		public IIndicator GetOtherShareAsIndicator(string shareID)
		{
			try
			{
				ProgramContext pc = ProgramContext.Instance;
				if (pc == null || pc.TradeEconomy == null)
					return null;
				IDataClass dc = pc.TradeEconomy.Portfolios.GetDataClassByID(shareID);
				if (dc == null)
					dc = pc.TradeEconomy.Portfolios.GetShareByID(shareID);
				if (dc == null)
				{
					Debug.WriteLine("Share not found for indicator : " + shareID);
					return null;
				}
				if (dc.QuoteCollection.Count == 0)
				{
					object obj = dc;
					dc.DeSerialize(ref obj);
					IDataClass dcRead = obj as IDataClass;
					if (dcRead != null && dcRead != dc)
					{
						dc.QuoteCollection = dcRead.QuoteCollection;
					}
				}

				Indicator ind = new Indicator();
				ind.NameBase = shareID;
				ind.Parent = dc;
				ListQuotesBase values = new ListQuotesBase();
				IListQuotes quotes = dc.QuoteCollection;
				for (int i = 0; i < quotes.Count; i++)
				{
					values.Add(new QuoteBase(quotes[i].DATE, quotes[i].CLOSEc));
				}
				ind.ValuesUnchecked = values;
				return ind;
			}
			catch (Exception ex)
			{
				Debug.Assert(false, "Error getting share as indicator " + shareID, ex.Message);
				return null;
			}
		}

		/// <summary>
		/// Share name
		/// </summary>
		public override string ToString()
		{
			return this.iD;
		}

		#endregion
	}
}

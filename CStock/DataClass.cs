using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Xml.Serialization;
using CUtil;

namespace CStock
{
	/// <summary>
	/// Quotes of a share or bond with its fundamental collections (equity, earning per share,
	/// cash flow, return of investment), the bond data and the order book of the trade economy.
	/// Saved as &lt;QuotesDataPath&gt;\&lt;ID&gt;.xml; its indicators go to &lt;QuotesDataPath&gt;\&lt;ID&gt;\Indicators.
	/// </summary>
	[XmlRoot()]
	public class DataClass : DataProvider, IDataClass
	{
		#region Members

		private NameObjectCollection equity;
		private NameObjectCollection earningPerShare;
		private NameObjectCollection cashFlow;
		private NameObjectCollection returnOfInvestment;

		private bool bondType;
		private double bondInterestRate;
		private double bondIssuePrice;
		private DateTime bondIssueDate;
		private DateTime bondExpiryDate;

		private IOrders orderStockBuy;
		private IOrders orderStockSell;

		/// <summary>
		/// Nominal value of a bond when no issue price is given
		/// </summary>
		private const double bondNominalDefault = 100.0;

		#endregion

		#region Constructor

		/// <summary>
		/// Creates an empty data class in the quote folder of the configuration.
		/// </summary>
		public DataClass() : base()
		{
			this.ResetPathFromConfiguration();
			this.equity = new NameObjectCollection();
			this.earningPerShare = new NameObjectCollection();
			this.cashFlow = new NameObjectCollection();
			this.returnOfInvestment = new NameObjectCollection();
			this.orderStockBuy = new Orders();
			this.orderStockSell = new Orders();
		}

		/// <summary>
		/// The path is the quote folder of the current configuration.
		/// </summary>
		public override bool ResetPathFromConfiguration()
		{
			ProgramContext pc = ProgramContext.Instance;
			Debug.Assert(pc != null, "Initialize ProgramContext first ...");
			if (pc != null && pc.Configuration != null)
				this.path = pc.Configuration.Directories.QuotesDataPath;
			return true;
		}

		/// <summary>
		/// Saves the data class; the folder is created when missing.
		/// </summary>
		public override bool Serialize()
		{
			if (this.path != null && !Directory.Exists(this.path))
				Directory.CreateDirectory(this.path);
			return base.Serialize();
		}

		#endregion

		#region Fundamental collections

		/// <summary>
		/// Equity per date (key: date, value: double)
		/// </summary>
		[XmlIgnore]
		[Browsable(false)]
		public NameObjectCollection Equity
		{
			get { return this.equity; }
			set { this.equity = value; }
		}

		/// <summary>
		/// Earning per share per date
		/// </summary>
		[XmlIgnore]
		[Browsable(false)]
		public NameObjectCollection EarningPerShare
		{
			get { return this.earningPerShare; }
			set { this.earningPerShare = value; }
		}

		/// <summary>
		/// Cash flow per date
		/// </summary>
		[XmlIgnore]
		[Browsable(false)]
		public NameObjectCollection CashFlow
		{
			get { return this.cashFlow; }
			set { this.cashFlow = value; }
		}

		/// <summary>
		/// Return of investment per date
		/// </summary>
		[XmlIgnore]
		[Browsable(false)]
		public NameObjectCollection ReturnOfInvestment
		{
			get { return this.returnOfInvestment; }
			set { this.returnOfInvestment = value; }
		}

		/// <summary>Growth rates of the equity</summary>
		[XmlIgnore]
		[Browsable(false)]
		public NameObjectCollection EquityGrowthCollection
		{
			get { return CalculateGrowthRateCollection(this.equity); }
		}

		/// <summary>Growth rates of the earning per share</summary>
		[XmlIgnore]
		[Browsable(false)]
		public NameObjectCollection EarningPerShareGrowthCollection
		{
			get { return CalculateGrowthRateCollection(this.earningPerShare); }
		}

		/// <summary>Growth rates of the cash flow</summary>
		[XmlIgnore]
		[Browsable(false)]
		public NameObjectCollection CashFlowGrowthCollection
		{
			get { return CalculateGrowthRateCollection(this.cashFlow); }
		}

		/// <summary>Growth rates of the return of investment</summary>
		[XmlIgnore]
		[Browsable(false)]
		public NameObjectCollection ReturnOfInvestmentGrowthCollection
		{
			get { return CalculateGrowthRateCollection(this.returnOfInvestment); }
		}

		/// <summary>Last equity growth rate</summary>
		[XmlIgnore]
		public double EquityGrowthLast
		{
			get { return LastValue(this.EquityGrowthCollection); }
		}

		/// <summary>Last earning per share growth rate</summary>
		[XmlIgnore]
		public double EarningPerShareGrowthLast
		{
			get { return LastValue(this.EarningPerShareGrowthCollection); }
		}

		/// <summary>Last cash flow growth rate</summary>
		[XmlIgnore]
		public double CashFlowGrowthLast
		{
			get { return LastValue(this.CashFlowGrowthCollection); }
		}

		/// <summary>Last return of investment growth rate</summary>
		[XmlIgnore]
		public double ReturnOfInvestmentGrowthLast
		{
			get { return LastValue(this.ReturnOfInvestmentGrowthCollection); }
		}

		/// <summary>
		/// Last price per last earning per share; 0 without earnings
		/// </summary>
		[XmlIgnore]
		public double PriceEarningPerShare
		{
			get
			{
				double eps = LastValue(SortedByDate(this.earningPerShare));
				if (eps == 0 || this.QuoteCurrent == -10000)
					return 0;
				return this.QuoteCurrent / eps;
			}
		}

		private static double LastValue(NameObjectCollection coll)
		{
			if (coll == null || coll.Count == 0)
				return 0;
			return Convert.ToDouble(coll[coll.Count - 1]);
		}

		/// <summary>
		/// The entries of a collection keyed by date, in ascending date order; keys that are no
		/// date are left out.
		/// </summary>
		private static NameObjectCollection SortedByDate(NameObjectCollection coll)
		{
			NameObjectCollection result = new NameObjectCollection();
			if (coll == null)
				return result;
			SortedList<DateTime, double> sorted = new SortedList<DateTime, double>();
			for (int i = 0; i < coll.Count; i++)
			{
				DateTime dt;
				if (DateTime.TryParse(coll.Keys[i], out dt))
					sorted[dt] = Convert.ToDouble(coll[i]);
			}
			foreach (KeyValuePair<DateTime, double> kv in sorted)
				result.Add(kv.Key.ToShortDateString(), kv.Value);
			return result;
		}

		/// <summary>
		/// Growth rates of a collection keyed by date: for every entry after the first (in date
		/// order) the yearly growth in percent from the first entry, the n-th root of the ratio
		/// for n years: ((value / first) ^ (1 / years) - 1) * 100. Entries with a first value not
		/// above zero or no time passed are left out. Key: the date of the entry.
		/// </summary>
		public NameObjectCollection CalculateGrowthRateCollection(NameObjectCollection myNameObjectCollection)
		{
			NameObjectCollection result = new NameObjectCollection();
			NameObjectCollection sorted = SortedByDate(myNameObjectCollection);
			if (sorted.Count < 2)
				return result;
			DateTime dateFirst = Convert.ToDateTime(sorted.Keys[0]);
			double valueFirst = Convert.ToDouble(sorted[0]);
			if (valueFirst <= 0)
				return result;
			for (int i = 1; i < sorted.Count; i++)
			{
				DateTime dt = Convert.ToDateTime(sorted.Keys[i]);
				double val = Convert.ToDouble(sorted[i]);
				double years = (dt - dateFirst).TotalDays / 365.25;
				if (years <= 0 || val < 0)
					continue;
				double growth = (Math.Pow(val / valueFirst, 1.0 / years) - 1.0) * 100.0;
				result.Add(sorted.Keys[i], growth);
			}
			return result;
		}

		#endregion

		#region Bond

		/// <summary>
		/// true: bond with recurring (yearly) interest payment
		/// </summary>
		[Category("Bond")]
		public bool BondType
		{
			get { return this.bondType; }
			set { this.bondType = value; }
		}

		/// <summary>Interest rate of the bond in percent of the issue price</summary>
		[Category("Bond")]
		public double BondInterestRate
		{
			get { return this.bondInterestRate; }
			set { this.bondInterestRate = value; }
		}

		/// <summary>Issue price (nominal value) of the bond</summary>
		[Category("Bond")]
		public double BondIssuePrice
		{
			get { return this.bondIssuePrice; }
			set { this.bondIssuePrice = value; }
		}

		/// <summary>Issue date of the bond</summary>
		[Category("Bond")]
		public DateTime BondIssueDate
		{
			get { return this.bondIssueDate; }
			set { this.bondIssueDate = value; }
		}

		/// <summary>Expiry date of the bond</summary>
		[Category("Bond")]
		public DateTime BondExpiryDate
		{
			get { return this.bondExpiryDate; }
			set { this.bondExpiryDate = value; }
		}

		/// <summary>
		/// Bond yield at the date of the last quote
		/// </summary>
		[XmlIgnore]
		[Category("Bond")]
		public double BondYield
		{
			get
			{
				IListQuotes qc = this.QuoteCollection;
				if (qc == null || qc.Count == 0)
					return 0;
				return CalculateBondYield(qc[qc.Count - 1].DATE);
			}
		}

		private double BondNominal
		{
			get { return this.bondIssuePrice > 0 ? this.bondIssuePrice : bondNominalDefault; }
		}

		private double YearsToExpiry(DateTime dt)
		{
			return (this.bondExpiryDate - dt).TotalDays / 365.25;
		}

		/// <summary>
		/// Yield in percent of the bond bought at the quote of the given date and held to its
		/// expiry: with yearly interest (BondType true) the interest plus the gain to the
		/// nominal value spread over the years left, per price; without yearly interest the
		/// yearly rate of the gain to the nominal value. Without expiry date the current yield
		/// (interest per price). 0 without quote.
		/// </summary>
		public double CalculateBondYield(DateTime forDate)
		{
			IListQuotes qc = this.QuoteCollection;
			if (qc == null || qc.Count == 0)
				return 0;
			IQuoteBase q = qc[forDate];
			if (q == null || q.CLOSEc <= 0)
				return 0;
			double price = q.CLOSEc;
			double nominal = this.BondNominal;
			double coupon = this.bondInterestRate * nominal / 100.0;
			double years = YearsToExpiry(forDate);

			if (this.bondType)
			{
				if (years <= 0)
					return coupon * 100.0 / price;
				return (coupon + (nominal - price) / years) * 100.0 / price;
			}
			if (years <= 0)
				return (nominal - price) * 100.0 / price;
			return (Math.Pow(nominal / price, 1.0 / years) - 1.0) * 100.0;
		}

		/// <summary>
		/// Adds an artificial quote at dt: the price of the bond when the market rate is the
		/// interest rate given (percent): the present value of the interest payments left and the
		/// nominal value. Without expiry date the price is interest per rate.
		/// </summary>
		public bool CreateNewQuote_Bond_FromInterestRate(DateTime dt, double myPercentage_InterestCB)
		{
			double nominal = this.BondNominal;
			double coupon = this.bondType ? this.bondInterestRate * nominal / 100.0 : 0;
			double r = myPercentage_InterestCB / 100.0;
			double years = YearsToExpiry(dt);
			double price;

			if (years <= 0)
			{
				if (r <= 0 || coupon == 0)
					price = nominal;
				else
					price = coupon / r;
			}
			else
			{
				double discount = Math.Pow(1.0 + r, years);
				price = nominal / discount;
				int payments = (int)Math.Ceiling(years);
				for (int k = 0; k < payments; k++)
				{
					double t = years - k;
					price += coupon / Math.Pow(1.0 + r, t);
				}
			}
			price = FormatNumbers.FormatDoubleWithTwoDigits(price);

			IQuote q = new Quote(dt, price);
			q.OPENc = price;
			q.HIGH = price;
			q.LOW = price;
			return AddOrReplaceQuote(q);
		}

		/// <summary>
		/// Adds a quote at dt from the last traded price (the last quote when nothing was traded).
		/// </summary>
		public bool CreateNewQuoteFromLastTradedPrice(DateTime dt)
		{
			double price = 0;
			IListQuotes qc = this.QuoteCollection;
			if (this.lastTradedQuote != null && this.lastTradedQuote.CLOSEc > 0)
				price = this.lastTradedQuote.CLOSEc;
			else if (qc != null && qc.Count > 0)
				price = qc[qc.Count - 1].CLOSEc;
			else
				return false;

			IQuote q = new Quote(dt, price);
			q.OPENc = price;
			q.HIGH = price;
			q.LOW = price;
			if (this.lastTradedQuote != null)
				q.VOLUME = this.lastTradedQuote.VOLUME;
			this.lastTradedQuote = new Quote();
			return AddOrReplaceQuote(q);
		}

		/// <summary>
		/// Adds the quote to the quote collection and the series; a quote of the same date as the
		/// last one replaces it.
		/// </summary>
		internal bool AddOrReplaceQuote(IQuote q)
		{
			// the series and the quote collection are brought to the same state first
			IList<DateTime> st = this.SeriesTime;
			IListQuotes qc = this.QuoteCollection;
			if (qc.Count > 0 && qc[qc.Count - 1].DATE == q.DATE)
			{
				return UpdateLastQuote(q);
			}
			qc.Add(q);
			if (st.Count == qc.Count - 1)
				AddSingleQuoteToSeries(q);
			return true;
		}

		/// <summary>
		/// Replaces the last quote (and its series values) with the given one; adds it when there
		/// are no quotes.
		/// </summary>
		public bool UpdateLastQuote(IQuote myNewQuote)
		{
			if (myNewQuote == null)
				return false;
			IList<DateTime> st = this.SeriesTime;
			IListQuotes qc = this.QuoteCollection;
			if (qc.Count == 0)
			{
				qc.Add(myNewQuote);
				AddSingleQuoteToSeries(myNewQuote);
				return true;
			}
			int last = qc.Count - 1;
			qc[last] = myNewQuote as Quote;
			if (this.seriesTime.Count == qc.Count)
			{
				this.seriesTime[last] = myNewQuote.DATE;
				this.seriesOpen[last] = myNewQuote.OPENc;
				this.seriesClose[last] = myNewQuote.CLOSEc;
				this.seriesHigh[last] = myNewQuote.HIGH;
				this.seriesLow[last] = myNewQuote.LOW;
				this.seriesChange[last] = myNewQuote.Change;
				this.seriesVolume[last] = myNewQuote.VOLUME;
			}
			return true;
		}

		#endregion

		#region Order book

		/// <summary>The buy orders for this share</summary>
		[XmlIgnore]
		[Browsable(false)]
		public IOrders OrderStockBuy
		{
			get { return this.orderStockBuy; }
			set { this.orderStockBuy = value; }
		}

		/// <summary>The sell orders for this share</summary>
		[XmlIgnore]
		[Browsable(false)]
		public IOrders OrderStockSell
		{
			get { return this.orderStockSell; }
			set { this.orderStockSell = value; }
		}

		/// <summary>
		/// Matches the order book: the highest buy bid against the lowest sell bid while the buy
		/// bid reaches the sell bid. They trade the smaller number at the mean of the two bids
		/// (buyer and seller found by the TraderID of the orders); the buyer gets the share, the
		/// seller the money. The last trade becomes the last traded quote.
		/// </summary>
		public bool TradeStockOrders()
		{
			try
			{
				DateTime dateCurrent = DateTime.Today;
				ProgramContext pc = ProgramContext.Instance;
				if (pc != null && pc.TradeEconomy != null)
					dateCurrent = pc.TradeEconomy.Date_Current;

				bool traded = true;
				while (traded)
				{
					traded = false;
					IOrder orderBuy = BestOrder(this.orderStockBuy, true);
					IOrder orderSell = BestOrder(this.orderStockSell, false);
					if (orderBuy == null || orderSell == null)
						break;
					if (orderBuy.Bid < orderSell.Bid)
						break;

					ITrader traderBuy = CStock.TradeEconomy.GetTraderByID(orderBuy.TraderID);
					ITrader traderSell = CStock.TradeEconomy.GetTraderByID(orderSell.TraderID);
					if (traderBuy == null || traderSell == null)
						return false;

					int number = Math.Min(orderBuy.NumberOfItems, orderSell.NumberOfItems);
					double price = (orderBuy.Bid + orderSell.Bid) / 2.0;

					if (number > 0)
					{
						traderSell.TradeDataItem_Sell(this.ID, number, price);
						traderBuy.TradeDataItem_Buy(this.Parent, number, price);

						IQuote q = new Quote(dateCurrent, price);
						q.VOLUME = number;
						this.lastTradedQuote = q;
					}

					orderBuy.NumberOfItems -= number;
					orderSell.NumberOfItems -= number;
					// removed by reference: orders of one share share the ID, which Equals compares
					if (orderBuy.NumberOfItems <= 0)
						RemoveOrder(this.orderStockBuy, orderBuy);
					if (orderSell.NumberOfItems <= 0)
						RemoveOrder(this.orderStockSell, orderSell);
					traded = true;
				}
				return true;
			}
			catch (Exception ex)
			{
				Debug.Assert(false, "Error trading stock orders of " + this.ID, ex.Message);
				return false;
			}
		}

		private static void RemoveOrder(IOrders orders, IOrder order)
		{
			for (int i = 0; i < orders.Count; i++)
			{
				if (object.ReferenceEquals(orders[i], order))
				{
					orders.RemoveAt(i);
					return;
				}
			}
		}

		private static IOrder BestOrder(IOrders orders, bool highest)
		{
			if (orders == null)
				return null;
			IOrder best = null;
			for (int i = 0; i < orders.Count; i++)
			{
				IOrder o = orders[i] as IOrder;
				if (o == null)
					continue;
				if (best == null || (highest ? o.Bid > best.Bid : o.Bid < best.Bid))
					best = o;
			}
			return best;
		}

		/// <summary>
		/// Removes the orders due before the given date from the order book.
		/// </summary>
		public bool UpdateOrderBook(DateTime myDateTime)
		{
			RemoveDueOrders(this.orderStockBuy, myDateTime);
			RemoveDueOrders(this.orderStockSell, myDateTime);
			return true;
		}

		private static void RemoveDueOrders(IOrders orders, DateTime dt)
		{
			if (orders == null)
				return;
			for (int i = orders.Count - 1; i >= 0; i--)
			{
				IOrder o = orders[i] as IOrder;
				if (o != null && o.DateDue < dt)
					orders.RemoveAt(i);
			}
		}

		#endregion

		#region Clone

		/// <summary>
		/// Copy of this data class (sharing the quote list and series with it)
		/// </summary>
		public new IDataClass Clone()
		{
			return base.Clone() as IDataClass;
		}

		#endregion
	}
}

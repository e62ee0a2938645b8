using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;
using CUtil;

namespace CStock
{
	/// <summary>
	/// A trader: money, portfolios of shares, assets, deposits, orders and up to four trade
	/// systems that decide the daily orders. Stored as &lt;TradersPath&gt;\&lt;ID&gt;.xml with its
	/// simple properties; the trade systems are saved by their template names, the portfolios by
	/// their IDs (the portfolios themselves are stored in the portfolio folder).
	/// </summary>
	public class Trader : StockObjectBase, ITrader
	{
		protected IPortfolios portfolios;
		protected IAssets assets;
		protected IDeposits deposits;
		protected double money_Current;
		protected double money_Initial;
		protected IOrders orders;

		private double shareBuyOrderValue;
		private string tradeEnd;
		private DateTime tradeStart;
		private int tradeBreaks;
		private string tradeSystemName;
		private ITradeSystem tradeSystem1;
		private ITradeSystem tradeSystem2;
		private ITradeSystem tradeSystem3;
		private ITradeSystem tradeSystem4;
		private NameObjectCollection moneyTransfers;
		private ITradeSimulation tradeSimulation;
		private IPortfolio portfolio_Simulation;
		private IPortfolio portfolio_Selected;
		private string portfolio_SelectedID;
		private string[] portfolioIDs;

		#region constructor

		/// <summary>
		/// Empty trader with its own trade simulation, empty portfolios, assets, deposits and
		/// orders.
		/// </summary>
		public Trader() : base()
		{
			this.ResetPathFromConfiguration();
			this.portfolios = new Portfolios();
			this.assets = new Assets();
			this.deposits = new Deposits();
			this.orders = new Orders();
			this.moneyTransfers = new NameObjectCollection();
			this.tradeSimulation = new TradeSimulation(this);
			this.tradeStart = DateTime.MinValue;
			this.tradeEnd = String.Empty;
		}

		#endregion

		#region serialization

		/// <summary>
		/// Traders are stored in TradersPath.
		/// </summary>
		public override bool ResetPathFromConfiguration()
		{
			ProgramContext pc = ProgramContext.Instance;
			Debug.Assert(pc != null, "Initialize ProgramContext first ...");
			if (pc != null)
				this.path = pc.Configuration.Directories.TradersPath;
			return true;
		}

		/// <summary>
		/// Saves the simple properties of the trader to path\ID.xml.
		/// </summary>
		public override bool Serialize()
		{
			return base.Serialize();
		}

		/// <summary>
		/// Reads the trader from path\ID.xml into o, then its portfolios (those of the portfolio
		/// folder owned by it).
		/// </summary>
		public override bool DeSerialize(ref object o)
		{
			if (!base.DeSerialize(ref o))
				return false;
			Trader tr = o as Trader;
			if (tr != null)
			{
				tr.portfolios = DeserializePortfolios(tr);
				tr.SelectPortfolios();
			}
			return true;
		}

		/// <summary>
		/// Reads the portfolios of the portfolio folder that belong to the trader: those named in
		/// its PortfolioIDs; for the trade economy all that none of its traders holds.
		/// </summary>
		public static IPortfolios DeserializePortfolios(ITrader trader)
		{
			Portfolios all = new Portfolios();
			all.DeSerialize();
			Portfolios result = new Portfolios();
			ITradeEconomy te = trader as ITradeEconomy;
			List<string> idsOwn = new List<string>();
			List<string> idsOfTraders = new List<string>();
			Trader tr = trader as Trader;
			if (te == null && tr != null && tr.portfolioIDs != null)
				idsOwn.AddRange(tr.portfolioIDs);
			if (te != null && te.Traders != null)
			{
				for (int i = 0; i < te.Traders.Items.Count; i++)
				{
					ITrader trOther = te.Traders[i];
					if (trOther == null || trOther.Portfolios == null) continue;
					for (int j = 0; j < trOther.Portfolios.Items.Count; j++)
					{
						IPortfolio pOther = trOther.Portfolios[j];
						if (pOther != null) idsOfTraders.Add(pOther.ID);
					}
				}
			}
			for (int i = 0; i < all.Items.Count; i++)
			{
				IPortfolio p = all[i];
				if (p == null) continue;
				if (te != null ? !idsOfTraders.Contains(p.ID) : idsOwn.Contains(p.ID))
				{
					if (te == null) p.OwnerID = trader.ID;
					result.Items.Add(p);
				}
			}
			return result;
		}

		#endregion

		#region properties

		/// <summary>
		/// Name of the trade system template chosen for simulation
		/// </summary>
		[Category("Trade\\Current")]
		public string TradeSystemName
		{
			get { return this.tradeSystemName; }
			set { this.tradeSystemName = value; }
		}

		[Category("Trade\\Money")]
		public double Money_Initial
		{
			get { return this.money_Initial; }
			set { this.money_Initial = value; }
		}

		[Category("Trade\\Money")]
		public double Money_Current
		{
			get { return this.money_Current; }
			set { this.money_Current = value; }
		}

		/// <summary>
		/// Sum of the buy orders of the current day (bid times number), checked against the money
		/// </summary>
		[XmlIgnore()]
		public double ShareBuyOrderValue
		{
			get { return this.shareBuyOrderValue; }
			set { this.shareBuyOrderValue = value; }
		}

		/// <summary>
		/// Last trade date as text; empty for no end
		/// </summary>
		[Category("Trade\\Dates")]
		public string TradeEnd
		{
			get { return this.tradeEnd; }
			set { this.tradeEnd = value; }
		}

		/// <summary>
		/// First trade date
		/// </summary>
		[Category("Trade\\Dates")]
		public DateTime TradeStart
		{
			get { return this.tradeStart; }
			set { this.tradeStart = value; }
		}

		/// <summary>
		/// Number of trade breaks of the trader
		/// </summary>
		[Category("Trade\\Dates")]
		public int TradeBreaks
		{
			get { return this.tradeBreaks; }
			set { this.tradeBreaks = value; }
		}

		/// <summary>
		/// Value of the assets (current value of each)
		/// </summary>
		[XmlIgnore()]
		public double Value_Assets
		{
			get
			{
				double val = 0;
				if (this.assets == null) return val;
				for (int i = 0; i < this.assets.Items.Count; i++)
				{
					IAsset ass = this.assets.Items[i] as IAsset;
					if (ass != null) val += ass.Value_Current;
				}
				return val;
			}
		}

		/// <summary>
		/// Value of the deposits (current value of each)
		/// </summary>
		[XmlIgnore()]
		public double Value_Deposits
		{
			get
			{
				double val = 0;
				if (this.deposits == null) return val;
				for (int i = 0; i < this.deposits.Items.Count; i++)
				{
					IDeposit dep = this.deposits.Items[i] as IDeposit;
					if (dep != null) val += dep.Value_Current;
				}
				return val;
			}
		}

		/// <summary>
		/// Value of the shares of all portfolios (current value of each data item)
		/// </summary>
		[XmlIgnore()]
		public double Value_Shares
		{
			get
			{
				double val = 0;
				if (this.portfolios == null) return val;
				for (int i = 0; i < this.portfolios.Items.Count; i++)
				{
					IPortfolio p = this.portfolios[i];
					if (p == null || p.DataItems == null) continue;
					for (int j = 0; j < p.DataItems.Count; j++)
					{
						IDataItem di = p.DataItems[j];
						if (di != null && di.Number != 0)
							val += di.Value_Current;
					}
				}
				return val;
			}
		}

		/// <summary>
		/// Money plus shares, assets and deposits
		/// </summary>
		[XmlIgnore()]
		public double Value_Total
		{
			get { return this.money_Current + this.Value_Shares + this.Value_Assets + this.Value_Deposits; }
		}

		[XmlIgnore()]
		public ITradeSystem TradeSystem1
		{
			get { return this.tradeSystem1; }
			set { this.tradeSystem1 = value; }
		}

		[XmlIgnore()]
		public ITradeSystem TradeSystem2
		{
			get { return this.tradeSystem2; }
			set { this.tradeSystem2 = value; }
		}

		[XmlIgnore()]
		public ITradeSystem TradeSystem3
		{
			get { return this.tradeSystem3; }
			set { this.tradeSystem3 = value; }
		}

		[XmlIgnore()]
		public ITradeSystem TradeSystem4
		{
			get { return this.tradeSystem4; }
			set { this.tradeSystem4 = value; }
		}

		/// <summary>
		/// Template names of TradeSystem1..4, only for saving; empty names stand for no system.
		/// </summary>
		[Browsable(false)]
		public string[] TradeSystemNames
		{
			get
			{
				return new string[] { TradeSystemID(this.tradeSystem1), TradeSystemID(this.tradeSystem2),
					TradeSystemID(this.tradeSystem3), TradeSystemID(this.tradeSystem4) };
			}
			set
			{
				if (value == null) return;
				if (value.Length > 0) this.tradeSystem1 = LoadTradeSystem(value[0]);
				if (value.Length > 1) this.tradeSystem2 = LoadTradeSystem(value[1]);
				if (value.Length > 2) this.tradeSystem3 = LoadTradeSystem(value[2]);
				if (value.Length > 3) this.tradeSystem4 = LoadTradeSystem(value[3]);
			}
		}

		private static string TradeSystemID(ITradeSystem ts)
		{
			if (ts == null) return String.Empty;
			return ts.ID;
		}

		private static ITradeSystem LoadTradeSystem(string name)
		{
			if (String.IsNullOrEmpty(name)) return null;
			ProgramContext pc = ProgramContext.Instance;
			string file = pc.Configuration.Directories.TradeSystemsTemplatesPath + "\\" + name + ".xml";
			ITradeSystem ts = TradeSystem.GetTradeSystemTemplate(file);
			Debug.Assert(ts != null, "Trade system template not found: " + file);
			return ts;
		}

		[XmlIgnore()]
		public IPortfolios Portfolios
		{
			get { return this.portfolios; }
			set { this.portfolios = value; }
		}

		[XmlIgnore()]
		public IAssets Assets
		{
			get { return this.assets; }
			set { this.assets = value; }
		}

		[XmlIgnore()]
		public IDeposits Deposits
		{
			get { return this.deposits; }
			set { this.deposits = value; }
		}

		[XmlIgnore()]
		public NameObjectCollection MoneyTransfers
		{
			get { return this.moneyTransfers; }
			set { this.moneyTransfers = value; }
		}

		/// <summary>
		/// The simulation of this trader (created with the trader)
		/// </summary>
		[XmlIgnore()]
		public ITradeSimulation TradeSimulation
		{
			get { return this.tradeSimulation; }
			set { this.tradeSimulation = value; }
		}

		[XmlIgnore()]
		public IOrders Orders
		{
			get { return this.orders; }
			set { this.orders = value; }
		}

		/// <summary>
		/// The portfolio simulated by the trade control
		/// </summary>
		[XmlIgnore()]
		public IPortfolio Portfolio_Simulation
		{
			get { return this.portfolio_Simulation; }
			set { this.portfolio_Simulation = value; }
		}

		/// <summary>
		/// The portfolio selected in the view; its ID is saved as Portfolio_SelectedID.
		/// </summary>
		[XmlIgnore()]
		public IPortfolio Portfolio_Selected
		{
			get { return this.portfolio_Selected; }
			set
			{
				this.portfolio_Selected = value;
				if (value != null)
					this.portfolio_SelectedID = value.ID;
			}
		}

		/// <summary>
		/// IDs of the trader's portfolios, for saving (the portfolios are stored in the portfolio
		/// folder)
		/// </summary>
		[Browsable(false)]
		public string[] PortfolioIDs
		{
			get
			{
				if (this.portfolios == null) return new string[0];
				List<string> ids = new List<string>();
				for (int i = 0; i < this.portfolios.Items.Count; i++)
				{
					IPortfolio p = this.portfolios[i];
					if (p != null) ids.Add(p.ID);
				}
				return ids.ToArray();
			}
			set { this.portfolioIDs = value; }
		}

		/// <summary>
		/// ID of the selected portfolio, for saving
		/// </summary>
		[Browsable(false)]
		public string Portfolio_SelectedID
		{
			get { return this.portfolio_SelectedID; }
			set { this.portfolio_SelectedID = value; }
		}

		#endregion

		#region portfolios

		public void Portfolio_Delete(IPortfolio deletePortfolio)
		{
			if (deletePortfolio == null || this.portfolios == null) return;
			this.portfolios.Items.Remove(deletePortfolio);
			deletePortfolio.Delete();
			if (this.portfolio_Selected == deletePortfolio)
			{
				this.portfolio_Selected = null;
				this.portfolio_SelectedID = null;
			}
			if (this.portfolio_Simulation == deletePortfolio)
				this.portfolio_Simulation = null;
			this.SelectPortfolios();
		}

		/// <summary>
		/// True if a portfolio has this name (or ID)
		/// </summary>
		public bool ContainPortfolio(string name)
		{
			if (this.portfolios == null) return false;
			for (int i = 0; i < this.portfolios.Items.Count; i++)
			{
				IPortfolio p = this.portfolios[i];
				if (p != null && (p.Name == name || p.ID == name))
					return true;
			}
			return false;
		}

		public bool PortfolioExists(string name)
		{
			return this.GetPortfolioByID(name) != null;
		}

		/// <summary>
		/// The portfolio with the ID, or null
		/// </summary>
		public IPortfolio GetPortfolioByID(string name)
		{
			if (this.portfolios == null) return null;
			return this.portfolios[name];
		}

		/// <summary>
		/// Returns the portfolio with the ID; a missing one is created, owned by this trader,
		/// saved and added.
		/// </summary>
		public IPortfolio Portfolio_GetOrCreate(string portfolioName)
		{
			IPortfolio p = this.GetPortfolioByID(portfolioName);
			if (p != null) return p;
			if (this.portfolios == null) this.portfolios = new Portfolios();
			p = new Portfolio();
			p.ID = portfolioName;
			p.OwnerID = this.ID;
			p.Serialize();
			this.portfolios.Items.Add(p);
			return p;
		}

		/// <summary>
		/// Selects a portfolio (the saved one, else the first) for view and simulation, and the
		/// first share of each where none is selected. A trader without portfolios gets one first:
		/// "Default" for the trade economy, "&lt;trader ID&gt;_Default" for a trader (portfolio files
		/// are shared by all traders, so the name must not be taken).
		/// </summary>
		public bool SetDefaultPortfolioAndShare()
		{
			try
			{
				if (this.portfolios == null) this.portfolios = new Portfolios();
				if (this.portfolios.Items.Count == 0)
					this.Portfolio_GetOrCreate(this is ITradeEconomy ? "Default" : this.ID + "_Default");
				return this.SelectPortfolios();
			}
			catch (Exception e)
			{
				Debug.Assert(false, "Error setting default portfolio and share " + e.Message);
				return false;
			}
		}

		/// <summary>
		/// Selection part of SetDefaultPortfolioAndShare; creates nothing.
		/// </summary>
		private bool SelectPortfolios()
		{
			if (this.portfolios == null || this.portfolios.Items.Count == 0) return false;
			if (this.portfolio_Selected == null || !this.portfolios.Items.Contains(this.portfolio_Selected))
			{
				IPortfolio p = null;
				if (!String.IsNullOrEmpty(this.portfolio_SelectedID))
					p = this.portfolios[this.portfolio_SelectedID];
				if (p == null) p = this.portfolios[0];
				this.Portfolio_Selected = p;
			}
			if (this.portfolio_Simulation == null || !this.portfolios.Items.Contains(this.portfolio_Simulation))
				this.portfolio_Simulation = this.portfolio_Selected;

			SelectFirstShare(this.portfolio_Selected);
			SelectFirstShare(this.portfolio_Simulation);
			return this.portfolio_Selected != null;
		}

		private static void SelectFirstShare(IPortfolio p)
		{
			if (p == null || p.DataItems == null) return;
			if (p.DataItem_Selected == null && p.DataItems.Count > 0)
				p.DataItem_Selected = p.DataItems[0];
		}

		/// <summary>
		/// Reads the portfolios of the trader again from the portfolio folder, keeping the
		/// selection by ID.
		/// </summary>
		public void RefreshShareItems()
		{
			string selectedID = this.portfolio_Selected != null ? this.portfolio_Selected.ID : this.portfolio_SelectedID;
			string simulationID = this.portfolio_Simulation != null ? this.portfolio_Simulation.ID : null;
			this.portfolios = DeserializePortfolios(this);
			this.portfolio_Selected = null;
			this.portfolio_Simulation = null;
			this.portfolio_SelectedID = selectedID;
			if (simulationID != null)
				this.portfolio_Simulation = this.portfolios[simulationID];
			this.SetDefaultPortfolioAndShare();
		}

		/// <summary>
		/// Computes the indicators of the data class again (recalculate: from scratch): those of
		/// its chart profile and those of the trade system of the simulation.
		/// </summary>
		public void RefreshIndicatorsOfDataClass(bool recalculate, IDataClass dc)
		{
			if (dc == null) return;
			try
			{
				if (recalculate && dc.IndicatorsJustGetEm != null)
					dc.IndicatorsJustGetEm.Reset();
				IDataItem di = dc.Parent;
				if (di != null && di.Profile != null)
					dc.ComputeIndicators_Profile(di.Profile);
				ITradeSystem ts = this.tradeSimulation != null ? this.tradeSimulation.TradeSystem : null;
				if (ts != null)
				{
					dc.Get_Indicators_ForTradeSystem(recalculate, ts);
					this.tradeSimulation.RefreshTradeSystemIndicator(dc, ts, recalculate);
				}
			}
			catch (Exception e)
			{
				Debug.Assert(false, "Error refreshing indicators of " + dc.ID + " " + e.Message);
			}
		}

		/// <summary>
		/// Earliest first quote date of the shares of the portfolio (DateTime.MinValue if none
		/// has quotes)
		/// </summary>
		public DateTime GetFirstDateForPortfolio(IPortfolio port)
		{
			DateTime result = DateTime.MaxValue;
			if (port != null && port.DataItems != null)
			{
				for (int i = 0; i < port.DataItems.Count; i++)
				{
					IListQuotes qc = QuotesOf(port.DataItems[i]);
					if (qc != null && qc.Count > 0 && qc[0].DATE < result)
						result = qc[0].DATE;
				}
			}
			if (result == DateTime.MaxValue) return DateTime.MinValue;
			return result;
		}

		/// <summary>
		/// Latest last quote date of the shares of the portfolio (DateTime.MaxValue if none has
		/// quotes)
		/// </summary>
		public DateTime GetLastDateForPortfolio(IPortfolio port)
		{
			DateTime result = DateTime.MinValue;
			if (port != null && port.DataItems != null)
			{
				for (int i = 0; i < port.DataItems.Count; i++)
				{
					IListQuotes qc = QuotesOf(port.DataItems[i]);
					if (qc != null && qc.Count > 0 && qc[qc.Count - 1].DATE > result)
						result = qc[qc.Count - 1].DATE;
				}
			}
			if (result == DateTime.MinValue) return DateTime.MaxValue;
			return result;
		}

		private static IListQuotes QuotesOf(IDataItem di)
		{
			if (di == null || di.DataClass == null) return null;
			return di.DataClass.QuoteCollection;
		}

		#endregion

		#region dates of chart and user trade

		private static IDates Dates
		{
			get { return ProgramContext.Instance.Configuration.Dates; }
		}

		/// <summary>
		/// First and last quote date of the selected share, else the reset range of the dates.
		/// </summary>
		private void GetDateLimits(out DateTime first, out DateTime last)
		{
			first = Dates.DateMinReset;
			last = Dates.DateMaxReset;
			if (this.portfolio_Selected != null)
			{
				IListQuotes qc = QuotesOf(this.portfolio_Selected.DataItem_Selected);
				if (qc != null && qc.Count > 0)
				{
					first = qc[0].DATE;
					last = qc[qc.Count - 1].DATE;
				}
			}
		}

		/// <summary>
		/// Moves the last user trade date by numberOfDays.
		/// </summary>
		public void UserTradeDateUp(int numberOfDays)
		{
			Dates.DateMaxUserTrade = Dates.DateMaxUserTrade.AddDays(numberOfDays);
		}

		/// <summary>
		/// Time span shown in the chart
		/// </summary>
		public TimeSpan GetChartTimeSpan()
		{
			return Dates.DateMaxChartCurrent - Dates.DateMinChartCurrent;
		}

		/// <summary>
		/// Keeps the chart dates within the quotes of the selected share.
		/// </summary>
		public void AdjustChartLimits()
		{
			DateTime first, last;
			this.GetDateLimits(out first, out last);
			IDates dates = Dates;
			if (dates.DateMaxChartCurrent > last || dates.DateMaxChartCurrent < first)
				dates.DateMaxChartCurrent = last;
			if (dates.DateMinChartCurrent < first || dates.DateMinChartCurrent > dates.DateMaxChartCurrent)
				dates.DateMinChartCurrent = first;
		}

		private static readonly DatePeriods[] periodsAscending = new DatePeriods[]
		{
			DatePeriods.Period5D, DatePeriods.Period1M, DatePeriods.Period3M, DatePeriods.Period6M,
			DatePeriods.Period1J, DatePeriods.Period2J, DatePeriods.PeriodAll
		};

		/// <summary>
		/// Next longer (directionUp) or shorter chart period.
		/// </summary>
		public void ChangeDatePeriod(bool directionUp)
		{
			DatePeriods current = Dates.DatePeriods;
			if (current == DatePeriods.All) current = DatePeriods.PeriodAll;
			int index = Array.IndexOf(periodsAscending, current);
			if (index < 0) index = periodsAscending.Length - 1;
			index += directionUp ? 1 : -1;
			if (index < 0) index = 0;
			if (index > periodsAscending.Length - 1) index = periodsAscending.Length - 1;
			this.SetDatePeriod(periodsAscending[index]);
		}

		/// <summary>
		/// Shows the period before the last chart date, e.g. Period3M the three months before it;
		/// PeriodAll (All) shows all quotes of the selected share.
		/// </summary>
		public void SetDatePeriod(DatePeriods dp)
		{
			IDates dates = Dates;
			dates.DatePeriods = dp;
			DateTime first, last;
			this.GetDateLimits(out first, out last);
			DateTime max = dates.DateMaxChartCurrent;
			if (max > last || max < first) max = last;
			DateTime min;
			switch (dp)
			{
				case DatePeriods.Period5D:
					min = max.AddDays(-5);
					break;
				case DatePeriods.Period1M:
					min = max.AddMonths(-1);
					break;
				case DatePeriods.Period3M:
					min = max.AddMonths(-3);
					break;
				case DatePeriods.Period6M:
					min = max.AddMonths(-6);
					break;
				case DatePeriods.Period1J:
					min = max.AddYears(-1);
					break;
				case DatePeriods.Period2J:
					min = max.AddYears(-2);
					break;
				default:
					min = first;
					max = last;
					break;
			}
			if (min < first) min = first;
			dates.DateMaxChartCurrent = max;
			dates.DateMinChartCurrent = min;
		}

		/// <summary>
		/// Moves the chart period by its own length (Left, Right) or to the first or last quote
		/// (LeftEnd, RightEnd), keeping its length.
		/// </summary>
		public void MoveDatePeriod(DateMove myMove)
		{
			IDates dates = Dates;
			TimeSpan span = this.GetChartTimeSpan();
			DateTime first, last;
			this.GetDateLimits(out first, out last);
			DateTime min = dates.DateMinChartCurrent;
			DateTime max = dates.DateMaxChartCurrent;
			switch (myMove)
			{
				case DateMove.Right:
					max = max + span;
					break;
				case DateMove.RightEnd:
					max = last;
					break;
				case DateMove.Left:
					max = max - span;
					break;
				case DateMove.LeftEnd:
					max = first + span;
					break;
			}
			if (max > last) max = last;
			if (max < first + span) max = first + span;
			if (max > last) max = last;
			min = max - span;
			if (min < first) min = first;
			dates.DateMaxChartCurrent = max;
			dates.DateMinChartCurrent = min;
		}

		#endregion

		#region trading

		/// <summary>
		/// Date the trader's orders carry: the current date of the trade economy.
		/// </summary>
		protected DateTime GetDateCurrent()
		{
			ITradeEconomy te = this as ITradeEconomy;
			if (te == null)
			{
				ProgramContext pc = ProgramContext.Instance;
				if (pc != null) te = pc.TradeEconomy;
			}
			if (te != null) return te.Date_Current;
			return DateTime.Today;
		}

		/// <summary>
		/// New stock order of this trader for the data class: "BUY" or "SELL" number items at the
		/// bid, dated today (of the economy). It goes to the trader's orders and to the buy or sell
		/// orders of the data class, where the day's trading matches them.
		/// </summary>
		public bool CreateNewOrder(string buyOrSell, double bid, int number, IDataClass dc)
		{
			if (dc == null || number <= 0) return false;
			bool buy = String.Compare(buyOrSell, "BUY", StringComparison.OrdinalIgnoreCase) == 0;
			Order order = new Order();
			order.ID = dc.ID;
			order.TraderID = this.ID;
			order.Bid = bid;
			order.NumberOfItems = number;
			order.DateOrder = this.GetDateCurrent();
			order.DateDue = order.DateOrder;
			order.OrderType = buy ? OrderType.BuyOpen : OrderType.SellClose;
			if (buy)
			{
				if (dc.OrderStockBuy == null) dc.OrderStockBuy = new Orders();
				dc.OrderStockBuy.Add(order);
			}
			else
			{
				if (dc.OrderStockSell == null) dc.OrderStockSell = new Orders();
				dc.OrderStockSell.Add(order);
			}
			if (this.orders == null) this.orders = new Orders();
			this.orders.Add(order);
			return true;
		}

		/// <summary>
		/// Gives the orders of the day from the trade systems 1 to 4: a buy order for a share not
		/// held when the buy conditions hold (as many items as the money left covers), a sell
		/// order of all items held when the sell conditions hold. The bid is the current quote
		/// plus (buy) or minus (sell) BidMoreOrLessInPercent. No orders during a trade break,
		/// before TradeStart and after TradeEnd.
		/// </summary>
		public bool SetMyOrdersFromTradeSystems(int myDateIndex, DateTime currentDate, bool btradeBreak)
		{
			if (btradeBreak) return false;
			if (currentDate < this.tradeStart) return false;
			if (!String.IsNullOrEmpty(this.tradeEnd))
			{
				DateTime dateEnd;
				if (DateTime.TryParse(this.tradeEnd, Conversions.CultureAmerican, System.Globalization.DateTimeStyles.None, out dateEnd)
					&& currentDate > dateEnd)
					return false;
			}

			this.shareBuyOrderValue = 0.0;
			ITradeSystem[] systems = new ITradeSystem[] { this.tradeSystem1, this.tradeSystem2, this.tradeSystem3, this.tradeSystem4 };
			for (int i = 0; i < systems.Length; i++)
			{
				if (systems[i] != null)
					this.SetOrderFromTradeSystem(systems[i], myDateIndex, currentDate);
			}
			return true;
		}

		private bool SetOrderFromTradeSystem(ITradeSystem ts, int myDateIndex, DateTime currentDate)
		{
			try
			{
				IDataClass dc = this.FindDataClass(ts);
				if (dc == null || dc.QuoteCollection == null || dc.QuoteCollection.Count < 1) return false;

				// The quote index of the day; the day counter of the economy only where the date
				// is not found.
				int index = dc.IndexFindSmallerThanStartEnd(currentDate);
				if (index < 0) index = myDateIndex;
				if (index < 0 || index > dc.QuoteCollection.Count - 1) return false;

				dc.Get_Indicators_ForTradeSystem(false, ts);

				double quote = dc.QuoteCollection[index].CLOSEc;
				if (quote <= 0) return false;
				int numberHeld = this.GetNumberOfItemsHeld(dc.ID);

				if (numberHeld == 0)
				{
					if (EvaluateConditions(true, ts.BuyConditionsCollection, dc, index))
					{
						double bid = quote * (1.0 + ts.BidMoreOrLessInPercent / 100.0);
						int number = Convert.ToInt32(Math.Floor((this.money_Current - this.shareBuyOrderValue) / bid));
						if (number > 0 && this.CreateNewOrder("BUY", bid, number, dc))
						{
							this.shareBuyOrderValue += bid * number;
							ts.TradeStatus = TradeStatus.WaitingForBuy;
							return true;
						}
					}
				}
				else if (numberHeld > 0)
				{
					if (EvaluateConditions(false, ts.SellConditionsCollection, dc, index))
					{
						double bid = quote * (1.0 - ts.BidMoreOrLessInPercent / 100.0);
						if (this.CreateNewOrder("SELL", bid, numberHeld, dc))
						{
							ts.TradeStatus = TradeStatus.WaitingForSell;
							return true;
						}
					}
				}
				return false;
			}
			catch (Exception e)
			{
				Debug.Assert(false, "Error setting orders from trade system " + ts.ID + " " + e.Message);
				return false;
			}
		}

		/// <summary>
		/// The share of the trade system: in its portfolio (of the trader, else of the economy),
		/// else anywhere in the economy.
		/// </summary>
		private IDataClass FindDataClass(ITradeSystem ts)
		{
			if (String.IsNullOrEmpty(ts.ShareID)) return null;
			IPortfolio port = null;
			if (!String.IsNullOrEmpty(ts.PortfolioID))
			{
				port = this.GetPortfolioByID(ts.PortfolioID);
				if (port == null)
				{
					ProgramContext pc = ProgramContext.Instance;
					if (pc != null && pc.TradeEconomy != null && pc.TradeEconomy.Portfolios != null)
						port = pc.TradeEconomy.Portfolios[ts.PortfolioID];
				}
			}
			IDataClass dc = null;
			if (port != null)
				dc = port.GetShareByID(ts.ShareID);
			if (dc == null && this.portfolios != null)
				dc = this.portfolios.GetDataClassByID(ts.ShareID);
			if (dc == null)
			{
				ProgramContext pc = ProgramContext.Instance;
				if (pc != null && pc.TradeEconomy != null && pc.TradeEconomy.Portfolios != null)
					dc = pc.TradeEconomy.Portfolios.GetDataClassByID(ts.ShareID);
			}
			return dc;
		}

		/// <summary>
		/// The conditions taken as the simulation takes them: false at the first failing condition
		/// joined with "And"; a failing "Or" condition is passed over.
		/// </summary>
		private static bool EvaluateConditions(bool buy, ArrayList conditions, IDataClass dc, int index)
		{
			if (conditions == null) return false;
			for (int i = 0; i < conditions.Count; i++)
			{
				ITradeCondition tc = conditions[i] as ITradeCondition;
				if (tc == null) continue;
				if (!EvaluateCondition(buy, tc, dc, index) && tc.AndOrOr == "And")
					return false;
			}
			return true;
		}

		private static bool EvaluateCondition(bool buy, ITradeCondition tc, IDataClass dc, int index)
		{
			IIndicator ind = dc.Get_Indicator_ByName(tc.IndicatorName + "_" + tc.Period);
			if (ind == null || ind.Values == null || index > ind.Values.Count - 1) return false;
			ITradeCondition tcEval = tc;
			if (tc.ThresholdIsIndicator)
			{
				// The threshold indicator's value of the day is compared as a number.
				IIndicator indThreshold = dc.Get_Indicator_ByName(tc.ThresholdValueOrIndicator + "_" + tc.PeriodIndicator2);
				if (indThreshold == null || indThreshold.Values == null || index > indThreshold.Values.Count - 1) return false;
				tcEval = tc.Copy();
				tcEval.ThresholdIsIndicator = false;
				tcEval.ThresholdValueOrIndicator = indThreshold.Values[index].CLOSEc.ToString(Conversions.CultureAmerican);
			}
			return CIndicators.TradeSystemStaticFunctions.EvaluateSingleTradeCondition(buy, ind, index, tcEval);
		}

		/// <summary>
		/// Items of the share held in the trader's portfolios
		/// </summary>
		private int GetNumberOfItemsHeld(string dataClassID)
		{
			int number = 0;
			if (this.portfolios == null) return number;
			for (int i = 0; i < this.portfolios.Items.Count; i++)
			{
				IPortfolio p = this.portfolios[i];
				if (p == null || p.DataItems == null) continue;
				for (int j = 0; j < p.DataItems.Count; j++)
				{
					IDataItem di = p.DataItems[j];
					if (di != null && di.ID == dataClassID)
						number += di.Number;
				}
			}
			return number;
		}

		/// <summary>
		/// Data item of the trader with the ID, or null
		/// </summary>
		private IDataItem GetOwnDataItem(string myID)
		{
			if (this.portfolios == null) return null;
			return this.portfolios.GetDataItemByID(myID);
		}

		/// <summary>
		/// Sells numberOfItems of the trader's data item with the ID at price: the items leave the
		/// portfolio and the money comes in. False if the trader does not hold that many.
		/// </summary>
		public bool TradeDataItem_Sell(string myIdDataItem, int numberOfItems, double price)
		{
			IDataItem di = this.GetOwnDataItem(myIdDataItem);
			if (di == null || numberOfItems <= 0 || di.Number < numberOfItems)
				return false;
			di.Number -= numberOfItems;
			this.money_Current += numberOfItems * price;
			return true;
		}

		/// <summary>
		/// Buys numberOfItems of the data item at price into the trader's data item of that ID (in
		/// the selected portfolio when the trader holds none yet). False if the money does not
		/// cover it.
		/// </summary>
		public bool TradeDataItem_Buy(IDataItem diBuy, int numberOfItems, double price)
		{
			if (diBuy == null || numberOfItems <= 0) return false;
			double cost = numberOfItems * price;
			if (cost > this.money_Current) return false;
			IDataItem di = this.GetOwnDataItem(diBuy.ID);
			if (di == null)
			{
				IPortfolio port = this.portfolio_Selected;
				if (port == null)
				{
					this.SetDefaultPortfolioAndShare();
					port = this.portfolio_Selected;
				}
				di = diBuy.Clone() as IDataItem;
				if (di == null || port == null) return false;
				di.Number = 0;
				port.DataItems.Add(di, port);
			}
			if (di.Number == 0)
			{
				di.BuyQuote_Set(price);
				di.SetBuyDate(this.GetDateCurrent());
			}
			di.Number += numberOfItems;
			this.money_Current -= cost;
			return true;
		}

		#endregion
	}
}

/*
 * Runs a day-by-day market simulation at the top of the trader hierarchy. The economy is itself a
 * Trader with a fixed ID: it holds the traders, portfolios, economy statuses and news, and it acts
 * as counterparty for bank deposits and central bank bonds. AddOneDay drives each step: it
 * advances the date and dateIndex, sets the economy's own bond orders, lets TradeAll have every
 * trader set its orders and then match asset, deposit and share orders, and finally creates new
 * quotes and appends a status report row. CreateOrderColections sorts incoming orders by type into
 * per-ID asset and deposit groups, or passes share orders to the data classes after a money check.
 * Static lookups resolve IDs through ProgramContext.Instance.TradeEconomy rather than through this
 * instance, while Serialize and DeSerialize store and reload the economy together with its
 * separately kept parts.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Xml.Serialization;
using System.Windows.Forms; 

using CIndicators;
using CUtil;

namespace CStock
{

	/// <summary>
	/// Highest hierarchy - trade goes on
	/// </summary>

    public class TradeEconomy : Trader, ITradeEconomy
    {
        /// <summary>
        /// Fixed identity of the economy. The ID getter always returns it and its setter discards
        /// values. The constructor and Empty_All copy it into iD, which DeSerialize uses together
        /// with the path to locate the stored economy. It also heads the economy's block in the
        /// status report.
        /// </summary>
        const string tradeEconomyName = "CentralBank";
        /// <summary>
        /// Kept out of this class's XML because the property is XmlIgnore. Serialize writes it
        /// separately and CreateAdditionalEconomyData reloads it by the economy's ID.
        /// </summary>
        private ITradeEconomyProfile tradeEconomyProfile;

        /// <summary>
        /// The simulated day. AddOneDay moves it forward one day at a time. It dates the deposits
        /// the economy creates, the new quotes and the orders from the trade systems, and
        /// EconomyStatus_Current picks the status that applies to it.
        /// </summary>
        DateTime date_Current;
        /// <summary>
        /// First day for generated quotes. CreateShareData_FromDateStart uses it only for a share
        /// that has no quotes yet.
        /// </summary>
        DateTime date_Start;
        string excelFileName; private INewsCollection newsCollection;
        private ITraders traders;
        DataTable statusReport;
        private IEconomyStatusCollection economyStatusCollection;
        /// <summary>
        /// Each element is an IOrders group whose ID is an asset ID, built by AddOrder.
        /// TradeAssetOrders pairs a sell group with the buy group of the same ID.
        /// </summary>
        ArrayList orderAssetsSell = new ArrayList(); // list of IOrders   
        ArrayList orderAssetsBuy = new ArrayList();
        /// <summary>
        /// Deposit order groups, also keyed by ID through AddOrder. TradeDepositOrders hands each
        /// group to TradeSingleDeposit on its own, without pairing sell and buy groups.
        /// </summary>
        ArrayList orderDepositSell = new ArrayList();
        ArrayList orderDepositBuy = new ArrayList();
        /// <summary>
        /// Share orders of the last CreateOrderColections call. That method clears this list first
        /// and then distributes it to the share data classes.
        /// </summary>
        IOrders orderStocks = (IOrders)new Orders();
        /// <summary>
        /// Starts at -1 because AddOneDay increments it before use, so the first simulated day
        /// passes index 0 to TradeAll.
        /// </summary>
        int dateIndex = -1;
        DataTable orderBookTable;
        /// <summary>
        /// Thresholds for the economy's bond orders in SetTradeOrdersForEconomyBunds. At their
        /// initial value of zero, bids equal the current quote. A bond whose yield equals the
        /// central bank rate gets a sell order, because the sell test (difference &lt;= 0) is
        /// checked before the buy test.
        /// </summary>
        double marginInterestSell = 0.0; double marginInterestBuy = 0.0; double marginBidSell = 0.0; double marginBidBuy = 0.0;

        #region Constructor

        /// <summary>
        /// Builds a usable economy without reading stored data. The steps run in order inside one
        /// try block, so if an earlier step throws, the assert reports it and the later steps stay
        /// undone; for example, traders then stays null.
        /// </summary>
        public TradeEconomy()
            : base()
        {
            try
            {
                this.iD = tradeEconomyName;

                this.date_Current = DateTime.Today;

                // Assigns this instance to the TradeEconomy property of the InterestCB and
                // NewsYield singletons. This happens on every construction, including the
                // temporary instance that DeSerialize creates, so the last value they receive
                // comes from the most recently constructed economy.
                SetInstanceForStaticIndicators();
                this.ResetPathFromConfiguration();
                this.traders = new Traders();  //creates also the trade systems
            }
             catch (Exception e) { Debug.Assert(false, "Error initializing Economy " + e.Message); }
        }
        private void SetInstanceForStaticIndicators()
        {
            IIndicatorEconomyGlobal ii = InterestCB.Instance;
            ii.TradeEconomy = this;
            IIndicatorEconomyGlobal iii = NewsYield.Instance;
            iii.TradeEconomy = this;
        }

        /// <summary>
        /// Takes the storage path from the program configuration. It returns true even when no
        /// program context exists, and in that case the previous path stays in place. Serialize
        /// calls it first, so a changed configuration directory is used for writing.
        /// </summary>
        public override bool ResetPathFromConfiguration()
        {
            CStock.ProgramContext PC = CStock.ProgramContext.Instance;
            Debug.Assert(PC != null);
            if (PC != null)
                this.path = PC.Configuration.Directories.TradeEconomyPath;
            return true;
        }
        #endregion

        #region properties

        /// <summary>
        /// Read-only in effect: the setter ignores its value, so deserialized or assigned IDs never
        /// change what ID reports.
        /// </summary>
        public override string ID
        {
            get { return tradeEconomyName; }
            set { }
        }


        [Category("Trade\\Current")]
        [Description("ClassInstance")]
        [XmlIgnoreAttribute]
        public ITradeEconomyProfile TradeEconomyProfile
        {
            get { return this.tradeEconomyProfile; }
            set { this.tradeEconomyProfile = value; }
        }


        [Category("Economy\\Current")]
        [Description("DateTime")]
        public DateTime Date_Current
        {
            get
            {
                return this.date_Current;
            }
            set
            {
                this.date_Current = value;
            }
        }


        [Category("Economy\\Current")]
        [Description("DateTime")]
        public DateTime Date_Start
        {
            get { return this.date_Start; }
            set
            {
                this.date_Start = value;
            }
        }


        /// <summary>
        /// Picks the status whose date is the latest one not after date_Current, assuming the
        /// collection is in ascending date order; the scan stops at the first entry dated after the
        /// current day. For entries dated Jan 1, Feb 1 and Mar 1 and a current day of Feb 15, index
        /// 1 becomes the candidate and Mar 1 ends the scan, so Feb 1 is returned. Entry 0 is the
        /// starting candidate whatever its date. The getter reads the field directly, so it returns
        /// null instead of loading when no collection is set.
        /// </summary>
        [XmlIgnoreAttribute]
        public IEconomyStatus EconomyStatus_Current
        {
            get
            {
                IEconomyStatus eConomyStat_Ret = null;
                if (this.economyStatusCollection != null && economyStatusCollection.Items.Count > 0)
                {
                    IEconomyStatus se = this.economyStatusCollection.Items[0] as EconomyStatus;
                    eConomyStat_Ret = se;
                    DateTime dt = se.Date;
                    int ind = 0;
                    for (int j = 1; j < this.economyStatusCollection.Items.Count; j++)
                    {
                        se = this.economyStatusCollection.Items[j] as EconomyStatus;
                        // An entry dated on or before the current day replaces the candidate only
                        // when it is strictly later, so among equal dates the first one wins.
                        if (se.Date <= this.date_Current)
                        {
                            if (se.Date > dt)
                            {
                                dt = se.Date;
                                ind = j;
                            }
                        }
                        else
                        {
                            eConomyStat_Ret = this.economyStatusCollection.Items[ind] as EconomyStatus;
                            return eConomyStat_Ret;
                        }
                    }
                    eConomyStat_Ret = this.economyStatusCollection.Items[ind] as EconomyStatus;
                }
                return eConomyStat_Ret;
            }
        }

        [XmlIgnoreAttribute]
        ITraders ITradeEconomy.Traders
        {
            get { return this.traders; }
            set { this.traders = value; }
        }

        public bool DefaultPortfolios_Share()
        { throw new Exception("The method or operation is not implemented."); }
        public bool DefaultPortfolios_Bonds()
        { throw new Exception("The method or operation is not implemented."); }
        public bool Default_Traders()
        { throw new Exception("The method or operation is not implemented."); }
        bool ITradeEconomy.SetTradeOrders()
        { throw new Exception("The method or operation is not implemented."); }

        #endregion

        #region functions in context

        /// <summary>
        /// Resolves a trader ID against the economy held by ProgramContext, not against this
        /// instance. The economy's own ID is checked first and returns the economy itself, so
        /// callers can treat it as an ordinary trader. Otherwise the first trader with that ID
        /// wins, and an unknown ID fails the debug assert and returns null.
        /// </summary>
        public static ITrader GetTraderByID(string traderID)
        {
            ITradeEconomy myEconomy = CStock.ProgramContext.Instance.TradeEconomy;
            if (traderID == myEconomy.ID)
                return myEconomy;
            for (int i = 0; i < myEconomy.Traders.Items.Count; i++)
            {
                if ((myEconomy.Traders[i] as IXMLSerializable).ID == traderID)
                    return myEconomy.Traders[i] as ITrader;
            }
            Debug.Assert(false, "Orders: No trader with ID could be found : " + traderID);
            return null;
        }

        /// <summary>
        /// Collects the IDs of every data item in every portfolio of the context economy, in
        /// portfolio order. A share held in two portfolios appears twice.
        /// </summary>
        public static IList<string> GetAllShares()
        {
            IList<string> arrShares = new List<string>();
            for (int i = 0; i < CStock.ProgramContext.Instance.TradeEconomy.Portfolios.Items.Count; i++)
            {
                IPortfolio portF = CStock.ProgramContext.Instance.TradeEconomy.Portfolios.Items[i] as IPortfolio;
                for (int j = 0; j < portF.DataItems.Count; j++)
                {
                    IDataItem dataItem = portF.DataItems[j];
                    arrShares.Add((dataItem as IXMLSerializable).ID);
                }
            }
            return arrShares;
        }

        /// <summary>
        /// Linear search over the context economy's portfolios. The first portfolio with the ID is
        /// returned; an unknown ID fails the assert and returns null.
        /// </summary>
        public static IPortfolio GetPortfolioByID(string portID)
        {
            ITradeEconomy tradeEconomy = CStock.ProgramContext.Instance.TradeEconomy;
            for (int i = 0; i < tradeEconomy.Portfolios.Items.Count; i++)
            {
                if ((tradeEconomy.Portfolios[i] as IXMLSerializable).ID == portID)
                    return tradeEconomy.Portfolios[i] as IPortfolio;
            }

            Debug.Assert(false, "Orders: No trader with ID could be found : " + portID);
            return null;
        }

        /// <summary>
        /// Searches all portfolios for a data item with the ID and returns the first match. Unlike
        /// the other lookups, it returns null without an assert.
        /// </summary>
        public static IDataItem GetDataItemByID(string myID)
        {
            ITradeEconomy tradeEconomy = CStock.ProgramContext.Instance.TradeEconomy;
            for (int i = 0; i < tradeEconomy.Portfolios.Items.Count; i++)
            {
                IPortfolio port = tradeEconomy.Portfolios[i] as IPortfolio;
                for (int j = 0; j < port.DataItems.Count; j++)
                {
                    IDataItem dataItem = port.DataItems[j];
                    if ((dataItem as IXMLSerializable).ID == myID) return dataItem;
                }
            }
            return null;
        }
        #endregion

        #region serialization

        /// <summary>
        /// Writes only the part stored by the base Trader, leaving out traders, statuses, profile,
        /// portfolios, news and data classes.
        /// </summary>
        public bool Serialize_OnlySimpleProperties()
        {
            if (base.Serialize() == true)
            {
                return true;
            }
            else
                return false;
        }
        /// <summary>
        /// Writes the economy and its parts in a fixed order: refresh the path, write the base,
        /// write each child that is set, then write the data classes of every portfolio. If the
        /// base write fails, nothing else is written. The children's own results are not checked,
        /// so the return value reflects only the base write and Serialize_DataClasses. Any
        /// exception is shown in a message box and returns false.
        /// </summary>
        public override bool Serialize()
        {
            try
            {
                ResetPathFromConfiguration();
                if (base.Serialize() == true)
                {
                    if (this.traders != null)
                        this.traders.Serialize();
                    if (this.economyStatusCollection != null)
                        this.economyStatusCollection.Serialize();
                    if (this.tradeEconomyProfile != null)
                        this.tradeEconomyProfile.Serialize();
                    if (this.portfolios != null)
                        this.portfolios.Serialize();
                    if (this.newsCollection != null)
                        this.newsCollection.Serialize();

                    bool bRC = this.Serialize_DataClasses();
                    return bRC;
                }
                else
                    return false;
            }
            catch (Exception e) { MessageBox.Show("Error serializing TradeEconomy " + e.Message); return false; }
        }


        /// <summary>
        /// Asks each portfolio to write its data classes. Their results are ignored, and the method
        /// returns true, also when portfolios is null.
        /// </summary>
        public bool Serialize_DataClasses()
        {
            if (this.portfolios != null)
            {
                for (int i = 0; i < this.portfolios.Items.Count; i++)
                {
                    IPortfolio port = this.portfolios[i];
                    port.Serialize_DataClasses();
                }
            }
            return true;
        }

        /// <summary>
        /// Does not fill this instance. It reads the stored economy at this path and ID into a new
        /// object, returns it through o, and then loads that object's profile, traders, portfolios
        /// and news, so callers must use o afterwards. On a failed read the error is logged and o
        /// keeps its previous value; an exception goes to the assert and returns false.
        /// </summary>
        public override bool DeSerialize(ref object o)
        {
            try
            {
                // Constructing the target runs the constructor, which also hands the new object to
                // the static indicators.
                object oo = new TradeEconomy();
                CStock.ProgramContext PC = CStock.ProgramContext.Instance;
                PC.Logfile.WriteTimeSpanLog(" -- Deserializing TradeEconomy ");

                if (DeSerializeStatic(ref oo, this.path, this.iD))
                {
                    TradeEconomy tEconomy = oo as TradeEconomy;
                    o = oo;
                    CreateAdditionalEconomyData(tEconomy);
                    return true;
                }
                else
                {
                    PC.Logfile.WriteTimeSpanLog(" ERROR - No economy present at : " + path + " with ID " + iD);
                    Debug.WriteLine("No economy present " + this.iD);
                }

            }
            catch (Exception e) { Debug.Assert(false, "Error deserializing TradeEconomy " + e.Message); }
            return false;
        }

        /// <summary>
        /// Loads the separately stored parts onto te in this order: profile by the economy's ID,
        /// then traders, portfolios and news. An exception stops the remaining steps, while parts
        /// already assigned stay assigned; a failure while reading traders therefore leaves
        /// portfolios and news unset.
        /// </summary>
        private static void CreateAdditionalEconomyData(ITradeEconomy te)
        {
            try
            {

                TradeEconomyProfileFactory teP = new TradeEconomyProfileFactory();
                teP.Create(te.ID);
                teP.DeSerialize();
                te.TradeEconomyProfile = teP.StockObjectBase as TradeEconomyProfile;

                ITraders traders = new Traders();
                traders.DeSerialize();
                te.Traders = traders;

                // Trader.DeserializePortfolios receives te itself, and its result is cast to
                // IPortfolios.
                te.Portfolios = (IPortfolios)Trader.DeserializePortfolios(te);

                INewsCollection newsCollection = new NewsCollection();
                newsCollection.DeSerialize();
                te.NewsCollection = newsCollection;
            }
            catch (Exception e) { Debug.Assert(false, "Error CreateAdditionalEconomyData " + e.Message); }

        }

        #endregion

        #region additional trading system members (orders)


        /// <summary>
        /// contains an array with orderlists for every share
        /// </summary>
        [XmlIgnoreAttribute]
        [Category("Trade\\Orders")]
        [Description("ClassInstance")]
        public ArrayList OrderAssetsSell
        {
            get { return orderAssetsSell; }
            set { orderAssetsSell = value; }
        }

        [Description("ClassInstance")]
        [XmlIgnoreAttribute]
        [Category("Trade\\Orders")]
        public ArrayList OrderAssetsBuy
        {
            get { return orderAssetsBuy; }
            set { orderAssetsBuy = value; }
        }

        [Category("Trade\\Orders")]
        [Description("ClassInstance")]
        [XmlIgnoreAttribute]
        public ArrayList OrderDepositSell
        {
            get { return orderDepositSell; }
            set { orderDepositSell = value; }
        }

        [XmlIgnoreAttribute]
        [Category("Trade\\Orders")]
        [Description("ClassInstance")]
        public ArrayList OrderDepositBuy
        {
            get { return orderDepositBuy; }
            set { orderDepositBuy = value; }
        }
        /// <summary>
        /// Orders statuses by date through repeated selection. Each call moves the earliest-dated
        /// entry from economyStatusCollection to the end of newStatusCollection, then recurses
        /// until the source is empty. For dates Mar, Jan and Feb, Jan moves first, then Feb, then
        /// Mar. The strict comparison keeps the first of equal dates, so ties stay in their
        /// original order. The source collection is emptied, and the recursion depth equals the
        /// number of entries.
        /// </summary>
        private static bool SortEconomyStatusCollection(IEconomyStatusCollection economyStatusCollection, EconomyStatusCollection newStatusCollection)
        {
            if (economyStatusCollection.Items.Count < 1)
                return false;
            // Any real date before the year 3000 replaces this starting value. If every entry is
            // dated later, index 0 is moved.
            DateTime dt = new DateTime(3000, 1, 1);
            int index = 0;
            IEconomyStatus eC = null;
            for (int i = 0; i < economyStatusCollection.Items.Count; i++)
            {
                eC = economyStatusCollection.Items[i] as IEconomyStatus;
                if (eC.Date < dt)
                {
                    dt = eC.Date;
                    index = i;
                }
            }
            eC = economyStatusCollection.Items[index] as IEconomyStatus;
            newStatusCollection.Items.Add(eC);
            economyStatusCollection.Items.RemoveAt(index);

            SortEconomyStatusCollection(economyStatusCollection, newStatusCollection);
            return false;
        }

        /// <summary>
        /// Finds who owns a deposit. The economy answers for its own ID and for any deposit in its
        /// own list. Otherwise the first trader holding a deposit with that ID is returned; when
        /// there is no owner, the assert fails and null is returned.
        /// </summary>
        private ITrader GetTrader_WhichSellsDepositID(string depositID)
        {
            if (depositID == this.iD)
                return this;
            if (this.deposits[depositID] != null)
                return this;
            for (int i = 0; i < this.traders.Items.Count; i++)
            {
                if (this.traders[i].Deposits[depositID] != null)
                    return this.traders[i];
            }
            Debug.Assert(false, "Orders: No owner of deposit with ID could be found : " + depositID);
            return null;
        }
        /// <summary>
        /// Looks only in the seller's assets. An asset ID the seller does not hold yields null,
        /// which stops the trade in TradeSingleAsset.
        /// </summary>
        private static IAsset GetAssetByID(string myID, ITrader traderSell)
        {
            for (int i = 0; i < traderSell.Assets.Items.Count; i++)
            {
                IAsset ass = traderSell.Assets.Items[i] as IAsset;
                if ((ass as IXMLSerializable).ID == myID)
                {
                    return ass;
                }
            }
            Debug.Assert(false, "Orders: No asset with ID could be found : " + myID + " - for trader : " + (traderSell as IXMLSerializable).ID);
            return null;

        }
        /// <summary>
        /// Executes deposit orders in one of three ways, chosen by order type. For
        /// IssueBankDepositBuy, the buyer pays the bid for a new deposit from the economy when its
        /// money covers the bid. For IssueBankDepositSell, the trader named in the order hands the
        /// deposit with the order's ID back to the economy and receives its current value. Any
        /// other type is a trade between traders, priced at NumberOfItems times Bid, with the
        /// seller found by deposit ID.
        /// </summary>
        private bool TradeSingleDeposit(IOrders ordersBuy)
        {
            for (int i = 0; i < ordersBuy.Count; i++)
            {
                IOrder order = ordersBuy[i] as IOrder;
                // The seller is looked up by the deposit ID before the type is known. The
                // bank-sell branch replaces it with the trader named in the order.
                ITrader sellTrader = GetTrader_WhichSellsDepositID((order as IXMLSerializable).ID);  // egal for id for deposits if issuing bank or trader
                ITrader buyTrader = this.traders[order.TraderID];
                IDeposit sellDeposit = null;

                if (order.OrderType == OrderType.IssueBankDepositBuy)  // implicit deposit for centralbank
                {
                    if (buyTrader.Money_Current >= order.Bid)
                    {
                        IDeposit d = CreateCentralBankDepost(order.Bid);
                        buyTrader.Money_Current -= order.Bid;
                        buyTrader.Deposits.Items.Add(d);

                    }
                    break;
                }
                else if (order.OrderType == OrderType.IssueBankDepositSell)
                {
                    sellTrader = this.traders[order.TraderID];
                    buyTrader = this;

                    // The deposit is taken from the selling trader's list by the order's ID; when
                    // it is not there, nothing changes.
                    sellDeposit = sellTrader.Deposits[(order as IXMLSerializable).ID];
                    if (sellDeposit != null)
                    {
                        sellTrader.Deposits.Items.Remove(sellDeposit);
                        sellTrader.Money_Current += sellDeposit.Value_Current;
                        buyTrader.Money_Current -= sellDeposit.Value_Current;

                    }
                    break;
                }
                else
                {
                    sellDeposit = sellTrader == null ? null : sellTrader.Deposits[(order as IXMLSerializable).ID];
                    if (sellDeposit != null && buyTrader != null && sellTrader != null)
                    {
                        // For 10 items at a bid of 5.0, the buyer pays 50 and must hold strictly
                        // more than 50; otherwise the order is skipped and nothing changes.
                        double moneyForOrder = order.NumberOfItems * order.Bid;
                        if (buyTrader.Money_Current > moneyForOrder)
                        {
                            buyTrader.Money_Current -= moneyForOrder;
                            sellTrader.Money_Current += moneyForOrder;
                            Deposit newDeposit = sellDeposit as Deposit;
                            // The buyer receives a clone carrying the bought count, while the
                            // seller's deposit keeps the rest. For a holding of 30 and an order of
                            // 10 the seller keeps 20, and the seller's deposit is removed only
                            // when exactly zero remain.
                            newDeposit = newDeposit.Clone() as Deposit;
                            ((IDeposit)newDeposit).Number = order.NumberOfItems;
                            buyTrader.Deposits.Items.Add(newDeposit);
                            sellDeposit.Number -= order.NumberOfItems;
                            if (sellDeposit.Number == 0)
                            {
                                sellTrader.Deposits.Items.Remove(sellDeposit);
                            }
                        }
                    }
                    else
                        Debug.Assert(false, "Deposit trade case not yet considered - fix!");
                }
            }
            return true;
        }
        /// <summary>
        /// Creates a deposit priced at the given amount, with equal buy and current values, dated
        /// the current day. All other fields keep the Deposit defaults.
        /// </summary>
        private IDeposit CreateCentralBankDepost(double price)
        {
            IDeposit d = new Deposit();
            d.ValueBuy = price;
            d.Value_Current = price;
            d.DateBuy = this.date_Current;
            return d;
        }

        /// <summary>
        /// Executes at most one asset trade per call. It scans the sell orders and, for each one,
        /// the buy orders with the same asset ID, and takes the first pair in which the seller's
        /// bid is not above the buyer's. The price is the midpoint, so a sell at 98 and a buy at
        /// 102 trade at 100. It returns true after one trade, and false when no pair matches or a
        /// trader or the asset is missing.
        /// </summary>
        private bool TradeSingleAsset(IOrders ordersBuy, IOrders ordersSell)
        {
            for (int i = 0; i < ordersSell.Count; i++)
            {
                IOrder orderSell = ordersSell[i] as IOrder;
                for (int j = 0; j < ordersBuy.Count; j++)
                {
                    IOrder orderBuy = ordersBuy[j] as IOrder;
                    if ((orderBuy as IXMLSerializable).ID == (orderSell as IXMLSerializable).ID)
                    {
                        if (orderSell.Bid <= orderBuy.Bid)
                        {
                            double bidMed = (orderSell.Bid + orderBuy.Bid) / 2.0;
                            ITrader traderBuy = GetTraderByID(orderBuy.TraderID);
                            ITrader traderSell = GetTraderByID(orderSell.TraderID);
                            if (traderSell == null || traderBuy == null) return false;
                            IAsset asset = GetAssetByID((orderSell as IXMLSerializable).ID, traderSell);

                            if (asset == null) return false;

                            // For central bank bonds, the payment goes to the economy's money
                            // instead of to the seller. When the economy itself buys, the seller
                            // is paid with a new deposit worth the price instead of money.
                            if (orderSell.OrderType == OrderType.IssueCBBondsSell)
                            {
                                IDeposit depNew;
                                if (traderBuy == this)
                                {
                                    depNew = CreateCentralBankDepost(bidMed);
                                    traderSell.Deposits.Items.Add(depNew);
                                }
                                else if (traderBuy.Money_Current >= bidMed)
                                {
                                    traderBuy.Money_Current -= bidMed;
                                    this.money_Current += bidMed;
                                    depNew = new Deposit();
                                    depNew.ValueBuy = bidMed;
                                    depNew.Value_Current = bidMed;
                                    depNew.DateBuy = this.date_Current;
                                }
                                else
                                {
                                    // The buyer cannot pay. This leaves the loop over buy orders
                                    // and continues with the next sell order, so the asset stays
                                    // with the seller.
                                    break;
                                }
                            }
                            else
                            {
                                // Ordinary assets move the price from buyer to seller without
                                // checking the buyer's money.
                                traderBuy.Money_Current -= bidMed;
                                traderSell.Money_Current += bidMed;
                            }
                            // Ownership changes only with the asset itself, after the payment
                            // checks, so a bond buyer who cannot pay leaves it with the seller.
                            asset.OwnerID = (traderBuy as IXMLSerializable).ID;
                            traderSell.Assets.Items.Remove(asset);
                            traderBuy.Assets.Items.Add(asset);
                            // Removing orders from the lists inside the loops works only because
                            // the method returns right after.
                            ordersBuy.Remove(orderBuy);
                            ordersSell.Remove(orderSell);
                            return true;
                        }
                    }   // other asset IDs
                }
            }

            return false;
        }

        /// <summary>
        /// Calls TradeSingleAsset once for each pair of sell and buy groups with the same ID, so
        /// each pair produces at most one trade per call. The result is not used, and emptied
        /// groups stay in the lists.
        /// </summary>
        private bool TradeAssetOrders()
        {
            for (int i = 0; i < this.orderAssetsSell.Count; i++)
            {
                IOrders o = orderAssetsSell[i] as IOrders;
                for (int j = 0; j < this.orderAssetsBuy.Count; j++)
                {
                    IOrders oBuy = orderAssetsBuy[j] as IOrders;
                    if (oBuy.ID == o.ID)
                    {
                        this.TradeSingleAsset(oBuy, o);
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Processes all sell groups and then all buy groups. Each group is handled on its own; no
        /// sell group is matched against a buy group here.
        /// </summary>
        private bool TradeDepositOrders()
        {
            for (int i = 0; i < this.orderDepositSell.Count; i++)
            {
                IOrders o = orderDepositSell[i] as IOrders;
                this.TradeSingleDeposit(o);
            }
            for (int i = 0; i < this.orderDepositBuy.Count; i++)
            {
                IOrders o = orderDepositBuy[i] as IOrders;
                this.TradeSingleDeposit(o);

            }
            return true;
        }
        /// <summary>
        /// Adds a quote for the current day to every data class. Bonds are priced from an interest
        /// rate: the central bank rate of the current economy status when one applies, otherwise
        /// the bond's own rate. Other classes are quoted from their last traded price. AddOneDay
        /// calls this after TradeAll, so the day's trades come before the new quotes.
        /// </summary>
        private bool CreateNewQuotes()
        {
            for (int i = 0; i < this.portfolios.Items.Count; i++)
            {
                IPortfolio port = this.portfolios[i];
                for (int j = 0; j < port.DataItems.Count; j++)
                {
                    IDataItem dataItem = port.DataItems[j];
                    IDataClass dataClass = dataItem.DataClass;
                    if (dataClass.BondType == true) // interpolate, create yield curve
                    {
                        IEconomyStatus eCStat = this.EconomyStatus_Current;
                        if (eCStat == null)
                            dataClass.CreateNewQuote_Bond_FromInterestRate(this.date_Current, dataClass.BondInterestRate);
                        else
                            dataClass.CreateNewQuote_Bond_FromInterestRate(this.date_Current, eCStat.Percentage_InterestCB);

                    }
                    else
                        dataClass.CreateNewQuoteFromLastTradedPrice(this.date_Current);

                }
            }
            return true;
        }

        /// <summary>
        /// Lets each data class match its own share orders. Classes lacking either a buy or a sell
        /// order are skipped, since nothing could match.
        /// </summary>
        private bool TradeStockOrders()
        {
            for (int i = 0; i < this.portfolios.Items.Count; i++)
            {
                IPortfolio port = this.portfolios[i];
                for (int j = 0; j < port.DataItems.Count; j++)
                {
                    IDataItem dataItem = port.DataItems[j];
                    IDataClass dataClass = dataItem.DataClass;
                    if (dataClass.OrderStockSell.Count > 0 &&
                        dataClass.OrderStockBuy.Count > 0)
                        dataClass.TradeStockOrders();
                }
            }
            return true;
        }

        /// <summary>
        /// The order of the calls matters. Orders must be set from the trade systems before any
        /// matching. Assets are traded before deposits and shares, so money spent on an asset is no
        /// longer available to deposit or share trades on the same day. The individual results are
        /// ignored, and the method returns true.
        /// </summary>
        public bool TradeAll(int myDateIndex)
        {
            this.SetAllOrdersFromTradeSystems(myDateIndex);
            this.TradeAssetOrders();
            this.TradeDepositOrders();
            this.TradeStockOrders();
            return true;
        }

        /// <summary>
        /// Null until CreateStatusReportBase runs, which AddStatusReportItem does on its first
        /// call.
        /// </summary>
        public System.Data.DataTable StatusReport
        { get { return this.statusReport; } }

        #endregion

        #region functions outside of context

        /// <summary>
        /// Hands each asset to its owner by OwnerID. The economy's own ID goes to this economy; any
        /// other ID goes to the first trader with that ID. Assets whose owner is not found are not
        /// added anywhere, and existing lists are appended to, not replaced.
        /// </summary>
        public bool SetAssetsToTraders(IAssets ass)
        {
            for (int i = 0; i < ass.Items.Count; i++)
            {
                IAsset asset = ass.Items[i] as IAsset;
                if (asset.OwnerID == this.iD)
                {
                    this.assets.Items.Add(asset);
                }
                else
                {
                    for (int j = 0; j < this.traders.Items.Count; j++)
                    {
                        ITrader tr = this.traders.Items[j] as ITrader;
                        if (asset.OwnerID == tr.ID)
                        {
                            tr.Assets.Items.Add(asset);
                            break;
                        }
                    }
                }
            }
            return true;
        }

        bool SetStockOrdersToShares()
        {
            this.SetStockOrdersToShares(this.orderStocks);
            return true;
        }
        /// <summary>
        /// Checks each share buy order against the trader's money before passing it on, and
        /// reserved amounts add up per trader. With 1000 in money, a buy of 60 at 10 reserves 600.
        /// A following buy of 50 at 10 would reach 1100, so it is rolled back and rejected, while a
        /// later buy of 30 at 10 fits at 900. Sell orders go to the data class without any check,
        /// and orders whose data class is not found are skipped.
        /// </summary>
        private bool SetStockOrdersToShares(IOrders orders)
        {

            for (int i = 0; i < this.traders.Items.Count; i++)
            {
                ITrader tr = this.traders.Items[i] as ITrader;
                tr.ShareBuyOrderValue = 0.0; // needed as ordervalue will be added up !
            }
            for (int j = 0; j < orders.Count; j++)
            {
                IOrder ord = orders[j] as IOrder;
                IDataClass dClass = this.portfolios.GetDataClassByID(ord.ID);
                Debug.Assert(dClass != null);
                if (dClass != null)
                {

                    if (ord.OrderType == OrderType.BuyOpen || ord.OrderType == OrderType.BuyClose)
                    {
                        ITrader trader = GetTraderByID(ord.TraderID);
                        if (trader == null)
                        {
                            Debug.Assert(trader != null, "Trader is not known ... " + ord.TraderID);
                            MessageBox.Show("Could not add share order : " + ord.ID + " - for trader " + ord.TraderID + " - not enough money ");
                            break;
                        }
                        else
                            trader.ShareBuyOrderValue += ord.Bid * ord.NumberOfItems;
                        if (trader.ShareBuyOrderValue > trader.Money_Current)
                        {
                            trader.ShareBuyOrderValue -= ord.Bid * ord.NumberOfItems;
                            MessageBox.Show("Could not add share order : " + ord.ID + " - for trader " + trader.ID + " - not enough money ");
                        }
                        else
                        {
                            dClass.OrderStockBuy.Add(ord);   // no new OrderStocks(IOrders) needed; 
                        }
                    }
                    else
                    {
                        dClass.OrderStockSell.Add(ord);
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Distributes deposits the same way SetAssetsToTraders distributes assets: by OwnerID to
        /// the economy or to the first matching trader. Unmatched deposits are left out.
        /// </summary>
        public bool SetDepositsToTraders(IDeposits ass)
        {
            for (int i = 0; i < ass.Items.Count; i++)
            {
                IDeposit asset = ass.Items[i] as IDeposit;
                if (asset.OwnerID == this.iD)
                {
                    this.deposits.Items.Add(asset);
                }
                else
                {
                    for (int j = 0; j < this.traders.Items.Count; j++)
                    {
                        ITrader tr = this.traders.Items[j] as ITrader;
                        if (asset.OwnerID == tr.ID)
                        {
                            tr.Deposits.Items.Add(asset);
                            break;
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Asks each trader in the list to create its orders from its trade systems for the given
        /// index and the current date. The loop covers only the traders list, not the economy
        /// itself.
        /// </summary>
        public bool SetAllOrdersFromTradeSystems(int myDateIndex)
        {
            for (int i = 0; i < this.traders.Items.Count; i++)
            {
                ITrader tr = this.traders.Items[i] as ITrader;
                tr.SetMyOrdersFromTradeSystems(myDateIndex, this.date_Current, false);
            }
            return true;
        }

        /// <summary>
        /// Prepares indicators for the four trade system slots of every trader in the list, not of
        /// the economy itself.
        /// </summary>
        public bool FirstInitIndicators_All()
        {
            for (int i = 0; i < this.traders.Items.Count; i++)
            {
                ITrader tr = this.traders.Items[i] as ITrader;
                TradeEconomy.FirstInitIndicators(tr);
            }
            return true;
        }
        /// <summary>
        /// Appends one row of values for the current day. Columns 0 and 1 hold the index and date.
        /// Blocks of five columns (total, money, assets, deposits, shares) follow at 2 + block * 5:
        /// block 0 holds the overall sums, block 1 the economy and block j + 2 trader j, so with
        /// two traders, trader 1 fills columns 17 to 21. The columns are fixed when the table is
        /// created; if traders are added later, the write goes past them, the exception is caught
        /// and false is returned.
        /// </summary>
        public bool AddStatusReportItem()
        {
            try
            {
                if (this.StatusReport == null) this.CreateStatusReportBase();
                DataRow drNew = this.statusReport.NewRow();
                int i = 0;
                drNew[0 + i * 5] = " ";
                drNew[1 + i * 5] = this.date_Current;
                drNew[2 + i * 5] = this.Overall_Value_Total;  // Traders total value
                drNew[3 + i * 5] = this.Overall_Money_Current;  // money
                drNew[4 + i * 5] = this.Overall_Value_Assets;  // assets
                drNew[5 + i * 5] = this.Overall_Value_Deposits;  // Deposits
                drNew[6 + i * 5] = this.Overall_Value_Shares;

                // Block 1 fills columns 7 to 11 with the economy's own values. Index and date are
                // written only once per row.
                i = 1;							// This trader !
                drNew[2 + i * 5] = this.Value_Total;  // Traders total value
                drNew[3 + i * 5] = this.money_Current;
                drNew[4 + i * 5] = this.Value_Assets;
                drNew[5 + i * 5] = this.Value_Deposits;
                drNew[6 + i * 5] = this.Value_Shares;

                for (int j = 0; j < this.traders.Items.Count; j++)
                {
                    ITrader trD = this.traders.Items[j] as ITrader;
                    drNew[2 + (j + 2) * 5] = trD.Value_Total;  // Traders total value
                    drNew[3 + (j + 2) * 5] = trD.Money_Current;
                    drNew[4 + (j + 2) * 5] = trD.Value_Assets;
                    drNew[5 + (j + 2) * 5] = trD.Value_Deposits;
                    drNew[6 + (j + 2) * 5] = trD.Value_Shares;


                }
                this.statusReport.Rows.Add(drNew);
                return true;
            }
            catch (Exception e)
            { Debug.Assert(false, "Error adding status report item: " + e.Message); return false; }
        }
        public bool AddOrderBookItem()
        {
            try
            {
                if (this.orderBookTable == null) this.CreateOrderBookBase();
                DataRow drNew = this.statusReport.NewRow();
                int i = 0;
                drNew[0 + i * 5] = " ";
                drNew[1 + i * 5] = this.date_Current;
                drNew[2 + i * 5] = this.Overall_Value_Total;  // Traders total value
                drNew[3 + i * 5] = this.Overall_Money_Current;  // money
                drNew[4 + i * 5] = this.Overall_Value_Assets;  // assets
                drNew[5 + i * 5] = this.Overall_Value_Deposits;  // Deposits
                drNew[6 + i * 5] = this.Overall_Value_Shares;

                i = 1;							// This trader !
                drNew[2 + i * 5] = this.Value_Total;  // Traders total value
                drNew[3 + i * 5] = this.money_Current;
                drNew[4 + i * 5] = this.Value_Assets;
                drNew[5 + i * 5] = this.Value_Deposits;
                drNew[6 + i * 5] = this.Value_Shares;
                this.orderBookTable.Rows.Add(drNew);

                return true;
            }
            catch (Exception e)
            { Debug.Assert(false, "Error adding orderbook item: " + e.Message); return false; }
        }

        /// <summary>
        /// Resets the economy to a blank state from factories: the fixed ID, zero initial money, a
        /// profile and traders from their factories, and a default set of portfolios. Dates, order
        /// lists, deposits, assets and reports are not touched.
        /// </summary>
        public bool Empty_All()
        {
            string me = tradeEconomyName;
            this.iD = me;
            this.Money_Initial = 0;
            TradeEconomyProfileFactory expF = new TradeEconomyProfileFactory();
            this.TradeEconomyProfile = (ITradeEconomyProfile)expF.StockObjectBase;
            TradersFactory tradersF = new TradersFactory();
            this.traders = tradersF.StockObjectBase as ITraders;
            PortfoliosFactory portsF = new PortfoliosFactory();
            portsF.Create_Default();
            portsF.Portfolios.Create_Default();
            this.portfolios = portsF.Portfolios;
            return true;
        }
        /// <summary>
        /// Runs one simulated day. The date and index move first, so every later step sees the new
        /// day. The economy's bond orders are set before TradeAll, new quotes follow the trades,
        /// and the status row comes last to record the values after trading.
        /// </summary>
        public bool AddOneDay()
        {
            DateTime newDate = this.Date_Current.AddDays(1.0);
            this.Date_Current = newDate;
            this.dateIndex++;
            SetTradeOrdersForEconomyBunds();
            this.TradeAll(dateIndex);
            this.CreateNewQuotes();
            this.AddStatusReportItem();
            return true;
        }

        /// <summary>
        /// Sorts each order by type into the stock list or into per-ID asset or deposit lists. It
        /// then distributes the stock orders to the share data classes. orderStocks is cleared
        /// first, so a second call hands out only its own stock orders.
        /// </summary>
        public bool CreateOrderColections(IOrders orderCollection)
        {
            orderStocks.Clear();
            for (int i = 0; i < orderCollection.Count; i++)
            {
                IOrder ord = orderCollection[i] as IOrder;
                switch (ord.OrderType)
                {
                    case OrderType.BuyOpen:
                    case OrderType.BuyClose:
                    case OrderType.SellOpen:
                    case OrderType.SellClose:
                        orderStocks.Add(ord);
                        break;
                    // Asset groups receive both kinds of asset orders. OfferCBonds joins the buy
                    // lists and IssueCBBondsSell joins the sell lists, so TradeSingleAsset matches
                    // central bank bonds alongside other assets with the same ID.
                    case OrderType.IssueAssetSellBuy:
                        AddOrder(orderAssetsBuy, ord);
                        break;
                    case OrderType.IssueAssetSellSell:
                        AddOrder(orderAssetsSell, ord);
                        break;
                    // Trader deposit orders and bank deposit orders share the deposit lists;
                    // TradeSingleDeposit tells them apart by OrderType.
                    case OrderType.IssueTraderDepositBuy:
                        AddOrder(orderDepositBuy, ord);
                        break;
                    case OrderType.IssueTraderDepositSell:
                        AddOrder(orderDepositSell, ord);
                        break;
                    case OrderType.OfferCBonds:
                        AddOrder(orderAssetsBuy, ord);
                        break;
                    case OrderType.IssueCBBondsSell:
                        AddOrder(orderAssetsSell, ord);
                        break;
                    case OrderType.IssueBankDepositBuy:
                        AddOrder(orderDepositBuy, ord);
                        break;
                    case OrderType.IssueBankDepositSell:
                        AddOrder(orderDepositSell, ord);
                        break;
                    // An order of any other type is reported in a message box and dropped.
                    default:
                        MessageBox.Show("Order type not set !");
                        break;
                }
            }
            // Share orders reach the data classes only here, after all orders have been sorted.
            SetStockOrdersToShares();
            return true;
        }
        /// <summary>
        /// Adds the order to the group whose ID equals the order's ID, or creates such a group at
        /// the end of the list. It returns true when an existing group took the order and false
        /// when a new group was made. The search over the groups is linear.
        /// </summary>
        private static bool AddOrder(ArrayList arrListIn, IOrder myOrder)
        {
            string ord_ID = myOrder.ID;
            for (int i = 0; i < arrListIn.Count; i++)
            {
                IOrders os = arrListIn[i] as IOrders;
                if (os.ID == ord_ID)
                {
                    os.Add(myOrder);
                    return true;
                }
            }
            IOrders newS = new Orders();
            newS.ID = ord_ID;
            newS.Add(myOrder);
            arrListIn.Add(newS);
            return false;
        }

        /// <summary>
        /// Creates the report table with Index, Date and five numbered columns per block, one block
        /// each for the overall sums, the economy and every current trader. With three traders that
        /// gives 25 columns named 0 to 24, 27 in all. Columns added by name hold strings, so the
        /// numbers written later are stored as text. Two header rows follow: the block names
        /// (Overall, the economy, each trader ID) and the labels of the five values.
        /// </summary>
        public void CreateStatusReportBase()
        {
            this.statusReport = new DataTable("StatusReport");
            statusReport.Columns.Add("Index");
            statusReport.Columns.Add("Date");
            int columnIndex = -1;
            for (int i = 0; i < this.traders.Items.Count + 2; i++)
            {
                for (int j = 0; j < 5; j++)
                {
                    columnIndex++;
                    string colName = columnIndex.ToString();
                    statusReport.Columns.Add(colName);
                }
            }
            DataRow drOne = statusReport.NewRow();
            drOne[0] = " "; drOne[1] = " ";
            drOne[2] = "Overall";
            drOne[7] = tradeEconomyName;
            for (int i = 0; i < this.traders.Items.Count; i++)
            {
                ITrader tr = this.traders.Items[i] as ITrader;
                // Each trader's name goes above the first column of its block, at 2 + (i + 2) * 5,
                // matching the positions AddStatusReportItem writes.
                drOne[2 + (i + 2) * 5] = tr.ID;
            }
            statusReport.Rows.Add(drOne);
            drOne = statusReport.NewRow();
            drOne[0] = " "; drOne[1] = "Date";
            for (int i = 0; i < this.traders.Items.Count + 2; i++)
            {
                drOne[2 + i * 5] = "Total";
                drOne[3 + i * 5] = "Money";
                drOne[4 + i * 5] = "Assets";
                drOne[5 + i * 5] = "Deposits";
                drOne[6 + i * 5] = "Shares";
            }
            statusReport.Rows.Add(drOne);
        }
        public void CreateOrderBookBase()
        {
            this.orderBookTable = new DataTable("OrderBook");
            orderBookTable.Columns.Add("DataClassID");
            orderBookTable.Columns.Add("TraderID");
            orderBookTable.Columns.Add("DateOrder");
            orderBookTable.Columns.Add("DateDue");
            orderBookTable.Columns.Add("NumberOfItems");
            orderBookTable.Columns.Add("Bid");
            orderBookTable.Columns.Add("OrderType");
        }

        #region "sum functions"

        /// <summary>
        /// The economy's money plus the money of every trader. With no traders it is the economy's
        /// own money.
        /// </summary>
        [XmlIgnoreAttribute]
        public double Overall_Money_Current
        {
            get
            {
                double tMoney = this.money_Current;
                if (this.traders == null || this.traders.Items.Count == 0) return tMoney;
                for (int i = 0; i < this.traders.Items.Count; i++)
                {
                    ITrader tr = this.traders.Items[i] as ITrader;
                    tMoney += tr.Money_Current;
                }
                return tMoney;
            }
        }


        /// <summary>
        /// The economy's asset value plus that of every trader.
        /// </summary>
        [XmlIgnoreAttribute]
        public double Overall_Value_Assets
        {
            get
            {
                double retVal = this.Value_Assets;
                if (this.traders == null || this.traders.Items.Count == 0) return retVal;
                for (int i = 0; i < this.traders.Items.Count; i++)
                {
                    ITrader tr = this.traders.Items[i] as ITrader;
                    retVal += tr.Value_Assets;
                }
                return retVal;
            }
        }


        /// <summary>
        /// The economy's deposit value plus that of every trader.
        /// </summary>
        [XmlIgnoreAttribute]
        public double Overall_Value_Deposits
        {
            get
            {
                double retVal = this.Value_Deposits;
                if (this.traders == null || this.traders.Items.Count == 0) return retVal;
                for (int i = 0; i < this.traders.Items.Count; i++)
                {
                    ITrader tr = this.traders.Items[i] as ITrader;
                    retVal += tr.Value_Deposits;
                }
                return retVal;
            }
        }

        /// <summary>
        /// Adds the four overall sums. Each of them walks the trader list again, so every call
        /// makes four passes over the traders.
        /// </summary>
        [XmlIgnoreAttribute]
        public double Overall_Value_Total
        {
            get
            {
                double retVal = this.Overall_Value_Shares + this.Overall_Value_Deposits +
                       this.Overall_Value_Assets + this.Overall_Money_Current;
                return retVal;
            }
        }


        /// <summary>
        /// The economy's share value plus that of every trader.
        /// </summary>
        [XmlIgnoreAttribute]
        public double Overall_Value_Shares
        {
            get
            {
                double retVal = this.Value_Shares;
                if (this.traders == null || this.traders.Items.Count == 0) return retVal;
                for (int i = 0; i < this.traders.Items.Count; i++)
                {
                    ITrader tr = this.traders.Items[i] as ITrader;
                    retVal += tr.Value_Shares;
                }
                return retVal;
            }
        }

        #endregion "sum functions"


        /// <summary>
        /// Returns the data class of the first data item with the given ID across all portfolios of
        /// the context economy, or null when none matches.
        /// </summary>
        public static IDataClass GetShareByID(string name)
        {
            ITradeEconomy tradeEconomy = CStock.ProgramContext.Instance.TradeEconomy;
            for (int i = 0; i < tradeEconomy.Portfolios.Items.Count; i++)
            {
                IPortfolio port = tradeEconomy.Portfolios.Items[i] as IPortfolio;
                for (int j = 0; j < port.DataItems.Count; j++)
                {
                    IDataItem dataItem = port.DataItems[j] as DataItem;
                    if ((dataItem as IXMLSerializable).ID == name)
                    {
                        return dataItem.DataClass;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Makes sure a share's indicator list includes every indicator a trade system needs. The
        /// portfolio and the share come from the trade system's IDs. Each indicator returned by
        /// UpdateForTradeSystem is added when it is not yet in the list, and the list is assigned
        /// back. A missing trade system returns false, while a missing portfolio or share fails the
        /// assert but still returns true.
        /// </summary>
        private static bool InitInds(ITradeSystem ts)
        {
            if (ts == null) return false;
            IPortfolio port = TradeEconomy.GetPortfolioByID(ts.PortfolioID);
            Debug.Assert(port != null, "Portfolio is not there ");


            if (port != null)
            {
                IDataClass dClass = port.GetShareByID(ts.ShareID);
                Debug.Assert(dClass != null, "Portfolio is not there ");
                if (dClass != null)
                {
                    IIndicators indsFromOneIndParam = CIndicators.Indicators.UpdateForTradeSystem(false, dClass, ts);
                    if (indsFromOneIndParam != null)
                    {
                        for (int i = 0; i < indsFromOneIndParam.Count; i++)
                        {
                            IIndicator indOne = indsFromOneIndParam[i];
                            IIndicators indsOfClass = dClass.IndicatorsUnchecked;
                            if (!indsOfClass.Contains(indOne))
                            {
                                indsOfClass.Add(indOne);
                            }
                            dClass.IndicatorsJustGetEm = indsOfClass;
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Runs InitInds for each of the four trade system slots. Empty slots are passed as null
        /// and skipped there.
        /// </summary>
        static bool FirstInitIndicators(ITrader myTrader)
        {
            ITradeSystem ts = myTrader.TradeSystem1;
            InitInds(ts);
            ts = myTrader.TradeSystem2;
            InitInds(ts);
            ts = myTrader.TradeSystem3;
            InitInds(ts);
            ts = myTrader.TradeSystem4;
            InitInds(ts);


            return true;
        }

        /// <summary>
        /// Loads lazily: the first get on a null collection creates one and reads it from storage.
        /// EconomyStatus_Current and Serialize use the field directly, so they see nothing until
        /// this getter or a setter has run.
        /// </summary>
        [XmlIgnoreAttribute]
        public IEconomyStatusCollection EconomyStatusCollection
        {
            get
            {
                if (this.economyStatusCollection == null)
                {
                    this.economyStatusCollection = new EconomyStatusCollection();
                    this.economyStatusCollection.DeSerialize();
                }
                return this.economyStatusCollection;
            }
            set
            {
                this.economyStatusCollection = value;
            }
        }
        /// <summary>
        /// Array view used for XML. Setting it replaces the collection with a new one holding the
        /// elements. Getting it copies the items into an array, or returns null when no collection
        /// is set.
        /// </summary>
        [XmlIgnoreAttribute]
        public EconomyStatus[] EconomyStatusArray
        {
            set
            {
                this.economyStatusCollection = new EconomyStatusCollection();
                for (int j = 0; j < value.Length; j++)
                {
                    EconomyStatus iw = value[j];
                    economyStatusCollection.Items.Add(iw);
                }
            }
            get
            {
                if (this.economyStatusCollection != null)
                {
                    EconomyStatusCollection tS = economyStatusCollection as EconomyStatusCollection;
                    return (EconomyStatus[])tS.Items.ToArray(typeof(EconomyStatus));
                }
                else return null;
            }
        }

        /// <summary>
        /// Finds the first portfolio whose Name is exactly Bonds, case included. Without one, the
        /// economy sets no bond orders.
        /// </summary>
        IPortfolio GetBondsPortfolio()
        {
            for (int i = 0; i < this.portfolios.Items.Count; i++)
            {
                IPortfolio port = this.portfolios.Items[i] as IPortfolio;
                if ((port as IXMLSerializable).Name == "Bonds")
                {
                    return port;
                }
            }
            return null;
        }

        /// <summary>
        /// Sets the economy's own orders for each bond in the Bonds portfolio. Each bond's order
        /// lists are first replaced with empty ones, so earlier orders on these classes are
        /// dropped. The bond's yield is compared with the latest value of its central bank interest
        /// indicator, and the difference decides between a sell and a buy at the current quote
        /// adjusted by the margins. Buy quantities use the economy's money: Convert.ToInt32 rounds
        /// Money_Current / bid to the nearest integer, ties to even, so 1000 at a bid of 300 gives
        /// 3 and 1000 at 400 gives 2.
        /// </summary>
        public bool SetTradeOrdersForEconomyBunds()
        {
            IPortfolio portF = this.GetBondsPortfolio();
            if (portF == null) return false;
            for (int i = 0; i < portF.DataItems.Count; i++)
            {
                IDataItem bond = portF.DataItems[i];
                IDataClass dClass = bond.DataClass;
                dClass.OrderStockBuy = (IOrders)new Orders();
                dClass.OrderStockSell = (IOrders)new Orders();

                double quoteCurrent = dClass.QuoteCurrent;
                IIndicator indInterestCB = dClass.IndicatorsChecked["InterestCB_2"];
                double recentInterestCBValue = indInterestCB.ValuesFloat[indInterestCB.ValuesFloat.Count - 1];
                double bondYield = dClass.BondYield;
                // The difference is given in percent of the bond's yield. A yield of 5 against a
                // rate of 4 gives (5 - 4) * 100 / 5 = 20, which is a buy with zero margins; a
                // yield of 4 against 5 gives -25, which is a sell. A zero yield makes the result
                // infinite or NaN, and NaN passes neither test, so no margin order is set.
                double diffToInterestRate = (bondYield - recentInterestCBValue) * 100 / bondYield; // percentage of realYield of bond
                double bid;
                int number;
                if (diffToInterestRate <= this.marginInterestSell)
                {
                    bid = quoteCurrent * (1.0 - this.marginBidSell);
                    this.CreateNewOrder("SELL", bid, bond.Number, dClass);
                }
                else if (diffToInterestRate >= this.marginInterestBuy)
                {
                    bid = quoteCurrent * (1.0 + this.marginBidBuy);
                    number = System.Convert.ToInt32(this.Money_Current / bid);
                    this.CreateNewOrder("BUY", bid, number, dClass);
                }
                // EconomyStatus_Current returns null while no status is loaded; then only the
                // margin-based order above is set. These orders come in addition to it, so one
                // bond can receive two orders in a single day.
                if (this.EconomyStatus_Current != null && this.EconomyStatus_Current.BondsSell == true) // offer to sell cbond
                {
                    bid = quoteCurrent;
                    this.CreateNewOrder("SELL", bid, bond.Number, dClass);
                }
                if (this.EconomyStatus_Current != null && this.EconomyStatus_Current.BondsBuy == true)
                {
                    bid = quoteCurrent;
                    number = System.Convert.ToInt32(this.Money_Current / bid);
                    this.CreateNewOrder("BUY", bid, number, dClass);
                }
            }
            return true;
        }

        [XmlIgnoreAttribute]
        public INewsCollection NewsCollection
        {
            get { return this.newsCollection; }
            set { this.newsCollection = value; }
        }

        public string ExcelFileName
        {
            get { return excelFileName; }
            set { excelFileName = value; }
        }

        /// <summary>
        /// Array view of the news used for XML. Setting it replaces the collection and adds each
        /// element cast to News. Getting it returns null rather than an empty array when there is
        /// no news, and also when copying fails.
        /// </summary>
        public News[] NewsArray
        {
            set
            {
                this.newsCollection = new NewsCollection();
                for (int j = 0; j < value.Length; j++)
                {
                    object iw = value[j];
                    News ele = iw as News;
                    newsCollection.Items.Add(ele);
                }
            }
            get
            {
                try
                {
                    if (this.newsCollection != null && this.newsCollection.Items != null && this.newsCollection.Items.Count > 0)
                    {
                        NewsCollection tS = newsCollection as NewsCollection;
                        return (News[])tS.Items.ToArray(typeof(News));
                    }
                }
                catch (Exception e) { Debug.Assert(false, "Error getting news " + e.Message); return null; }

                return null;
            }
        }

        /// <summary>
        /// Creates numberOfDays random daily quotes for every share and saves each share
        /// afterwards. If quotes already exist, the random walk continues from the last close
        /// instead of PriceFirst, and the dates from the day after the last quote.
        /// </summary>
        public bool CreateShareData_FromDateStart(int numberOfDays)
        {
            for (int i = 0; i < this.portfolios.Items.Count; i++)
            {
                IPortfolio port = this.portfolios[i];
                for (int j = 0; j < port.DataItems.Count; j++)
                {
                    IDataClass dClass = port.DataItems[j].DataClass;
                    IDataItem dItem = port.DataItems[j];
                    double startPrice = dItem.PriceFirst;
                    DateTime startDate = this.date_Start; //would be identical
                    // Starting one day early lets the first AddDays in the loop land on
                    // date_Start. For a date_Start of Jan 1 and three days, the quotes are dated
                    // Jan 1, 2 and 3, with weekends included.
                    DateTime currDate = this.date_Start.AddDays(-1.0);
                    if (dClass.QuoteCollection != null && dClass.QuoteCollection.Count > 0)
                    { // if we already have quotes make sure that we start after the last ones
                        // When quotes already exist, the walk continues from the last close, and
                        // the first new quote is dated the day after the last one.
                        startPrice = dClass.QuoteCollection[dClass.QuoteCollection.Count - 1].CLOSEc;
                        startDate = dClass.QuoteCollection[dClass.QuoteCollection.Count - 1].DATE;
                        currDate = startDate;
                    }
                    for (int k = 0; k < numberOfDays; k++)
                    {
                        currDate = currDate.AddDays(1.0);
                        // startPrice is passed by reference, so whatever value the call leaves in
                        // it is carried into the next day's quote.
                        DataClassFactory.Create_Quote_Random(dClass, ref startPrice, currDate, 2.0);

                    }
                    // Each data class is written once, after all of its new quotes have been made.
                    dClass.Serialize();
                }
            }
            return true;
        }
        #endregion


    }
}

/*
 * Creates a trader with ID "Default" and fills it with test data: a trade system built for the
 * trader's ID, one generated portfolio and a new order list. AddDefaultPortfolio and
 * AddDefaultSystem can also be called on their own, and DeSerialize re-points the typed field at
 * the reloaded trader.
 */
using CUtil;

namespace CStock
{
	using CTrader = CStock.Trader ;
	/// <summary>
	/// Summary description for TraderFactory.
	/// </summary>
	public class TraderFactory : Factory, ITraderFactory
	{
		private ITrader trader;

		public TraderFactory()
		{
			this.trader = new CTrader();
            this.trader.ID = "Default" ; 
			this.stockObjectBase = this.trader as StockObjectBase;
		}

        public override bool Create_TestData()
        {
            base.Create_TestData();

            // Create a trade system for this trader
            TradeSystemFactory tsF = new TradeSystemFactory() ;
            // The trade system is created under the trader's ID before its own test data is added.
            tsF.Create(this.trader.ID);
            tsF.Create_TestData();
            // add a default portfolio
            AddDefaultPortfolio();
            // refill lists
            this.trader.Orders = new Orders();

            // store trade system
            this.trader.TradeSimulation.TradeSystem = tsF.StockObjectBase as ITradeSystem;

            return true;
        }

        /// <summary>
        /// Replaces any existing portfolios with a single new one, whose ID is the trader ID
        /// followed by a generated string, and selects it.
        /// </summary>
        public bool AddDefaultPortfolio()
        {
            // add a sample portfolio
            this.trader.Portfolios = new Portfolios();
            IPortfolio port = new Portfolio();
            PasswordGenerator pG = new PasswordGenerator(false);
            string id2 = pG.Generate();
            port.ID = this.trader.ID + id2;
            this.trader.Portfolios.Items.Add(port );
            // get it back
            this.trader.Portfolio_Selected = port ;
            return true;
        }

        public bool AddDefaultSystem()
        {
            // Create a trade system for this trader
            TradeSystemFactory tsF = new TradeSystemFactory();
            tsF.Create(this.trader.ID);
            // Same as the system step in Create_TestData, but without test data.
            this.trader.TradeSimulation.TradeSystem = tsF.StockObjectBase as ITradeSystem;
            return true;
        }

        public override bool DeSerialize()
        {

            if (base.DeSerialize() == true)
            {
                this.trader = this.stockObjectBase as ITrader;
                return true;
            }
            return false;
        }

	}
}

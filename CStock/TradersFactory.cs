/*
 * Builds a Traders collection with ID "Default", fills it with test traders that share a starting
 * sum, and keeps the typed traders field in step after deserialization.
 */
using System;
using CUtil;
using System.Xml.Serialization;

namespace CStock
{
    public class TradersFactory : Factory, ITradersFactory
    {
        ITraders traders;
        public ITraders Traders
        {
            get
            {
                return this.traders;
            }
        }

        public TradersFactory()
            :base()
        {
            this.traders = new Traders();
            this.traders.ID = "Default";
            
            this.stockObjectBase = this.traders as StockObjectBase;
        }

        public virtual bool Create_TestData(string id)
        {
            this.stockObjectBase.ID = id;
            
            return this.Create_TestData();
        }
        public override bool Create_TestData()
        {
            double moneyStart = 100000;
            int number = 1;
            // The default test setup is a single trader starting with 100000.
            return this.Create_TestData(moneyStart, number);
        }

        public bool Create_TestData(double moneyStart, int number)
        {
            if (number < 1)
                return false;
            double moneyLeft = moneyStart;
            // Example with 100000 and 2 traders: each part is 50000. If the random draws are 20000
            // and 30000, 50000 is left over, each trader gets 25000 more, and the starting amounts
            // become 45000 and 55000, which together give 100000.
            double moneyPart = moneyLeft / number;
            for (int i = 0; i < number; i++)
            {
                ITradeSystem ts = new TradeSystem();
                int moneyTrader = Convert.ToInt32(RandomGenerator.Random(1, Convert.ToInt32(moneyPart)));
                moneyLeft -= moneyTrader;
                TraderFactory factory = new TraderFactory();
                factory.Create_Default();
                ITrader t = factory.StockObjectBase as ITrader;
                t.TradeSimulation.TradeSystem = ts;
                t.Money_Initial = moneyTrader;
                t.Money_Current = moneyTrader;
                traders.Add(t);
            }
            moneyPart = moneyLeft / number;
            for (int i = 0; i < number; i++)
            {
                // Indexes 0..number-1 refer to the traders just added only when the collection was
                // empty before this call.
                ITrader t = traders[i];
                t.Money_Initial = t.Money_Initial + moneyPart;
                t.Money_Current = t.Money_Initial;
            }
            return true;
        }

        public override bool DeSerialize()
        {
            if (base.DeSerialize())
            {
                // Refreshes the typed field, because the base DeSerialize may replace
                // stockObjectBase.
                this.traders = this.stockObjectBase as ITraders;
                return true;
            }
            return false;
        }
    }
}

/*
 * Builds or reloads a trade economy, filling it step by step from sub-factories. Create_Default
 * and Create_TestData set the economy's money, then build a profile, traders and portfolios, and
 * select the first portfolio; Create sets the ID and then runs the test-data path. The private
 * tradeEconomy field and the inherited stockObjectBase refer to the same object, and DeSerialize
 * realigns them after a reload. CreateMoneyCollection splits an amount into random parts, and
 * Evaluate_Economy values the shares and totals the traders' money.
 */
using System;
using System.Collections;
using System.Diagnostics;
using CUtil;

namespace CStock
{
	/// <summary>
	/// Factory for a trade economy
	/// </summary>
	public class TradeEconomyFactory : Factory, ITradeEconomyFactory
	{
		/// <summary>
		/// Typed view of the object held in the inherited stockObjectBase.
		/// </summary>
		private ITradeEconomy tradeEconomy  ;

		public TradeEconomyFactory()
		{
			this.tradeEconomy = new TradeEconomy() ;
			// Registers the economy with the base factory, so its default, test-data and
			// serialization steps work on the same object.
			this.stockObjectBase = this.tradeEconomy as StockObjectBase;
		}

        public override bool Create_Default()
        {
            string id = "CentralBank";
            this.tradeEconomy.ID = id;

            // test data 
            base.Create_Default();
            // Set after base.Create_Default, so the starting amount equals whatever money the base
            // step left in place.
            this.tradeEconomy.Money_Initial = this.tradeEconomy.Money_Current;

            // profile
            TradeEconomyProfileFactory tepF = new TradeEconomyProfileFactory();
            tepF.Create_Default();
            this.tradeEconomy.TradeEconomyProfile = (ITradeEconomyProfile)tepF.StockObjectBase;

            // create traders
            TradersFactory trF = new TradersFactory();
            trF.Create_Default();
            this.tradeEconomy.Traders = trF.StockObjectBase as ITraders;

            // create portfolios with shares
            PortfoliosFactory pF = new PortfoliosFactory();
            pF.Create_Default();
            // Calls Create_Default on the portfolios collection too, after the factory's own
            // Create_Default.
            pF.Portfolios.Create_Default();
            this.tradeEconomy.Portfolios = pF.Portfolios;
            // Selects the first portfolio, so the collection must hold at least one.
            this.tradeEconomy.Portfolio_Selected = this.tradeEconomy.Portfolios[0];

            this.tradeEconomy.EconomyStatusCollection = new EconomyStatusCollection();
            this.tradeEconomy.EconomyStatusCollection.CreateDefault();

            return true;
        }

		public override bool Create(string id)
		{
			ITradeEconomy te = this.stockObjectBase as TradeEconomy ;
			te.ID = id ;
			// Creation by ID is the test-data path with the economy renamed first.
			return Create_TestData() ;
		}

        public override bool Create_TestData()
		{
            // test data 
			base.Create_TestData();
            // Fixed starting money of one million, also recorded as the initial amount.
            this.tradeEconomy.Money_Current = 1000000d;
            this.tradeEconomy.Money_Initial = this.tradeEconomy.Money_Current;
            // Passed to the portfolios' test-data step together with the initial money and the
            // profile's share count.
            int randomPort = 200;

            // profile
			TradeEconomyProfileFactory tepF = new TradeEconomyProfileFactory() ;
			tepF.Create_TestData(this.tradeEconomy.ID);
			this.tradeEconomy.TradeEconomyProfile = (ITradeEconomyProfile)tepF.StockObjectBase ;
                        
            // create traders
            TradersFactory trF = new TradersFactory();
            trF.Create_TestData( this.tradeEconomy.ID );
            this.tradeEconomy.Traders = trF.StockObjectBase as ITraders;
            
            // create portfolios with shares
            PortfoliosFactory pF = new PortfoliosFactory();
            pF.Create_TestData();
            // Needs the profile built above, because its Number_Shares sizes the portfolios' test
            // data.
            pF.Portfolios.Create_TestData( this.tradeEconomy.Money_Initial, this.tradeEconomy.TradeEconomyProfile.Number_Shares, randomPort );
            this.tradeEconomy.Portfolios = pF.Portfolios;
            this.tradeEconomy.Portfolio_Selected = this.tradeEconomy.Portfolios[0] ;

            return true;
		}

        /// <summary>
        /// Divide the money amount into few equal parts with sum equals money
        /// </summary>
        /// <param name="money"></param>
        /// <returns></returns>
        public ArrayList CreateMoneyCollection( double money , int numberOfItems )
        {
            // Draws numberOfItems random amounts between the bounds 1 and twice the mean share,
            // then trims any overshoot. With zero items no draw happens and the list comes back
            // empty.
            ArrayList maList = new ArrayList( );
            double actMean = money / numberOfItems;
            double next = 0 ;
            double mDelta = money;

            for (int i = 0; i < numberOfItems; i++)
            {
                next = Convert.ToDouble(RandomGenerator.Random(1, Convert.ToInt32(actMean * 2.0)));
                // mDelta tracks how much of money is still unassigned; it turns negative when the
                // draws overshoot.
                mDelta = mDelta - next;
                maList.Add(next);
                Debug.WriteLine(i.ToString() + "  Random money = "+next.ToString() );
            }
            int count;
            double valueOld;
            double add;
            // An overshoot is taken equally from the items above the mean. Money 300 in 3 parts
            // gives a mean of 100; draws of 150, 180 and 90 sum to 420, so 120 is removed as 60
            // from each of the two items above 100, leaving 90, 120 and 90, which sum to 300. An
            // undershoot is left as it is.
            if (mDelta < 0)
            {
                mDelta = -mDelta;
                count = 0;
                for (int j = 0; j < numberOfItems; j++)
                {
                    valueOld = (double)maList[j];
                    if (valueOld > actMean)
                    {
                        count++;
                    }
                }
                // If no item lies above the mean, the overshoot is not removed.
                if (count > 0)
                {
                    add = mDelta / count;
                    for (int j = 0; j < numberOfItems; j++)
                    {
                        valueOld = (double)maList[j];
                        if (valueOld > actMean)
                        {
                            valueOld -= add;
                            maList[j] = valueOld;
                        }
                    }
                }
            }
            // Re-sums the list only for the debug output, comparing it with the economy's initial
            // money rather than with the money argument.
            mDelta = 0;
            for (int j = 0; j < numberOfItems; j++)
            {
                mDelta += (double)maList[j];
            }
            Debug.WriteLine("  Total money = " + mDelta.ToString()+"Compare to : " + this.tradeEconomy.Money_Initial.ToString() );
            mDelta = mDelta - this.tradeEconomy.Money_Initial;
            Debug.WriteLine("  Difference = " + mDelta.ToString());
            return maList;
        }

        /// <summary>
        /// Evaluate Value of Portfolios
        /// Money of Traders
        /// </summary>
        /// <returns></returns>
        public bool Evaluate_Economy()
        {
            // Values the shares in the economy's portfolios, then totals the traders' money;
            // returns true either way.
            this.tradeEconomy.Portfolios.Evaluate_Shares_Money();
            this.Evaluate_Traders_Money();
            return true;
        }

        /// <summary>
        /// Adds each trader's current money and the total value of each of that trader's
        /// portfolios; traders without portfolios contribute only their money.
        /// </summary>
        private double Evaluate_Traders_Money()
        {
            double myMoney = 0;
            for (int i = 0; i < this.tradeEconomy.Traders.Items.Count; i++)
            {
                ITrader mTrader = this.tradeEconomy.Traders[i];

                double profitMoney = mTrader.Money_Current;
                myMoney += profitMoney;
                if (mTrader.Portfolios != null && mTrader.Portfolios.Items.Count > 0)
                {
                    for (int j = 0; j < mTrader.Portfolios.Items.Count; j++)
                    {
                        double mVal = mTrader.Portfolios[j].Value_Total;
                        myMoney += mVal;
                    }
                }
            }
            Debug.WriteLine("Money Traders = " + myMoney);
            return myMoney;
        }


        public override bool DeSerialize()
        {
            if (base.DeSerialize() == true)
            {
                // Re-points the typed field at the object the base loaded; otherwise it would
                // still refer to the economy made in the constructor.
                this.tradeEconomy = this.stockObjectBase as ITradeEconomy;
                return true;
            }
            return false;
        }

	}
}

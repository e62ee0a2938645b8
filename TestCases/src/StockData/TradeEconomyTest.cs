using NUnit.Framework;
using CUtil ;
using CStock ;

namespace TestCases.StockData
{
	[TestFixture] public class TradeEconomyTest : ProgramContext_TestCases
	{
		ITradeEconomyFactory	tradeEconomyFactory ;


		[SetUp] public void TradeEconomyTestSetup()
		{
			tradeEconomyFactory = new TradeEconomyFactory() ;
		}

		[SetUp] public void Init()
		{
		}

		/// <summary>
		/// Order matters here: the test data is added on top of the default economy.
		/// </summary>
		[Test] public void TestInit()
		{
			tradeEconomyFactory.Create_Default() ;
			tradeEconomyFactory.Create_TestData() ;;
		}

		[Test] public void Create_Default()
		{
			tradeEconomyFactory.Create_Default() ;
			tradeEconomyFactory.Serialize() ;
		}

        [Test]
        public void Create_TestData()
        {
            tradeEconomyFactory.Create_Default();
            tradeEconomyFactory.Create_TestData();
            tradeEconomyFactory.Serialize();
        }

		/// <summary>
		/// Creates nothing first, so it evaluates the factory's new economy.
		/// </summary>
		[Test] public void TestEconomy()
		{
            Assert.IsTrue ( tradeEconomyFactory.Evaluate_Economy() ) ;
		}

		[Test] public void DeSerialize()
		{
			tradeEconomyFactory.DeSerialize() ;

		}

		[Test] public void Serialize()
		{
			tradeEconomyFactory.Create_Default() ;
			tradeEconomyFactory.Serialize() ;
		}

        [Test]
        public void Serialize_DefaultData()
        {
            // Saves the default economy together with the test data.
            TestInit();
            tradeEconomyFactory.Serialize();
        }

        [Test]
        public void RemoveAll()
        {
            Assert.IsTrue(tradeEconomyFactory.RemoveAll());
        }

        /// <summary>
        /// A day of an economy with a bond portfolio "Bonds" while no economy status is loaded:
        /// the bond still gets the day's quote (from its own interest rate).
        /// </summary>
        [Test]
        public void AddOneDay_BondsWithoutStatus()
        {
            tradeEconomyFactory.Create_TestData();
            ITradeEconomy te = tradeEconomyFactory.StockObjectBase as ITradeEconomy;
            programContext.TradeEconomy = te;
            EconomyStatus status = new EconomyStatus();
            status.Date = new System.DateTime(2019, 12, 1);
            status.Percentage_InterestCB = 3.0;
            te.EconomyStatusCollection = new EconomyStatusCollection();
            te.EconomyStatusCollection.Items.Add(status);
            IDataClass bond = TestCases.Indicators.IndicatorJobsTest.NewShare("Bond", 20, i => 90 + i * 0.1);
            bond.BondType = true;
            bond.BondInterestRate = 5.0;
            // one instance for all shares, kept with the values of the share it last served:
            // saved here so that the bond's indicator list holds it
            Assert.IsTrue(bond.CreateIndicator("InterestCB_2").Serialize());
            Portfolio bonds = new Portfolio();
            bonds.ID = "Bonds";
            bonds.DataItems.Add(bond.Parent as IDataItem, bonds);
            te.Portfolios.Items.Add(bonds);
            te.EconomyStatusCollection = null;

            Assert.IsTrue(te.AddOneDay());
            Assert.AreEqual(21, bond.QuoteCollection.Count);
        }

        /// <summary>
        /// A central bank bond offered to a buyer without money stays with its seller, owner
        /// included.
        /// </summary>
        [Test]
        public void AddOneDay_BondBuyerWithoutMoney()
        {
            tradeEconomyFactory.Create_TestData();
            ITradeEconomy te = tradeEconomyFactory.StockObjectBase as ITradeEconomy;
            programContext.TradeEconomy = te;
            ITrader seller = te;
            ITrader buyer = te.Traders[0];
            buyer.Money_Current = 0;
            Asset bond = new Asset();
            bond.ID = "CBBond";
            bond.OwnerID = seller.ID;
            seller.Assets.Items.Add(bond);
            Orders orders = new Orders();
            orders.Add(new Order { ID = bond.ID, TraderID = seller.ID, OrderType = OrderType.IssueCBBondsSell, NumberOfItems = 1, Bid = 100 });
            orders.Add(new Order { ID = bond.ID, TraderID = buyer.ID, OrderType = OrderType.OfferCBonds, NumberOfItems = 1, Bid = 100 });
            Assert.IsTrue(te.CreateOrderColections(orders));

            Assert.IsTrue(te.AddOneDay());
            Assert.IsTrue(seller.Assets.Items.Contains(bond));
            Assert.AreEqual(seller.ID, bond.OwnerID);
            Assert.AreEqual(0, buyer.Money_Current);
        }

        /// <summary>
        /// Orders handed in on a second day: the share's book gets only that day's stock order on
        /// top of the first day's, and a deposit order whose ID no trader owns is skipped.
        /// </summary>
        [Test]
        public void CreateOrderColections_SecondDay()
        {
            tradeEconomyFactory.Create_TestData();
            ITradeEconomy te = tradeEconomyFactory.StockObjectBase as ITradeEconomy;
            programContext.TradeEconomy = te;
            ITrader buyer = te.Traders[0];
            buyer.Money_Current = 1000;
            IDataClass dc = te.Portfolios[0].DataItems[0].DataClass;
            int count = dc.OrderStockBuy.Count;
            for (int day = 1; day <= 2; day++)
            {
                Orders orders = new Orders();
                orders.Add(new Order { ID = dc.ID, TraderID = buyer.ID, OrderType = OrderType.BuyOpen, NumberOfItems = 1, Bid = 10 });
                if (day == 2)
                    orders.Add(new Order { ID = "NoSuchDeposit", TraderID = buyer.ID, OrderType = OrderType.IssueTraderDepositBuy, NumberOfItems = 1, Bid = 1 });
                Assert.IsTrue(te.CreateOrderColections(orders));
                Assert.AreEqual(count + day, dc.OrderStockBuy.Count);
                Assert.IsTrue(te.AddOneDay());
            }
            Assert.AreEqual(1000, buyer.Money_Current);
        }

        /// <summary>
        /// Random share data for a share that has quotes already goes on after its last quote.
        /// </summary>
        [Test]
        public void CreateShareData_AfterLastQuote()
        {
            tradeEconomyFactory.Create_TestData();
            ITradeEconomy te = tradeEconomyFactory.StockObjectBase as ITradeEconomy;
            IDataClass dc = te.Portfolios[0].DataItems[0].DataClass;
            int count = dc.QuoteCollection.Count;
            System.DateTime last = dc.QuoteCollection[count - 1].DATE;
            te.Date_Start = dc.QuoteCollection[0].DATE;
            Assert.IsTrue(te.CreateShareData_FromDateStart(3));
            Assert.AreEqual(count + 3, dc.QuoteCollection.Count);
            Assert.AreEqual(last.AddDays(3), dc.QuoteCollection[count + 2].DATE);
        }
	}

}

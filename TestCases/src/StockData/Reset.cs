/*
 * Clears the stored portfolios, traders, trade economies, data classes, data items and trade
 * systems, one factory's RemoveAll per test, and each call must return true. The class doesn't
 * derive from ProgramContext_TestCases, so none of that fixture's per-test folder setup and
 * cleanup runs around these tests.
 */
namespace TestCases.StockData
{
    using NUnit.Framework;

    using CStock;

    [TestFixture]
    public class Reset
    {
        #region Fields

        protected IProgramContext programContext;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Contructor for testing applications.Instances the programContext.
        /// No Serialization/Deserialization
        /// </summary>
        public Reset()
        {
            // Runs once per fixture instance and creates no test data, unlike the base fixture's
            // SetUp, which calls Create_TestData.
            ProgramFactory programFactory = new ProgramFactory();
            this.programContext = programFactory.StockObjectBase as ProgramContext;
        }

        #endregion

        #region Public Methods and Operators

        [Test]
        public void Remove_Portfolios()
        {
            PortfolioFactory factory = new PortfolioFactory();
            // Each test builds its own factory, so the tests share no factory state.
            Assert.IsTrue(factory.RemoveAll());
        }

        [Test]
        public void Remove_Traders()
        {
            TraderFactory factory = new TraderFactory();
            Assert.IsTrue(factory.RemoveAll());
        }

        [Test]
        public void Remove_TradeEconomy()
        {
            TradeEconomyFactory factory = new TradeEconomyFactory();
            Assert.IsTrue(factory.RemoveAll());
        }

        [Test]
        public void Remove_DataClasses()
        {
            DataClassFactory factory = new DataClassFactory();
            Assert.IsTrue(factory.RemoveAll());
        }

        [Test]
        public void Remove_DataItems()
        {
            DataItemFactory factory = new DataItemFactory();
            Assert.IsTrue(factory.RemoveAll());
        }

        [Test]
        public void Remove_TradeSystems()
        {
            TradeSystemFactory factory = new TradeSystemFactory();
            Assert.IsTrue(factory.RemoveAll());
        }

        [Test]
        public void Remove_TradeSystem()
        {
            TradeSystemFactory factory = new TradeSystemFactory();
            Assert.IsTrue(factory.RemoveAll());
        }

        #endregion
    }
}

/*
 * Tests the trade economy profile factory on a profile named EconomyTest made in SetUp. The tests
 * store it, fill it with test data and then store it, or store it and read it back, and each call
 * must return true. The base fixture gives each test its own data folder.
 */
namespace TestCases.StockData
{
    using CStock;

    using NUnit.Framework;

    [TestFixture]
    public class TraderEconomyProfileTest : ProgramContext_TestCases
    {
        #region Constants

        private const string profileName = "EconomyTest";

        #endregion

        #region Fields

        private ITradeEconomyProfileFactory tradeEconomyProfileFactory;
        #endregion

        #region Public Methods

        [SetUp]
        public void TraderEconomyProfileTest_Setup()
        {
            this.tradeEconomyProfileFactory = new TradeEconomyProfileFactory();
            // A fresh profile is created before each test; DeSerialize stores it before reading it
            // back.
            this.tradeEconomyProfileFactory.Create(profileName);
        }

       [Test]
        public void TradeSystem_Create_And_Save()
        {
            // Stores the profile as SetUp created it, with no test data.
            Assert.IsTrue(this.tradeEconomyProfileFactory.Serialize());
        }

        [Test]
        public void Create_Save_TestData()
        {
            // Test data must be created successfully before the profile is stored.
            Assert.IsTrue(this.tradeEconomyProfileFactory.Create_TestData());
            Assert.IsTrue(this.tradeEconomyProfileFactory.Serialize());
        }
       
        [Test]
        public void DeSerialize()
        {
            Assert.IsTrue(this.tradeEconomyProfileFactory.Serialize());
            Assert.IsTrue(this.tradeEconomyProfileFactory.DeSerialize());
        }

        #endregion
    }
}

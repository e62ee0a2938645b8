namespace TestCases.StockData
{
    using CStock;

    using NUnit.Framework;

    /// <summary>
    /// Test class for <see cref="FinancialData"/>
    /// </summary>
    [TestFixture]
    public class FinancialDataTest : ProgramContext_TestCases
    {
        #region Public Methods and Operators

        /// <summary>
        /// Declared but not used; the data item ID below is set separately.
        /// </summary>
        private const string shareName = "TestCaseShare";

        private IFinancialData financialData;

        /// <summary>
        /// Builds the data before each test, in the test's data folder.
        /// </summary>
        [SetUp]
        public void FinancialDataTestSetup()
        {
            this.InitData();
        }

        public void InitData()
        {
            IDataItem item = new DataItem();
            item.ID = "Siemens12345";
            this.financialData = new FinancialData(item);
        }

        [Test]
        public void Save()
        {
            // Only checks that Serialize does not throw; nothing is read back.
            this.financialData.Serialize();
        }

        #endregion
    }
}

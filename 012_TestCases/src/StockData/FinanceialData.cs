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
        /// Initializes a new instance of the <see cref="FinancialDataTest"/> class.
        /// </summary>
        public FinancialDataTest()
        {
            // The constructor builds the data, so it is created once per fixture instance, not
            // once per test.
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

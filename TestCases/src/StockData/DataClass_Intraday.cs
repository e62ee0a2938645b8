namespace TestCases.StockData
{
    using CStock;

    using NUnit.Framework;

    /// <summary>
    /// Test class for <see cref="DataClassDaily"/>
    /// </summary>
    [TestFixture]
    public class DataClass_IntradayTest : ProgramContext_TestCases
    {
        #region Public Methods and Operators

        private const string shareName = "TestCaseShare";

        private IDataClassFactory dataClassFactory;

        /// <summary>
        /// The factory and its ID are set before each test, in the test's data folder.
        /// </summary>
        [SetUp]
        public void DataClass_IntradayTestSetup()
        {
            this.dataClassFactory = new DataClassFactory();
            this.dataClassFactory.StockObjectBase.ID = shareName;
        }

        public IDataClassFactory DataClassFactory
        {
            get
            {
                return this.dataClassFactory;
            }
        }

        [Test]
        public void Create_Intraday_Serialize()
        {
            // The intraday quotes must exist before they can be serialized, so Create_Intraday
            // runs first.
            this.Create_Intraday();
            // The "as" cast gives null if the default object is not a daily data class, and the
            // Serialize call would then throw.
            IDataClassDaily dataClassDaily = this.dataClassFactory.StockObjectBase as IDataClassDaily;
            dataClassDaily.DataClassIntraday.Serialize();
        }

        /// <summary>
        /// Creates a DataClass with sample intraday quotes.
        /// </summary>
        [Test]
        public void Create_Intraday()
        {
            this.dataClassFactory.Create_Default();
            DataClassDaily dataClassDaily = this.dataClassFactory.StockObjectBase as DataClassDaily;
            dataClassDaily.ID = shareName;

            // Sample intraday quotes are generated around a mean of 55 with a standard deviation
            // of 0.1.
            double meanValue = 55;
            double standardDeviation = .1f;
            int nrOfReadingDivider = 20;
            ((DataClassFactory)this.dataClassFactory).Create_SampleQuotes_Intraday(meanValue, standardDeviation, nrOfReadingDivider);
        }

        [Test]
        public void Save()
        {
            // Serializes whatever the factory holds at this point, which depends on whether an
            // earlier test filled it.
            this.dataClassFactory.Serialize();
        }

        [Test]
        public void DeSerialize_TestCaseShare()
        {
            // The ID is reset first because deserializing looks up the stored object by this ID;
            // the object is stored first, so that there is one to read.
            this.dataClassFactory.StockObjectBase.ID = shareName;
            this.dataClassFactory.Serialize();
            Assert.IsTrue(this.dataClassFactory.DeSerialize());
        }

        #endregion
    }
}

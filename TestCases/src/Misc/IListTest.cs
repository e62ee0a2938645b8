/*
 * Checks that a ListQuotes holding two quotes with closes 1 and 2 converts to a non-empty array.
 */
namespace TestCases.Misc
{
    using CStock;

    using NUnit.Framework;

    [TestFixture]
    public class IListTest
    {
        #region Fields

        /// <summary>
        /// Set inside the test itself, not in SetUp, which is empty like TearDown.
        /// </summary>
        private ListQuotes quotes;

        #endregion

        #region Constructors and Destructors

        public IListTest()
        {
       }

        #endregion

        #region Public Methods

        [Test]
        public void TestIList()
        {
            this.quotes = new ListQuotes();
            IQuote quote = new Quote();
            quote.CLOSEc = 1;
            this.quotes.Add(quote);
            quote = new Quote();
            quote.CLOSEc = 2;
            this.quotes.Add(quote);
            if (this.quotes != null && this.quotes.Count > 0)
            {
                IQuote[] iquotes = this.quotes.ToArray();
                // For a one-dimensional array, GetLength(0) is its length.
                Assert.IsTrue(iquotes.GetLength(0) > 0);
            }
        }

        [SetUp]
        public void Init()
        {
        }

        [TearDown]
        public void Destroy()
        {
        }

        #endregion
    }
}

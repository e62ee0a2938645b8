/*
 * Builds one news item dated now with yield change 4.3, ties it to the ID Test taken from a new
 * data class factory, and serializes it without checking anything.
 */
namespace TestCases.StockData
{
    using System;

    using CStock;

    using NUnit.Framework;

    [TestFixture]
    public class NewsTest : ProgramContext_TestCases
    {
        #region Public Methods and Operators

        [Test]
        public void CreateNews_Serialize()
        {
            DataClassFactory dataClassFactory = new DataClassFactory();
            dataClassFactory.StockObjectBase.ID = "Test";
            INews news = new News();
            news.Date = DateTime.Now;
            news.YieldChange = 4.3f;
            news.AssetID = dataClassFactory.StockObjectBase.ID;
            news.Serialize();
        }

        #endregion
    }
}

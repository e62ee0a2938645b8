/*
 * Contract for a collection of portfolios: typed lookup by index or ID, finding data items and
 * data classes by ID, adding and removing data items, valuing held shares overall or at a date,
 * and building default or test data.
 */
namespace CStock
{
    public interface IPortfolios : CStock.IStockObjectCollection
    {
        CStock.IDataClass GetShareByID(System.String name);
        bool RemoveDataItem(CStock.IDataItem myDataItem);
        bool AddDataItem(CStock.IDataItem myDataItem);
        /// <summary>
        /// Returns IPortfolio in place of the object-typed indexers of IStockObjectCollection; the
        /// string indexer is read-only.
        /// </summary>
        CStock.IPortfolio this[int index] { get; set; }
        CStock.IPortfolio this[string myID] { get; }
        CStock.IDataItem GetDataItemByID(string myId);
        CStock.IDataClass GetDataClassByID(string myId);
        int IndexOf(object obj);
        int Evaluate_NumberOfShares();
        double Evaluate_Shares_Money();
        double Evaluate_Shares_Money(System.DateTime date);
        bool Create_TestData();
        bool Create_Default();
        bool Create_TestData(double moneyEconomy, int number, int numberOfShareValues);
    }
}

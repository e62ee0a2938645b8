/*
 * Extends the share-details grid contract; its redeclared ShowPortfolio hides the inherited one,
 * though one public method satisfies both.
 */
namespace CStock
{
    public interface IGridStockData : IGridShareDetails, IGrid, IContextProvider
    {
        void ShowPortfolio(IPortfolio port);
    }
}

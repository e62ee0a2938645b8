/*
 * Declares a grid contract that also provides context and can show a given portfolio.
 */
namespace CStock
{
    public interface IGridShareDetails : IGrid, IContextProvider
    {
        void ShowPortfolio(IPortfolio port);
    }
}

using System.Windows.Forms;

namespace CStock
{
	/// <summary>
	/// The interface for a grid to view intraday stuff.
	/// </summary>
	public interface IGridIntraday : IGrid, IContextProvider
	{
		/// <summary>
		///  The grid shows the various targeted quantities.
		/// </summary>
		bool FillPortfolioGrid(IPortfolio port);
	}
}

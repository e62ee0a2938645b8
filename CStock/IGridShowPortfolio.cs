using System.Windows.Forms;

namespace CStock
{
	/// <summary>
	/// Spezial grid class implements output grid for protfolios.
	/// </summary>
	public interface IGridShowPortfolio : IGrid, IContextProvider
	{
		#region Methods/functions

		/// <summary>
		/// The grid shows the various targeted quantities.
		/// </summary>
		void ShowPortfolio(IPortfolio port);

		#endregion
	}
}

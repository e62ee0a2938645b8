using EForms;

namespace GalriNix
{
	/// <summary>
	/// Tree node of a portfolio in the main window's trees; ImageType names the image indexes
	/// the trees use for portfolio and share nodes.
	/// </summary>
	public class PortfolioTreeNode
	{
		/// <summary>
		/// Index of the node's picture in the tree's image list: a portfolio node uses 0 and a
		/// share node 2 when created (see TreeViewStockBase), the next index when expanded.
		/// </summary>
		public enum ImageType
		{
			PORTFOLIO_CLOSED = 0,
			PORTFOLIO_OPEN = 1,
			SHARE_CLOSED = 2,
			SHARE_OPEN = 3
		}
	}
}

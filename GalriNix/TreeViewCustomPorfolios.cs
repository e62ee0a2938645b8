using System.Windows.Forms;
using EForms;
using CStock;
using CUtil;

namespace GalriNix {
	/// <summary>
	/// Tree view listing the custom portfolios.
	/// </summary>
	public class TreeViewCustomPorfolios : TreeViewStock, ITreeViewStock
	{
		/// <summary>
		/// Adds no behaviour of its own; the custom mode is chosen by calling InitTree(false).
		/// </summary>
		public TreeViewCustomPorfolios()
		{
		}
	}
}

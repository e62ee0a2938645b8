using System.Windows.Forms;

namespace GalriNix
{
	/// <summary>
	/// ListView base of the main window's lists (ListViewIntraday): a detail list whose rows are
	/// selected as a whole, with grid lines between the cells.
	/// </summary>
	public class ListViewWithEnum : ListView
	{
		/// <summary>
		/// Shows the items as rows of columns.
		/// </summary>
		public ListViewWithEnum()
		{
			this.View = System.Windows.Forms.View.Details;
			this.FullRowSelect = true;
			this.GridLines = true;
		}
	}
}

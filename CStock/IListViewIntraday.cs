namespace CStock
{
	/// <summary>
	/// Interface class for the intraday quote viewer
	/// </summary>
	public interface IListViewIntraday
	{
		/// <summary>
		/// Update the shown quotes
		/// </summary>
		void UpdateQuotes();
	}
}

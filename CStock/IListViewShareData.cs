using System.Windows.Forms;
using CUtil;

namespace CStock
{
	/// <summary>
	/// Interface class for quote viewer
	/// </summary>
	public interface IListViewShareData
	{
		/// <summary>
		/// Public function to set the quotes.
		/// For new internal values.
		/// </summary>
		/// <param name="ohlc">Open, High, Low, Close</param>
		void FillQuotes(IListQuotes ohlc);
		
		/// <summary>
		/// Set all indicators which have been checked by the user.
		/// </summary>
		void FillSelectedIndicators(IDataItem dataClass, bool intraday);
	}
}

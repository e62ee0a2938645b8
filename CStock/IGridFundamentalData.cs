using System.Collections.Generic;
using System.Windows.Forms;

namespace CStock
{
	/// <summary>
	/// The interface for a grid to view fundamental data and comparisons to the industrie.
	/// </summary>
	public interface IGridFundamentalData : IGrid, IContextProvider
	{
		#region Methods/functions

		/// <summary>
		///  Show fundamental Data
		/// </summary>
		void ShowFundamentalData(IList<IFundamentalData> list);	
		
		
		#endregion
	}
}

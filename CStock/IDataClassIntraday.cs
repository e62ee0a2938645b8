using System.Collections;
using CUtil;

namespace CStock
{
	/// <summary>
	/// Interface to Data class
	/// </summary>
	public interface IDataClassIntraday : IDataProvider, IStockObjectBase, IXMLSerializable
	{
		/// <summary>				Reset the parent data provider</summary>
		void ResetParent(IDataProvider dc);
        /// <summary>
        /// The argument is passed by ref, so the implementation can replace the caller's object
        /// with the deserialized one.
        /// </summary>
        bool DeserializeCurrentIntraday(ref object o);
        /// <summary>
        /// Lists the intraday files that can be read.
        /// </summary>
        ArrayList GetAllAvailableIntradayFiles();
	}
}

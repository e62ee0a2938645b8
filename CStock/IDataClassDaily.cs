using CUtil;

namespace CStock
{
	/// <summary>
	/// Interface to Data class
	/// </summary>
	public interface IDataClassDaily : IDataClass, IDataProvider, IStockObjectBase, IXMLSerializable
	{
		/// <summary>
		/// Parent data class
		/// </summary>
		IDataClassIntraday DataClassIntraday {get; set;}
	}
}

using CUtil;

namespace CStock
{
	/// <summary>
	/// Collection of deposits.
	/// </summary>
	public interface IDeposits : IStockObjectCollection, IXMLSerializable
	{
		/// <summary>
		/// Get indexed deposit
		/// </summary>
		IDeposit this[int index] {get; set;}

		/// <summary>
		/// Get deposit by key
		/// </summary>
		IDeposit this[string myID] {get;}
	}
}

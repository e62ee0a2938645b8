/*
 * Declares a collection of IEconomyStatus entries, reached by position or id, with CreateDefault
 * and a typed Clone.
 */
using CUtil;

namespace CStock
{
	/// <summary>
	/// Collection of economy states.
	/// </summary>
	public interface IEconomyStatusCollection : IStockObjectCollection, IXMLSerializable
	{
		void CreateDefault();

		IEconomyStatus this[int index] {get; set;}

		IEconomyStatus this[string myID] {get;}

		IEconomyStatusCollection Clone();
	}
}

using System.Collections;

namespace CStock
{
	/// <summary>
	/// Interface specification for data classes
	/// </summary>
	public interface IDataClasses : System.Collections.IList
	{
		/// <summary>
		/// Returns the index at which the object was stored, as IList.Add does.
		/// </summary>
		int Add(object obj);
		
		/// <summary>
		/// Indexer with name
		/// </summary>
		IDataClass this[string myID] {get;}
	}
}

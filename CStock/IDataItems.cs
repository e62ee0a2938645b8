using System;
using CUtil;

namespace CStock
{
	/// <summary>
	/// Interface of IDataItems, the stock collection class
	/// </summary>
	public interface IDataItems : IStockObjectCollection, IXMLSerializable
	{
		/// <summary>
		/// Add a data item to this collection
		/// </summary>
		int Add(IDataItem obj, IPortfolio port);
			
		
		/// <summary>
		/// Remove a data item
		/// </summary>
		void Remove			(IDataItem obj);
		
			
		
		/// <summary>
		/// Indexer with int
		/// </summary>
		IDataItem this[int index] {get;set;}
		
		
		/// <summary>
		/// Index
		/// </summary>
		int IndexOf(object obj);
		
			
		/// <summary>
		/// Indexer with name
		/// </summary>
		IDataItem this[string myID] {get;set;}
		
		/// <summary>
		/// Get DataItem per symbol
		/// </summary>
		IDataItem DataItemPerSymbol(string mysymbol);
		
	
		/// <summary>				Number of Data items</summary>				
		new int Count {get;}
	}
}

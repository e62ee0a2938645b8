using System;
using System.Collections;

namespace CStock
{
	/// <summary>
	/// Collection of trading orders
	/// </summary>
	public interface IOrders : IList
	{
		/// <summary>
		/// Sort the orders by their bid
		/// </summary>
		bool SortAfterBid();

		/// <summary>
		/// Returns the index at which the order was stored.
		/// </summary>
		int Add(object obj);

		/// <summary>
		/// Indexer with name
		/// </summary>
		IOrder this[string myID] {get;}

		/// <summary>
		/// Value of all orders for a specified date
		/// </summary>
		double Value_Orders(DateTime dateCurrent);

		/// <summary>
		/// Identifier of this order collection.
		/// </summary>
		string ID {get; set;}
	}
}

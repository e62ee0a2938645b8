using System;
using CUtil;

namespace CStock
{
	/// <summary>
	/// Interface for trading orders. 
	/// This interface is implemented in the TradeSystem and a access opportunity
	/// is given to the Stock class. Order for BUY/SELL, time, volume, specails
	/// of the order-process.
	/// </summary>
	public interface IOrder : IStockObjectBase, IXMLSerializable
	{
		#region Interface Implementation
		#region ---Interface IOrder---		
		#region ---Public Properties---
		
		
		/// <summary>
		/// The trader id, who makes this order.
		/// </summary>
		string TraderID{get; set;}
		
		
		/// <summary>
		/// Date of order, set by trading system 
		/// </summary>
		DateTime DateOrder {get; set;}
		/// <summary>
		/// Datetime of execution, may to equal to order, if
		/// order is opened
		/// </summary>
		DateTime DateDue {get; set;}
		
		
		/// <summary>
		/// How many items we wish to trade.
		/// If not available, not operatable for Stock class.
		/// </summary>
		int NumberOfItems {get; set;}

		
		/// <summary>
		/// Get order value like bond_value for a specified date.
		/// </summary>
		double GetOrderValue(DateTime dateCurrent);
		
		
		/// <summary>
		/// OrderType.Buy or OrderType.Sell.
		/// </summary>
		OrderType OrderType {get; set;}

				
		/// <summary>				Bid for this trade</summary>				
		double Bid {get;set;}


		/// <summary>				Name of the indicator sorting the bid</summary>				
		string BidOnIndicator {get; set;}

		
		/// <summary>				Value of the indicator on the date of DateOrder</summary>				
		double BidOnIndicatorValue {get; set;}

		#endregion
		#endregion

		#endregion
	}
}

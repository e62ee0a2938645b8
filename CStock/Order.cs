using System;
using System.Xml.Serialization;

namespace CStock
{
	/// <summary>
	/// A trading order of a trader: buy or sell (OrderType) a number of items of the share,
	/// asset or deposit with the ID of the order at a bid, ordered at DateOrder and due at
	/// DateDue.
	/// </summary>
	[XmlRoot()]
	public class Order : StockObjectBase, IOrder
	{
		private string traderID;
		private DateTime dateOrder;
		private DateTime dateDue;
		private int numberOfItems;
		private OrderType orderType;
		private double bid;
		private string bidOnIndicator;
		private double bidOnIndicatorValue;

		/// <summary>
		/// Creates an empty order.
		/// </summary>
		public Order() : base()
		{
		}

		/// <summary>The trader who makes this order</summary>
		public string TraderID
		{
			get { return this.traderID; }
			set { this.traderID = value; }
		}

		/// <summary>Date of the order</summary>
		public DateTime DateOrder
		{
			get { return this.dateOrder; }
			set { this.dateOrder = value; }
		}

		/// <summary>Date the order is due</summary>
		public DateTime DateDue
		{
			get { return this.dateDue; }
			set { this.dateDue = value; }
		}

		/// <summary>Number of items to trade</summary>
		public int NumberOfItems
		{
			get { return this.numberOfItems; }
			set { this.numberOfItems = value; }
		}

		/// <summary>Buy or sell, and what</summary>
		public OrderType OrderType
		{
			get { return this.orderType; }
			set { this.orderType = value; }
		}

		/// <summary>Bid (price of one item)</summary>
		public double Bid
		{
			get { return this.bid; }
			set { this.bid = value; }
		}

		/// <summary>Name of the indicator the bid follows</summary>
		public string BidOnIndicator
		{
			get { return this.bidOnIndicator; }
			set { this.bidOnIndicator = value; }
		}

		/// <summary>Value of the indicator at DateOrder</summary>
		public double BidOnIndicatorValue
		{
			get { return this.bidOnIndicatorValue; }
			set { this.bidOnIndicatorValue = value; }
		}

		/// <summary>
		/// Value of the order at the date: bid times number of items while the order is open
		/// (ordered on or before the date and not due before it), else 0.
		/// </summary>
		public double GetOrderValue(DateTime dateCurrent)
		{
			if (this.dateOrder != DateTime.MinValue && this.dateOrder.Date > dateCurrent.Date)
				return 0;
			if (this.dateDue != DateTime.MinValue && this.dateDue.Date < dateCurrent.Date)
				return 0;
			return this.bid * this.numberOfItems;
		}
	}
}

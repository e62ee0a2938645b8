/*
 * Holds a trader's orders as an ArrayList that accepts only Order instances. Lookup works by
 * position or by trader ID, SortAfterBid reorders the list by bid, and Value_Orders totals the
 * orders' values for a given date. Out-of-range index reads give null instead of throwing.
 */
using System;
using CUtil;
using System.Diagnostics;
using System.Collections;

namespace CStock
{
	public class Orders : ArrayList, IOrders
	{
		private string iD;

		public Orders()
		{
		}

        /// <summary>
        /// Linear scan that returns the first order whose TraderID matches, or null when none does.
        /// </summary>
        public IOrder this[string myID]
		{
			get
			{
				for (int i = 0; i < Count; i++)
				{
                    IOrder order = this[i];
                    if (order.TraderID == myID)
					{
						return order;
					}
				}
				return null;
			}
		}


        /// <summary>
        /// Reorders ascending by bid; the sorted list keys are the numeric bids, so order follows
        /// numeric comparison, e.g. 9 before 10.
        /// </summary>
        public bool SortAfterBid()
        {
            try
            {
                // Only distinct bids become keys, so each bid value appears once in ascending
                // order. Equal bids keep their original relative order. For example, bids 10, 9,
                // 10 give keys 9, 10 and the final order is the 9-bid order, then both 10-bid
                // orders as they stood.
                SortedList sortedList = new SortedList();
                for (int b = 0; b < Count; b++ )
                {
                    object value = this[b].Bid;
                    if (!sortedList.ContainsValue(value))
                        sortedList.Add(value, value);
                }
                ArrayList arrayList = new ArrayList();
                IList r = sortedList.GetValueList();
                for (int b = 0; b < r.Count; b++)
                {
                    double t = Convert.ToDouble(r[b]);
                    for (int i = 0; i < Count; i++)
                    {
                        if (t == this[i].Bid)
                            arrayList.Add(this[i]);
                    }
                }
                // Refilling goes through the overridden Add, so every element must still be an
                // Order.
                this.Clear();
                for (int b = 0; b < arrayList.Count; b++)
                {
                    this.Add(arrayList[b]);
                }
                return true;
            }
            catch (Exception e)
            {
                Debug.Assert(false, "Error sorting array list", e.Message);
            }

            return false;
        }

		#region IDataBaseItemCollection Member

		/// <summary>
		/// Indexes outside 0..Count-1 read as null, and writes to them are ignored, so callers must
		/// check the result for null.
		/// </summary>
		public new IOrder this[int index]
		{
			get
			{
				try
				{
					if (index >= 0 && index < base.Count)
					{
						System.Object obj = base[index];
						return obj as IOrder;
					}
					return null;
				}
				catch
				{
					Debug.Assert(false, "error getting IOrder");
					return null;
				}
			}
			set
			{
				if (index >= 0 && index < base.Count)
				{
					base[index] = value;
				}
			}
		}

		public string ID
		{
			get
			{
				return iD;
			}
			set
			{
				iD = value;
			}
		}

		#endregion

		#region IDataBaseItemCollection Members






		public override int Add(object obj)
		{
			try
			{
				// A non-Order argument throws InvalidCastException, which is rethrown to the
				// caller.
				Order order = (Order)obj;
				if (Count == 0)
				{
					base.Add(order);
					return 0;
				}
				else
				{
					base.Add(order);
					return 0;
				}
			}
			catch (Exception e)
			{
				throw e;
			}
		}

		public override void Remove(Object obj)
		{
			Order order = (Order)obj;
			// Removing an order that is not in the list does nothing.
			if (Contains(order))
			{
				base.Remove(order);
			}
		}


		#endregion
		/// <summary>
		/// Adds up GetOrderValue for each order at the given date; an empty list gives 0.
		/// </summary>
		public double Value_Orders(DateTime dateCurrent)
		{
			double value = 0;
			for (int count = 0; count < this.Count; count++)
			{
				IOrder order = this[count];
				value += order.GetOrderValue(dateCurrent);
			}
			return value;
		}
	}
}

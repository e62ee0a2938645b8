/*
 * A list of QuoteBase values looked up by date; the lookups scan from the last entry backwards and
 * assume ascending DATE order.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;

namespace CStock
{
	public class ListQuotesBase : List<QuoteBase>, IListQuotesBase	
	{
		public ListQuotesBase()
		{
		}
		public void Add(IQuoteBase q)
		{
			base.Add(q as QuoteBase);
		}
		/// <summary>
		/// Gives the index of the last quote dated on or before dt; an empty list or a dt before
		/// the first quote gives -1.
		/// </summary>
		public int IndexOf(System.DateTime dt)
		{
			if (Count==0) return -1;
			int retVal=-1;
			IQuoteBase q=this[Count-1];
			if (dt < this[0].DATE) return -1;
			else
			{
				for (retVal = Count-1;retVal>-1;--retVal)
				{
					if (this[retVal].DATE <= dt)
					{
						return retVal;
					}
				}
			}
			return retVal;
		}
		/// <summary>
		/// IQuoteBase=ListQuoteElem[System.DateTime]: returns a IQuoteBase for the specific day dt
		/// </summary>
		new public IQuoteBase this [System.DateTime dt]
		{
			get
			{
				IQuoteBase tmp;
				if (Count<1) 
				{
					Debug.Assert(false, "Could not get quote array ");
					return null;
				}
				for (int i = this.Count-1;i>-1;--i)
				{
					tmp=this[i];
					if (this[i].DATE <= dt)
					{
						return tmp;
					}
				}
				// A dt before every quote gives the first quote here, where IndexOf gives -1.
				return this[0];
			}
			set
			{
				if (Count < 1) return;
				// Replaces every quote with exactly this DATE; no match changes nothing.
				for (int i = Count-1;i>-1;--i)
				{
					if (this[i].DATE == dt)
					{
						this[i]=value as QuoteBase;
					}
				}
			}
		}


	}
}

using System;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;

namespace CStock
{
	public class ListQuotes : List<Quote>, IListQuotes	
	{
		private object parent;
		public ListQuotes()
		{
		}
		public ListQuotes(object Myparent)
		{
			parent=Myparent;
		}
		public void Add(IQuote q)
		{
			base.Add(q as Quote);
		}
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
					#if DEBUG
					Debug.Assert(parent!=null, "Parent of quote is null");
					#endif
					if (parent == null)
					{
						return null;
					}
					GetQuotes();
				}
				if (Count<1) 
				{
					Debug.Assert(false, "Could not get quote array for " + parent.ToString());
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
				return this[0];
			}
			set
			{
				if (Count < 1) return;
				for (int i = Count-1;i>-1;--i)
				{
					if (this[i].DATE == dt)
					{
						this[i]=value as Quote;
					}
				}
			}
		}
		public void GetQuotes()
		{
			IDataClass data=parent as IDataClass;
			if (data!= null)
			{
				object obj = data;
				if (data.DeSerialize(ref obj))
				{
					// DeSerialize hands the object read back through obj
					data = obj as IDataClass;
					IListQuotes listQuote = data.QuoteCollection;
					for (int i=0;i<listQuote.Count;i++)
					{
						this.Add(data.QuoteCollection[i]);
					}
				}
			}

		}

	}
}

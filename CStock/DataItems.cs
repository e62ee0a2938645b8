using System;
using System.Xml.Serialization;
using System.Diagnostics;
using System.Windows.Forms;

using CUtil;


namespace CStock
{
	public class DataItems : StockObjectCollection, IDataItems
	{
		
		public DataItems()
		{
		}
		[XmlIgnore]
		public int Count
		{
			get 
			{
				return items.Count;
			}		
		}
		public int Add(IDataItem obj, IPortfolio parent)
		{
			#if DEBUG
			Debug.Assert(parent!=null,"parent portfolio of item to add is null " );
			#endif

			IDataItem data=obj as IDataItem;

			#if DEBUG
			Debug.Assert(data!=null,"data class to add in portfolio is null " );
			#endif

			data.Parent=parent;
			if (this.Items.Contains(data))
			{
				((StockObjectBase)data).Delete();
				data.ID = data.ID + "1";
			}
			this.Items.Add(data);
			return 0;
		}

		public void Remove(IDataItem obj)
		{
			IDataItem DataClass=obj as IDataItem;
			if (items.Contains(DataClass))
			{
				items.Remove(DataClass);
			}
			return;
		}

		public IDataItem DataItemPerSymbol(string mysymbol)
		{

			for (int i=0;i<Count;i++)
			{
				if (this[i].Symbol==mysymbol) return this[i];
			}
			return null;
		}

		public int IndexOf(object obj)
		{
			return items.IndexOf(obj);
		}


		#region Indexer
		public IDataItem this [string myID]
		{
			get 
			{
				for (int i=0;i< items.Count; i++)
				{
					IDataItem p=this[i] as IDataItem;
					if (p.DataClass.ID==myID) 
					{
						return p;
					}
				}
				return null;
			}
			set 			
			{
				for (int i=0;i<items.Count; i++)
				{
					IDataItem p=this[i] as IDataItem;
					if (p.DataClass.ID==myID) 
					{
						this[i]=value;
					}
				}
			}
		}

		public IDataItem this [int index]
		{
			get 
			{
				try
				{
					if (index < 0 || index >= items.Count)
					{
						return null;
					}
					object p=base[index];
					return p as IDataItem;

				}
				catch
				{
					Debug.Assert(false,"CPortfolios", "Error getting Portfolio");
				}
				return null;
			}
			set 			
			{
				if (index >= 0 && index < items.Count)
				{
					base[index] = value;
				}
			}
		}
		#endregion


	}
}

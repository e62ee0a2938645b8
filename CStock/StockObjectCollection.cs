using System.Collections;
using System.Xml.Serialization;
using CUtil;
using System;
namespace CStock
{
	///<summary>StockObjectCollection is a base collection class for stock objects.</summary>
	public class StockObjectCollection : StockObjectBase, IStockObjectCollection
	{
		[XmlIgnore]
		protected System.Collections.ArrayList items;
		/// <summary>Initializes a new instance of the StockObjectCollection class.</summary>
		public StockObjectCollection(IStockObjectBase myParent) : base()
		{ 
			this.parent = myParent;
			this.items = new System.Collections.ArrayList();
		}
		/// <summary>Initializes a new instance of the StockObjectCollection class.</summary>
		public StockObjectCollection() : base()
		{this.items = new System.Collections.ArrayList();}

		/// <summary>Gets or sets the items.</summary>
		/// <value>The items array</value>
		[XmlIgnore]
		public virtual System.Collections.ArrayList Items
		{
			get {return this.items;}
			set {this.items = value;}
		}
		/// <summary>Sorts the items.</summary>
		public void Sort()
		{
			// Sorting replaces the list, so callers holding the old Items reference keep the
			// unsorted list.
			this.items =  StockObjectBase.SortObjects(this.items);
		}
		/// <summary>Converts to array.</summary>
		/// <returns>stock object base array</returns>
		public StockObjectBase[] ToArray()
		{
			System.Collections.Generic.List<StockObjectBase> stockObjectBaseArray = new System.Collections.Generic.List<StockObjectBase>();
			foreach ( StockObjectBase item in items)
				stockObjectBaseArray.Add(item);
			return stockObjectBaseArray.ToArray();
		}
		/// <summary>Gets or sets the <see cref="System.Object"/> at the specified index.</summary>
		[XmlIgnore]
		public virtual object this[int index]
		{
			get 
			{
				// Past the end, the getter returns a boxed 0 rather than null, and the setter does
				// nothing. A negative index throws.
				if (this.items.Count>index)
				{return this.items[index];}
				else
				{return 0;}
			}
			set
			{
				if (this.items.Count>index)
				{ this.items[index]=value; }
			}
		}
		/// <summary>Gets the item by id string</summary>
		/// <value>stock item</value>
		[XmlIgnore]
		public virtual object this[string strID]
		{
			get 
			{
				// This is a linear, case-sensitive search that returns the first match. Every item
				// must be a StockObjectBase, or the ID access throws.
				for (int counter=0; counter<this.items.Count; counter++)
				{
					StockObjectBase stockObjBase = this.items[counter] as StockObjectBase;
					if (stockObjBase.ID == strID)
						return stockObjBase;
				}
				return null;
			}
		}
        /// <summary>Sorts the list.</summary>
        /// <param name="list">The list.</param>
        /// <returns>sorted list</returns>
		public static System.Collections.Generic.IList<IStockObjectBase> SortList(System.Collections.Generic.IList<IStockObjectBase> list)
		{
			try
			{
				// Unlike SortObjects, only one item per ID is kept. An item already stored is
				// skipped, while a different item with a duplicate or null ID throws.
				SortedList sortedNames = new SortedList();
                for (int counter = 0; counter < list.Count; counter++)
                {
                    IStockObjectBase item = list[counter];
					if (!sortedNames.ContainsValue(item))
						sortedNames.Add(item.ID,item);
				}
                // The caller's list is never modified. If the first loop fails, the original list
                // is returned.
                list = new System.Collections.Generic.List<IStockObjectBase>();
				for (int counter = 0; counter<sortedNames.Count; counter++)
				{
					IStockObjectBase item = sortedNames.GetByIndex(counter) as IStockObjectBase;
                    list.Add(item);
				}
			}
			catch(Exception ex)
			{
				System.Diagnostics.Debug.Assert(false,"Error sorting array list",ex.Message);
			}
            return list;
		}
		/// <summary>Saves every item of type T in the path its configuration gives it.</summary>
		/// <returns>false if one of them fails</returns>
		protected bool SerializeItems<T>() where T : class, IXMLSerializable
		{
			bool ok = true;
			for (int i = 0; i < this.items.Count; i++)
			{
				T item = this.items[i] as T;
				if (item == null)
					continue;
				item.ResetPathFromConfiguration();
				if (!item.Serialize())
					ok = false;
			}
			return ok;
		}
		/// <summary>Clears the items and reads every *.xml file of the path of the configuration
		/// as a T, sorted by the given key.</summary>
		protected void DeSerializeItems<T>(Func<T, IComparable> sortKey) where T : StockObjectBase, new()
		{
			this.items.Clear();
			this.ResetPathFromConfiguration();
			if (string.IsNullOrEmpty(this.path) || !System.IO.Directory.Exists(this.path))
				return;
			System.IO.FileInfo[] files = new System.IO.DirectoryInfo(this.path).GetFiles("*.xml");
			for (int i = 0; i < files.Length; i++)
			{
				string id = IOUtil.ExtractNameFromFileName(files[i].Name);
				if (string.IsNullOrEmpty(id))
					continue;
				T item = new T();
				item.ID = id;
				object obj = new T();
				if (item.DeSerialize(ref obj) && obj is T)
					this.items.Add(obj);
			}
			this.items.Sort(System.Collections.Generic.Comparer<object>.Create(
				delegate(object x, object y) { return sortKey((T)x).CompareTo(sortKey((T)y)); }));
		}
	}
}

using System;
using System.Diagnostics;
using System.IO;
using System.Xml.Serialization;
using System.Reflection;
using System.Collections;
using CUtil;
namespace CStock
{
	///<summary>StockObjectBase is the base of stock objects.</summary>
	public class StockObjectBase : CUtil.XMLSerializable, IStockObjectBase
	{
		[XmlIgnore]
		private System.Collections.Generic.IList<double> items;
		[XmlIgnore]
		protected IStockObjectBase parent;
		/// <summary>Initializes a new instance of the StockObjectBase class.</summary>
		public StockObjectBase(IStockObjectBase myParent) : base()
		{ 
			this.parent = myParent;
			this.items = new System.Collections.Generic.List<double>();
		}
		/// <summary>Initializes a new instance of the StockObjectBase class.</summary>
		public StockObjectBase() : base()
		{this.items = new System.Collections.Generic.List<double>();}

		/// <summary>Sets the path.</summary>
		/// <param name="myPath">My path.</param>
		public void SetPath(string myPath)
		{this.path = myPath;}
		/// <summary>Gets the parent.</summary>
		/// <value>The parent.</value>
		[XmlIgnore]
		[System.ComponentModel.Browsable(false)]
		public IStockObjectBase Parent
		{ get {return this.parent;}}
		/// <summary>sets ID from long file name.</summary>
		/// <param name="myfileName">My file name.</param>
		public void SetIDFromLongFileName(string myfileName)
		{
			// The ID is the file name without its folder or extension. For example,
			// "C:\Data\MSFT.xml" gives "MSFT", and "C:\Data\MSFT.old.xml" also gives "MSFT"
			// because everything after the first dot is dropped.
			string fileName = myfileName;
			string[] arrItems;
			string fileNew;
			string[] arrFileItems;
			arrItems = fileName.Split(new char[]{'\\','/'},100);
			fileNew = arrItems[arrItems.GetLength(0)-1];
			arrFileItems = fileNew.Split(new char[]{'.'},100);
			if (arrFileItems.GetLength(0)>0)
			{  this.iD = arrFileItems[0];}
			return;
		}
		/// <summary>Determines whether the specified Object is equal to the current Object.</summary>
		/// <param name="obj">The Object to compare with the current Object.</param>
		/// <returns>true if the specified Object is equal to the current Object; otherwise, false.</returns>
		public override bool Equals(object obj)
		{
			StockObjectBase item = null;
			if (base.Equals(obj))
			{return true;}
			try
			{
				// If this instance's iD is null, the call below throws, and the catch turns that
				// into false.
				if (obj != null)
				{
					item = obj as StockObjectBase;
					if (item != null)
					{ return this.iD.Equals(item.iD);}
				}
			}
			catch (System.Exception e)
			{
				System.Diagnostics.Debug.WriteLine("Error casting StockObjectBase: "+e.Message);
				return false;
			}
			return false;
		}
		/// <summary>Returns a String that represents the current Object.</summary>
		/// <returns>A String that represents the current Object.</returns>
		public override string ToString()
		{return this.iD;}
		/// <summary>Clones this instance.</summary>
		/// <returns>cloned object with values copied</returns>
		public virtual object Clone()
		{
			object obj = null;
			try
			{
				// The clone is built by type name from the same assembly, so the type needs a
				// constructor that ReflectionClass can call.
				Type objType = this.GetType();
				System.Reflection.Assembly mesa = objType.Assembly;
				string objName = objType.Name;
				obj = ReflectionClass.CreateInstanceOfClassFromAssembly(mesa,objName);
				PropertyInfo[] aryPropertyInfo = obj.GetType().GetProperties();
				foreach (PropertyInfo info in aryPropertyInfo)
				{
					// Only public properties with a setter are copied, and each value is assigned
					// as is. Reference-typed values end up shared with the clone, and fields such
					// as parent are not carried over.
					if (info.GetSetMethod() != null)
					{
						try
						{
							PropertyInfo thisProperty = this.GetType().GetProperty(info.Name);
							info.SetValue(obj,thisProperty.GetValue(this,null),null);
						}
						catch (System.Exception e)
						{
							// A property that fails to copy is skipped, so the clone may be only
							// partly filled. If creation fails, null is returned.
							System.Diagnostics.Debug.WriteLine(e.Message);
						}
					}
				}
			}
			catch(Exception ex)
			{
				Debug.Assert(false,"Error cloning object "+this.iD,ex.Message);
			}
			return obj;
		}
		/// <summary>Deletes this instance.</summary>
		/// <returns>true if object is deleted.</returns>
		public virtual bool Delete()
		{
			try
			{
				// The file is expected at path\ID.xml. The method returns false both when that
				// file is missing and when deletion fails.
				string fileName = path+"\\"+this.iD+".xml";
				if (System.IO.File.Exists(fileName))
				{
					System.IO.File.Delete(fileName);
					return true;
				}
				return false;
			}
			catch(Exception ex)
			{
				Debug.Assert(false,"Error deleting "+this.iD+"; "+ex.Message);
				return false;
			}
		}
        /// <summary>Sorts the objects.</summary>
        /// <param name="arrList">The arr list.</param>
        /// <returns>sorted array</returns>
		public static System.Collections.ArrayList SortObjects(System.Collections.ArrayList arrList)
		{
			try
			{
				// The list is keyed by name, so the ContainsValue check keeps a repeated name from
				// making Add throw.
				SortedList sortedNames = new SortedList();
				for (int counter=0; counter<arrList.Count; counter++)
				{
					object name = ((StockObjectBase)arrList[counter]).Name;
					if (!sortedNames.ContainsValue(name))
						sortedNames.Add(name.ToString(),name);
				}
				System.Collections.ArrayList sortedItems = new ArrayList();
				for (int counter = 0; counter<sortedNames.Count; counter++)
				{
					object item = sortedNames.GetByIndex(counter);
					string currentName = item.ToString();
					// Every item with the current name is added, so duplicates stay next to each
					// other in their original order. For example, names B, A, B give A, B, B.
					for (int counter2=0; counter2<arrList.Count; counter2++)
					{
						if (currentName == ((StockObjectBase)arrList[counter2]).Name)
							sortedItems.Add(arrList[counter2]);
					}
				}
				return sortedItems;
			}
			catch(Exception ex)
			{
				// A null name or an item that is not a StockObjectBase ends up here, and the
				// unsorted input is returned.
				Debug.Assert(false,"Error sorting array list",ex.Message);
				return arrList;
			}
		}

		public override int GetHashCode()
		{return base.GetHashCode();}

		event ObjectChangedEvent IStockObjectBase.ObjectChanged
		{
			add
			{
				base.ObjectChanged +=value;
			}
			remove
			{
				base.ObjectChanged -= value;
			}
		}
	}
}

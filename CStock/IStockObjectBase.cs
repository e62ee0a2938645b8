/*
 * Base contracts for stock objects: serializable items with a parent, a change event and
 * file-based ID and path handling, plus untyped and double-valued collections of them.
 */
using System.Collections;
using CUtil;
using System.Collections.Generic;

namespace CStock
{
    public interface IStockObjectBase : CUtil.IXMLSerializable
    {
        event ObjectChangedEvent ObjectChanged;
        /// <summary>
        /// Raising receives both the new and the old value, so listeners can compare them.
        /// </summary>
        void RaiseObjectChangedEvent(object sender, string propName, object newVal, object oldVal);

        IStockObjectBase Parent { get; }
        void SetIDFromLongFileName(string myfileName);
        bool Delete();
        void SetPath(string myPath);
    }

    public interface IStockObjectCollection : CUtil.IXMLSerializable
    {
        /// <summary>
        /// Items is an untyped ArrayList, so the object-typed indexers and ToArray carry no element
        /// type checks of their own.
        /// </summary>
        ArrayList Items { get; set; }
        object this[int index] { get; set; }
        object this[string strID] { get; }
        void Sort();
        StockObjectBase[] ToArray();
    }

    public interface IStockObjectFloat : CUtil.IXMLSerializable
    {
        IList<double> Items { get; set; }
        double this[int index] { get; }
    }
}

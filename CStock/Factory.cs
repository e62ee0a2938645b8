/*
 * Defines the shared base for factories that build, fill with test data, persist and reload a
 * single stock object held in stockObjectBase. Each subclass creates its concrete object in its
 * constructor and points stockObjectBase at it, so every inherited method works on that object.
 * Serialize, RemoveAll and RemoveAllXML act on the object's own Path. DeSerialize may swap in a
 * new object, which is why the subclasses re-read stockObjectBase into their typed fields
 * afterwards.
 */
using System;
using System.Diagnostics;
using CUtil;
using System.Xml.Serialization;

namespace CStock
{
    [XmlRoot()]
    public abstract class Factory : IFactory
    {
        /// <summary>
        /// Target of every operation; it must be set, normally by a subclass constructor, before
        /// any method other than the property is called.
        /// </summary>
        protected IStockObjectBase stockObjectBase;

        public Factory() {}

        public IStockObjectBase StockObjectBase
        {
            get
            {
                return this.stockObjectBase;
            }
            set
            {
                this.stockObjectBase = value;
            }
        }

        public virtual bool Create_Default()
        {
            PasswordGenerator pw = new PasswordGenerator(false);
            // The generated value becomes the object's ID, so a default object always leaves here
            // with a non-null identifier.
            this.stockObjectBase.ID = pw.Generate();
            return true;
        }

        /// <summary>
        /// Returns true only when the ID is neither null nor empty; in debug builds a missing ID
        /// also raises an assertion naming the object's type.
        /// </summary>
        public virtual bool Create_TestData()
        {
            bool id = false;
            bool idR = false;
            Debug.Assert(this.stockObjectBase.ID != null, "Please set the ID of the object " + this.stockObjectBase.GetType().ToString() + " first");
                if (this.stockObjectBase.ID != null)
                {
                    id = true;
                    Debug.Assert(this.stockObjectBase.ID != String.Empty, "Please set the ID of the object " + this.stockObjectBase.GetType().ToString() + " first");
                    if (this.stockObjectBase.ID != String.Empty)
                        idR = true;
                }
                if (id && idR)
                    return true;
            return false;
        }

        public virtual bool Create(string id)
        {
            this.stockObjectBase.ID = id;
            return true;
        }

        public virtual bool Serialize()
        {
            return this.stockObjectBase.Serialize();
            
        }

        public virtual bool RemoveAll()
        {
            return XMLSerializable.RemoveAllData(this.stockObjectBase.Path);
        }

        public virtual bool RemoveAllXML()
        {
            return XMLSerializable.RemoveAllXML(this.stockObjectBase.Path);
        }

        public virtual bool DeSerialize()
        {
            // The current object goes in by reference, and deserialization may hand back a
            // different instance through it.
            Object parentObject = this.stockObjectBase;
            if (this.stockObjectBase.DeSerialize(ref parentObject))
            {
                if (parentObject != null)
                    this.stockObjectBase = parentObject as StockObjectBase;
                return true;
            }
            return false;
        }
    }
}

/*
 * Keeps the in-memory list of Asset objects for the directory named by the configuration's
 * Directories.AssetPath. DeSerialize empties the list and refills it through Add from qualifying
 * *.xml files there, and Serialize writes each held item back through its own Serialize. Paths
 * come from ProgramContext.Instance, so that context and its Configuration must be set up before
 * construction, load or save.
 */
using System;
using System.Diagnostics;
using System.IO;
using CUtil;

namespace CStock
{
	/// <summary>
	/// Summary description for CAssets.
	/// </summary>
	public class Assets : StockObjectCollection, IAssets
	{
		#region Constructors
        public Assets()
        {
            ResetPathFromConfiguration(); 
        }
        #endregion

        /// <summary>
        /// Reads AssetPath afresh on each call, so Serialize picks up a replaced Directories
        /// object; returns true in every path.
        /// </summary>
        public override bool ResetPathFromConfiguration()
        {
            ProgramContext pci = ProgramContext.Instance;
            Debug.Assert(pci != null, "Initialize ProgramContext first ...");
            if (pci != null)
                path = pci.Configuration.Directories.AssetPath;
            return true;
        }

		/// <summary>
		/// The cast throws for anything that is not an Asset. The first item goes in at index 0.
		/// Later items are appended only if no equal item is held, returning the new index, e.g. a
		/// third distinct asset returns 2. A duplicate trips the debug assert and returns -1.
		/// </summary>
		public int Add(object obj)
		{
            Asset ip = (Asset)obj;
            if (Items.Count <= 0)
            {
                items.Add(ip);
                return 0;
            }
            else
            {
                if (items.Contains(ip) == false)
                {
                    int newPosition = Items.Count;
                    Items.Insert(newPosition, ip);
                    return newPosition;
                }
                else
                {
                    Debug.Assert(false, "CAssets", "Error adding Asset - alread in the list " + ip.Name);
                    return -1;
                }
            }
		}
		// handling stockItem objects
		public int IndexOf(object obj)
		{
            return items.IndexOf(obj);
		}
		/// <summary>
		/// Linear search on ID, not Name: the first match is returned, and null means no asset has
		/// that ID.
		/// </summary>
		public IAsset this[string name]
		{
			get
			{
				for(int i = 0; i < items.Count; i++)
                {
                    StockObjectBase s = this[i] as StockObjectBase;
                    if(s.ID == name) 
						return s as IAsset;
                }
				return null;
			}
		}
        public IAsset this[int index]
        {
            get
            {
                try
                {
                    // Out-of-range indexes read as null instead of throwing, and the setter skips
                    // them, so the list size never changes here.
                    if (index >= 0 && index < items.Count)
                    {
                        object item = base[index];
                        return item as IAsset;
                    }
                    return null;
                }
                catch
                {
                    Debug.Assert(false, "Asset : Error getting Asset");
                    return null;
                }
            }
            set
            {
                if (index >= 0 && index < items.Count)
                {
                    base[index] = value;
                }
            }
        }
        #region XMLSerialize
        public override bool Serialize()
		{
           // Each item's path is refreshed before it writes, and no item's result is checked.
           ResetPathFromConfiguration();
           for (int i = 0; i < items.Count; i++)
            {
                StockObjectBase ip = this[i] as StockObjectBase;
                ip.ResetPathFromConfiguration();
                ip.Serialize();
            }
			return true;
		}
        public override object DeSerialize()
        {
            // Clearing first makes a load replace the list rather than merge into it.
            if (items.Count > 0) items.RemoveRange(0, items.Count);
            Debug.Assert(!String.IsNullOrEmpty(iD));
            ProgramContext pci = ProgramContext.Instance;
            string directory = pci.Configuration.Directories.AssetPath;
            // A missing directory is created, so GetFiles returns an empty array and the list
            // stays empty.
            DirectoryInfo dirInfo = new DirectoryInfo(directory); if (!Directory.Exists(directory)) Directory.CreateDirectory(directory);
            pci.Logfile.WriteTimeSpanLog("   Reading asset Directory: " + directory);
            FileInfo[] filesArray = dirInfo.GetFiles("*.xml");
            // read all asset files 
            for (int idxFile = 0; idxFile < filesArray.Length; idxFile++)
            {
                FileInfo f = filesArray[idxFile];
                string file = f.Name;
                string fileName = IOUtil.ExtractNameFromFileName(file);
                // Files for which IOUtil.ExtractBetween_ yields null or empty are skipped.
                String extract = IOUtil.ExtractBetween_(fileName, 0);
                if (!String.IsNullOrEmpty(extract))
                {
                    StockObjectBase ip;
                    ip = new Asset();
                    // The ID set on ip picks the file to read. The loaded data arrives in obj,
                    // which is added only when DeSerialize reports success, so unreadable files
                    // drop out without a log line.
                    ip.ID = fileName;
                    object obj = new Asset();
                    if (ip.DeSerialize(ref obj))
                    {
                        ip = obj as Asset;
                        this.Add(ip);
                        pci.Logfile.WriteTimeSpanLog("       -success deserializing Asset: " + fileName);
                    }
                }
            }
            // The returned object carries no data; the results are in the list.
            return new Object();
        }
        #endregion XMLSerialize
        #region Conversions
        // Creates a Asset[] (null if cast not successful)
        public Asset[] ToAssetItemArray()
        {
            Asset[] assetItemArray;
            try
            {
                // ToArray(typeof(Asset)) throws InvalidCastException if any element is not an
                // Asset, and that becomes a null return.
                assetItemArray = (Asset[])items.ToArray(typeof(Asset));
            }
            catch (Exception e)
            {
                System.Diagnostics.Debug.WriteLine("DataItems - Error creating AssetItemArray" + e.Message);
                return null;
            }
            return assetItemArray;
        }
        #endregion
    }
}

/*
 * Holds the Deposit objects stored under the configuration's Directories.DepositPath, following
 * the same load and save cycle as the asset collection. DeSerialize empties the list and refills
 * it from each *.xml file there, and Serialize hands every held item to its own Serialize after
 * resetting paths. ProgramContext.Instance and its Configuration must be ready before construction
 * or load.
 */
using System;
using System.Diagnostics;
using System.IO;
using CUtil; 

namespace CStock
{
	/// <summary>
	/// Summary description for CDeposits.
	/// </summary>
	public class Deposits : StockObjectCollection, IDeposits
	{
        #region Constructors
        public Deposits()
        {
            ResetPathFromConfiguration(); 
        }
        #endregion

        /// <summary>
        /// Reads DepositPath afresh on each call and returns true in every path.
        /// </summary>
        public override bool ResetPathFromConfiguration()
        {
            ProgramContext pci = ProgramContext.Instance;
            Debug.Assert(pci != null, "Initialize ProgramContext first ...");
            if (pci != null)
                path = pci.Configuration.Directories.DepositPath;
            return true;
        }

		/// <summary>
		/// Throws on non-Deposit input. Distinct items are appended and their index returned, e.g.
		/// 0 for the first and 1 for the second. An equal item already in the list trips the debug
		/// assert and returns -1.
		/// </summary>
		public int Add(object obj)
		{
            Deposit ip = (Deposit)obj;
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
                    Debug.Assert(false, "CDeposits", "Error adding Deposit - alread in the list " + ip.Name);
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
		/// Matches on ID, returning the first hit or null.
		/// </summary>
		public IDeposit this[string myID]
		{
			get
			{
                for (int i = 0; i < items.Count; i++)
                {
                    StockObjectBase s = this[i] as StockObjectBase;

                    if (s.ID == myID)
                        return s as IDeposit;
                }
				return null;
			}
		}
        public IDeposit this[int index]
        {
            get
            {
                try
                {
                    // Indexes outside 0..Count-1 read as null, and the setter skips them, so the
                    // list size never changes here.
                    if (index >= 0 && index < items.Count)
                    {
                        object item = base[index];
                        return item as IDeposit;
                    }
                    return null;
                }
                catch
                {
                    Debug.Assert(false, "Deposit : Error getting Deposit");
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
           ResetPathFromConfiguration();
           // Item results are not checked.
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
            if (items.Count > 0) items.RemoveRange(0, items.Count);
            Debug.Assert(!String.IsNullOrEmpty(iD));
            ProgramContext pci = ProgramContext.Instance;
            string directory = pci.Configuration.Directories.DepositPath;
            // Creating a missing directory lets GetFiles return an empty array, leaving the list
            // empty.
            DirectoryInfo dirInfo = new DirectoryInfo(directory); if (!Directory.Exists(directory)) Directory.CreateDirectory(directory);
            pci.Logfile.WriteTimeSpanLog("   Reading Deposit Directory: " + directory);
            FileInfo[] filesArray = dirInfo.GetFiles("*.xml");
            // read all deposit files 
            for (int idxFile = 0; idxFile < filesArray.Length; idxFile++)
            {
                FileInfo f = filesArray[idxFile];
                string file = f.Name;
                string fileName = IOUtil.ExtractNameFromFileName(file);
                // Only an empty extracted name is skipped, so every other *.xml file is tried as a
                // deposit.
                if (!String.IsNullOrEmpty(fileName))
                {
                    StockObjectBase ip;
                    ip = new Deposit();
                    // The ID picks the file. obj receives the loaded deposit and is added only on
                    // success, so failing files drop out without a log line.
                    ip.ID = fileName;
                    object obj = new Deposit();                    
                    if (ip.DeSerialize(ref obj))
                    {
                        ip = obj as Deposit;
                        this.Add(ip);
                        pci.Logfile.WriteTimeSpanLog("       -success deserializing Deposit: " + fileName);
                    }
                }
            }
            // The returned object carries no data; the loaded deposits are in the list.
            return new Object();
        }
        #endregion XMLSerialize
        #region Conversions
        // Creates a Deposit[] (null if cast not successful)
        public Deposit[] ToDepositItemArray()
        {
            Deposit[] depositItemArray;
            try
            {
                // An element that is not a Deposit makes ToArray throw InvalidCastException, which
                // becomes a null return.
                depositItemArray = (Deposit[])items.ToArray(typeof(Deposit));
            }
            catch (Exception e)
            {
                System.Diagnostics.Debug.WriteLine("DataItems - Error creating DepositItemArray" + e.Message);
                return null;
            }
            return depositItemArray;
        }
        #endregion
    }
}

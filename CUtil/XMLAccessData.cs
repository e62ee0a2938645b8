using System;
using System.Collections;
using System.IO;
using System.Data;
using System.Xml;
using System.Windows.Forms;

namespace CUtil
{
	/// <summary>
	/// Wraps a single XML file that is named at construction. The table last read or assigned lives
	/// in m_dtTable, and ContentDataTable returns that same table.
	/// </summary>
	public class XMLAccessData
	{
    protected ArrayList m_arrContent;
    protected String fileName;
    //to make it easy as a DataTable
    protected DataTable m_dtTable;
    protected DataSet m_DataSetShareDetails;

    /// <summary>
    /// Constructor; Initializes this object with members 
    /// </summary>
    /// <param name="strFilename">File on disk</param>
    public XMLAccessData(String strFilename)
		{
			fileName = strFilename;
		}


		//	============================================================================
		//	working with DataTables

		
		//	============================================================================
		/// <summary>
		/// Fills a DataTable with parsed values from a xml file;
		/// </summary>
        /// <param name="MyTable">returned Datatable</param>
        /// <param name="ds">returned Dataset</param>
        /// <returns>true, false</returns>
        public bool ReadXMLFile(ref DataTable MyTable, ref DataSet ds)
		{
            FileStream fs = null;
			try
			{
                // ds is replaced before the file is opened. If the read fails, the caller's ds
                // still holds the new, possibly partial, DataSet while MyTable keeps its old
                // value.
                ds = new DataSet();
                fs = new System.IO.FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                // DTD processing is prohibited and no resolver is set. A file containing a DTD
                // throws here, so the method returns false.
                ds.ReadXml(XmlReader.Create(fs, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null }));
                fs.Close();

				// Only the first table is kept. A file that yields no tables throws on this index,
				// so the method returns false.
				m_dtTable = ds.Tables[0];
				MyTable = m_dtTable;

				return true;
			}
			catch
			{
                // Any failure after the open would otherwise leave the file handle held.
                if (fs != null) fs.Close();
				return false;
			}
		}	
		
		//	============================================================================
        /// <summary>
        /// Write a DataSet to disk
        /// </summary>
        /// <param name="MyDataSet">DataSet</param>
        /// <returns></returns>
		public bool WriteXML(DataSet MyDataSet)
		{
			try
			{
				// Unlike the read, a failure here reaches the caller as an exception, so this
				// method never returns false.
				MyDataSet.WriteXml(fileName);

				return true;
			}
			catch(Exception ex)
			{
				throw ex;
			}
		}


		//	============================================================================
		//	working with ArrayLists
	
		//	============================================================================
		//	read and write XML-Data into a collection

		public ArrayList Content
		{
			set	{ m_arrContent = value;	}
			get	{ return  m_arrContent;	}
		}
		public DataTable ContentDataTable
		{
			set	{ m_dtTable = value;	}
			get	{ return m_dtTable;		}
		}
	}
}

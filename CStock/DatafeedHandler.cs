/*
 * Base for datafeed handlers: holds the request's data item, plus a static web client and busy
 * flag shared by every instance, and reads a URL into a list of lines. Each constructor call
 * replaces the shared client.
 */
using System.Net;
using System.IO;
using System.Diagnostics;
using System.Windows.Forms;
using System.Collections.Specialized;
using System.Xml.Serialization;
using CUtil;

using CStock.Web;



namespace CStock
{
    public class DatafeedHandler : StockObjectBase
    {
        protected static bool webClientBusy;
        protected static WebClient webclient;

        protected IDataItem dataItem;

        public DatafeedHandler()
        {
            webclient = new WebClient();
        }

        /// <summary>
        /// Sets webClientBusy for the read and clears it on both return paths. A failed open shows
        /// a message box and returns null, which callers treat as nothing downloaded.
        /// </summary>
        protected static StringCollection ReadPage_ToStringCollection(string myURL)
        {
            webClientBusy = true;

            Stream data = null;
            try{data = webclient.OpenRead(myURL);  }
            catch{ }

            if(data == null)
            {
                Debug.WriteLine("Have to wait - web client busy");
                webClientBusy = false;
                MessageBox.Show("Error downloading stream for : " + myURL);
                return null;
            }
           
            StreamReader reader = new StreamReader(data);

            StringCollection strCollection = new StringCollection();
            
            string strLine;
            while((strLine = reader.ReadLine()) != null)
            {
                strCollection.Add(strLine);
            }
            reader.Close();

            webClientBusy = false;

            return strCollection;
        }
    }
}

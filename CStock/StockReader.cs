/*
 * Checks whether a TCP connection to a web host on port 80 can be opened and, if it can, runs a
 * quote refresh on a new thread. The constructor does this once and Timer_Tick repeats it. The
 * refresh is handed to whatever IFinancialData object is assigned to FinancialData, and
 * inetConnection keeps the latest check result.
 */
using System;
using System.Net.Sockets;
using System.Collections.Generic;
using System.Threading;

using CUtil;

namespace CStock
{
    public class StockReader
    {
        public StockReader()
        {
            inetConnection = CheckInetConnection();
            if (inetConnection)
            {
                Thread tr = new Thread(UpdateStockQuotes);
                tr.Start();
            }
        }

        /// <summary>
        /// Opens and immediately closes a connection; any exception, such as a failed name lookup
        /// or a refused connection, yields false.
        /// </summary>
        private bool CheckInetConnection()
        {
            try
            {
                TcpClient interNetConnection = new TcpClient("www.google.com", 80);
                interNetConnection.Close();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public void UpdateStockQuotes()
        {
            // FinancialData may still be unassigned when a thread reaches this line; the constructor
            // starts one immediately, before any field can be set, so the update is skipped then.
            IFinancialData data = FinancialData;
            if (data != null)
                data.UpdateFromWeb(inThread);
        }

        /// <summary>
        /// Fits the EventHandler signature so a timer can call it; each tick starts a new thread
        /// without waiting for earlier ones.
        /// </summary>
        public void Timer_Tick(Object sender, EventArgs eArgs)
        {
            inetConnection = CheckInetConnection();
            if (inetConnection)
            {
                Thread tr = new Thread(UpdateStockQuotes);
                tr.Start();
            }
        }

        public bool InetConnection
        {
            get
            {
                return inetConnection;
            }
            set
            {
                inetConnection = value;
            }
        }

        public static int UpdateIntervalInSeconds = 12;
        public List<string> stockSyms = new List<String>();
        public IFinancialData FinancialData;
        private bool inThread = false;
        private bool inetConnection = false;
    }
}

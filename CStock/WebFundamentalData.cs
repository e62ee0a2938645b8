/*
 * Fetches fundamental data for a data item, either yearly ratios or quarterly figures, either now
 * or on a new thread. Each public entry point runs a delegate that takes fetchLock and stores the
 * item in the inherited fields; only the yearly path also stores the start date. The delegate then
 * waits until the inherited web client is free and calls the matching private download. That
 * download checks the symbol, raises a start event, leaves the fetching to a WebQuotes method and
 * raises a finish event. Exceptions are shown in a message box instead of reaching the caller.
 */
using System;
using System.Timers;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Serialization;

using CUtil;
using CStock.Web;

namespace CStock
{
    public class  WebFundamentalData : WebClientFeed 
    {
        /// <summary>
        /// Held for a whole fetch, so concurrent calls on one instance cannot overwrite dataItem or
        /// dateStart while a download is using them.
        /// </summary>
        private readonly object fetchLock = new object();

        public WebFundamentalData()
        {
        }

        /// <summary>
        /// Polls webClientBusy every 50 ms by calling itself again, then runs GetData_Years. An
        /// error is reported in a message box naming the item.
        /// </summary>
        private void GetData_Years_Thread()
        {
            if (webClientBusy)
            {
                Thread.Sleep(50);
                GetData_Years_Thread();
            }else
            {
                try
                {
                    GetData_Years();
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Error occured during web download for: " + this.dataItem.Name + "; " + ex.Message);
                }
            }
        }

        private void GetData_Quarter_Thread()
        {
            if (webClientBusy)
            {
                Thread.Sleep(50);
                GetData_Quarter_Thread();
            }else
            {
                try
                {
                    GetData_Quarter();
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Error occured during web download for: " + this.dataItem.Name + "; " + ex.Message);
                }
            }
        }

        /// <summary>
        /// Stores the item and start date on the instance under a lock when the download runs, so
        /// each call fetches its own target. Always returns true.
        /// </summary>
        public bool GetFundamentalData_Years(IDataItem mydataItem, DateTime myDateStart, bool inThread)
        {
            ThreadStart run = delegate()
            {
                lock (fetchLock)
                {
                    dataItem = mydataItem;
                    dateStart = myDateStart;
                    GetData_Years_Thread();
                }
            };

            if (inThread)
            {
                Thread thread = new Thread(run);
                thread.Start();
            }
            else
            {
                run();
            }
            return true;
        }

        /// <summary>
        /// Returns false, with no events raised, when DataItem.CheckDataItemSymbol rejects the
        /// item. Otherwise it returns true whatever the WebQuotes call does.
        /// </summary>
        private bool GetData_Years()
        {
            if (!DataItem.CheckDataItemSymbol(this.dataItem))
                return false;

            this.dataItem.RaiseObjectChangedEvent((object)this.dataItem, "Fundamental started download: " + dataItem.ID, (object)this.dataItem, (object)this.dataItem);
            ListQuotes qc = new ListQuotes(dataItem.DataClass);
            DateTime date = System.DateTime.Now;

            // Ratios from msn web
            WebQuotes.GetMSN_FundamentalData(dataItem);
          
            this.dataItem.RaiseObjectChangedEvent((object)this.dataItem, "Fundamental finished download:" + dataItem.ID, (object)this.dataItem, (object)this.dataItem);
            return true;
        }

        /// <summary>
        /// Works like GetFundamentalData_Years but does not set dateStart, which keeps the value
        /// from any earlier call on this instance.
        /// </summary>
        public bool GetFundamentalData_Quartal(IDataItem mydataItem, bool inThread)
        {
            ThreadStart run = delegate()
            {
                lock (fetchLock)
                {
                    dataItem = mydataItem;
                    GetData_Quarter_Thread();
                }
            };

            if (inThread)
            {
                Thread thread = new Thread(run);
                thread.Start();
            }
            else
            {
                run();
            }
            return true;
        }

        private bool GetData_Quarter()
        {
            if (!DataItem.CheckDataItemSymbol(this.dataItem))
                return false;

            this.dataItem.RaiseObjectChangedEvent((object)this.dataItem, "Fundamental started download: " + dataItem.ID, (object)this.dataItem, (object)this.dataItem);
            ListQuotes qc = new ListQuotes(dataItem.DataClass);
            DateTime date = System.DateTime.Now;

            // Quartalszahlen
            WebQuotes.GetQuartalsData(dataItem);

            this.dataItem.RaiseObjectChangedEvent((object)this.dataItem, "Fundamental finished download:" + dataItem.ID, (object)this.dataItem, (object)this.dataItem);
            return true;
        }
    }
}

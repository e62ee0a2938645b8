using System;
using System.Windows.Forms;

namespace CGraph
{
    /// <summary>
    /// ChartControl: the checks before trade events are plotted.
    /// </summary>
    public partial class ChartControl
    {
        /// <summary>
        /// Checks that the chart can show the trade events of its share: a program context, a data
        /// item with its data class, the trade step of the last simulation of that item and the
        /// chart's quotes (read again if the chart holds none yet). Gives the data item and its
        /// trade step; false with a message when something is missing.
        /// </summary>
        private bool DoInitialChecks(CStock.IProgramContext dH, out CStock.IDataItem di, out CStock.ITradeStep ts)
        {
            di = null;
            ts = null;

            if (dH == null)
            {
                System.Diagnostics.Debug.Assert(false, "No program context given for plotting trade events");
                return false;
            }
            if (this.programContext == null)
                this.programContext = dH;

            di = this.dataItem;
            if (di == null || di.DataClass == null)
            {
                System.Diagnostics.Debug.Assert(false, "No share set in chart - cannot plot trade events");
                return false;
            }

            ts = di.TradeStep;
            if (ts == null || ts.TradeEvents == null)
            {
                System.Windows.Forms.MessageBox.Show("No trade events available - pls. run trade simulation first");
                return false;
            }

            if (this.quotes == null || this.quotes.Count < 1)
            {
                this.quotes = di.DataClass.QuotesChart(dH.Configuration);
                if (this.quotes == null || this.quotes.Count < 1)
                {
                    System.Windows.Forms.MessageBox.Show("No data available for : " + di.DataClass.Name);
                    return false;
                }
            }

            return true;
        }
    }
}

/*
 * Shows a table of live quotes for the selected portfolio's shares, one row per share.
 * UpdateQuotes empties the list and starts a background thread that walks the portfolio, fetches
 * each share's quote through YahooFeedSockets.GetQuotes and passes it to WriteItem. WriteItem
 * turns the quote into a row of strings and adds it, handing the add to the UI thread with
 * BeginInvoke when called from another thread. The constructor registers the list with the
 * MainClass singleton. ProgramContext must be assigned before UpdateQuotes runs, because the
 * thread reads the portfolio from it.
 */
namespace GalriNix {
    using System.Windows.Forms;
    using System.Threading;
    using System.Timers;

	using CStock;
    using CUtil;
 
	/// <summary>
	/// Lists live quotes, one row for each share in the selected portfolio.
	/// </summary>
	public class ListViewIntraday : ListViewWithEnum, IListViewIntraday, IContextProvider {
        private IMainClass mainClass;
        private IProgramContext programContext;

        private ColumnHeader columnHeaderName;
        private ColumnHeader columnHeaderShareID;
        private ColumnHeader columnHeaderTimeGet;
        private ColumnHeader columnHeaderTimeTransaction;
        private ColumnHeader columnHeaderQuote;
        private ColumnHeader columnHeaderBid;
        private ColumnHeader columnHeaderAsk;
        private ColumnHeader columnHeaderVolume;
        private ColumnHeader columnHeaderVolumeTotal;
        private ColumnHeader columnHeaderBidVolume;
        private ColumnHeader columnHeaderAskVolume;

        public ListViewIntraday() {

            View = System.Windows.Forms.View.Details;
            Control.CheckForIllegalCrossThreadCalls = false;

            InitializeComponent();
            // Registration is best effort. Any exception is ignored so the list can still be
            // created.
            try {
                // If MainClass.Instance or the setter throws, mainClass stays null, and no other
                // member of this class reads it.
                mainClass = MainClass.Instance;
                mainClass.ListViewIntraday = this;
            } catch {
            }
        }

        public IProgramContext ProgramContext {
            get { return programContext;}
            set { programContext = value; }
        }

        /// <summary>
        /// Adds eleven columns in display order. WriteItem's indexes 0 to 10 follow this order, so
        /// reordering the columns here puts values under the wrong headers.
        /// </summary>
        private void InitializeComponent() {
            this.columnHeaderName = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderShareID = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderTimeGet = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderTimeTransaction = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderQuote = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderBid = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderAsk = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderVolume = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderVolumeTotal = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderBidVolume = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderAskVolume = new System.Windows.Forms.ColumnHeader();

            this.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                this.columnHeaderName,
                this.columnHeaderShareID,
                this.columnHeaderTimeGet,
                this.columnHeaderTimeTransaction,
                this.columnHeaderQuote,
                this.columnHeaderBid,
                this.columnHeaderAsk,
                this.columnHeaderVolume,
                this.columnHeaderVolumeTotal,
                this.columnHeaderBidVolume,
                this.columnHeaderAskVolume
            });

            columnHeaderName.Text = "Name";
            columnHeaderShareID.Text = "ShareID";
            columnHeaderTimeGet.Text = "TimeGet";
            columnHeaderTimeTransaction.Text = "TimeTransaction";
            columnHeaderQuote.Text = "Quote";
            columnHeaderBid.Text = "Bid";
            columnHeaderAsk.Text = "Ask";columnHeaderAsk.Width = 98;
            columnHeaderVolume.Text = "Volume";
            columnHeaderVolumeTotal.Text = "Total Volume";
            columnHeaderBidVolume.Text = "BidVolume";
            columnHeaderAskVolume.Text = "AskVolume";
        }

        public void UpdateQuotes() {
            // Clears the list at once. Rows then arrive one at a time from a new background
            // thread, and each call starts another thread.
            this.Items.Clear();
            Thread thread = new Thread(new ThreadStart(this.UpdateWebQuotesThread));
            thread.Start();
        }

        /// <summary>
        /// ProgramContext must be set first. Fetches one quote per portfolio item, in portfolio
        /// order.
        /// </summary>
        public void UpdateWebQuotesThread() {

            // Read our current quote

            for(int j=0; j<programContext.TradeEconomy.Portfolio_Selected.DataItems.Count; j++) {   
                // The count is read again on each pass, so a portfolio that changes during the
                // loop changes how many rows follow.
                IDataItem dataItemActive = programContext.TradeEconomy.Portfolio_Selected.DataItems[j];

                // Each quote is fetched and written before the next share is read, so queued rows
                // keep portfolio order.
                IQuoteWeb qw = YahooFeedSockets.GetQuotes(dataItemActive.DataClass);
                WriteItem(dataItemActive.DataClass.Name, dataItemActive.DataClass.ID, qw);
            }
        }
        private void WriteItem(string name, string WKN, IQuoteWeb qw) {
            // Indexes match the column order from InitializeComponent; for example, a bid of 12.5
            // is stored at index 5 and shows under Bid.
            string[] item = new string[this.Columns.Count+1];

            // If a quote value fails, the cells after it stay empty. The row is still added with
            // the name and ID.
            try {
                item[0] = name; item[1] = WKN;
                item[2] = qw.DATE.ToShortTimeString();
                item[3] = qw.TimeLastTransaction.ToShortTimeString();
                item[4] = qw.LastPrice.ToString();
                item[5] = qw.Bid.ToString();
                item[6] = qw.Ask.ToString();
                item[8] = qw.VolumeTotal.ToString();
                item[9] = qw.BidSize.ToString();
                item[10] = qw.AskSize.ToString();
            } catch{
            }
        
            ListViewItem li = new ListViewItem(item);
            // On the worker thread, the row is built here and only the add and refresh are queued
            // to the UI thread. The method then returns without waiting for them.
            if (this.InvokeRequired) {
                this.BeginInvoke(new MethodInvoker(delegate {
                    this.Items.Add(li);
                    this.Refresh();
                }));
                return;
            }
            this.Items.Add(li);

            this.Refresh();
        }

        public void OnTick(object sender, TickEventArgs e) {
        }
        public void OnTickComplete(object sender, TickEventArgs e) {
        }
	}
}

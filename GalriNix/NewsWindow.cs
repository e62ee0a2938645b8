/*
 * Shows the trade economy's news in a window. InitializeComponent builds a five-column detail list
 * that fills the window above a one-button panel from ButtonPanel. FillNews then reads the news
 * collection through MainClass.Instance and adds one row per news item.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using CStock;

namespace GalriNix
{
	/// <summary>
	/// View > News: lists the news of the trade economy (TradeEconomy.NewsCollection), one line
	/// each with date, asset, yield and earning change and the text.
	/// </summary>
	public class NewsWindow : System.Windows.Forms.Form
	{
		private ListView listViewNews;
		private ColumnHeader columnHeaderDate;
		private ColumnHeader columnHeaderAsset;
		private ColumnHeader columnHeaderYieldChange;
		private ColumnHeader columnHeaderEarningChange;
		private ColumnHeader columnHeaderText;
		private Button buttonClose;
		private Panel panelBottom;

		/// <summary>
		/// The news are read from the program context of the main class when the window is made.
		/// </summary>
		public NewsWindow()
		{
			InitializeComponent();
			FillNews();
		}

		private void InitializeComponent()
		{
			this.listViewNews = new ListView();
			this.columnHeaderDate = new ColumnHeader();
			this.columnHeaderAsset = new ColumnHeader();
			this.columnHeaderYieldChange = new ColumnHeader();
			this.columnHeaderEarningChange = new ColumnHeader();
			this.columnHeaderText = new ColumnHeader();
			this.buttonClose = new Button();
			this.panelBottom = new Panel();
			this.panelBottom.SuspendLayout();
			this.SuspendLayout();
			// listViewNews
			this.listViewNews.Columns.AddRange(new ColumnHeader[] {
				this.columnHeaderDate,
				this.columnHeaderAsset,
				this.columnHeaderYieldChange,
				this.columnHeaderEarningChange,
				this.columnHeaderText});
			this.listViewNews.Dock = DockStyle.Fill;
			this.listViewNews.FullRowSelect = true;
			this.listViewNews.GridLines = true;
			this.listViewNews.Name = "listViewNews";
			this.listViewNews.View = System.Windows.Forms.View.Details;
			this.columnHeaderDate.Text = "Date";
			this.columnHeaderDate.Width = 80;
			this.columnHeaderAsset.Text = "Asset";
			this.columnHeaderAsset.Width = 80;
			this.columnHeaderYieldChange.Text = "Yield change";
			this.columnHeaderYieldChange.Width = 80;
			this.columnHeaderEarningChange.Text = "Earning change";
			this.columnHeaderEarningChange.Width = 90;
			this.columnHeaderText.Text = "News";
			this.columnHeaderText.Width = 300;
			// buttonClose
			ButtonPanel.InitButton(this.buttonClose, "buttonClose", "&Close", DialogResult.OK, 550);
			// panelBottom, NewsWindow
			ButtonPanel.LayOut(this, this.listViewNews, this.panelBottom, new Size(634, 342), "NewsWindow", "News", this.buttonClose);
			this.panelBottom.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Without a trade economy or news the list stays empty.
		/// </summary>
		private void FillNews()
		{
			// Clearing first lets a repeated call rebuild the list rather than append duplicate
			// rows.
			listViewNews.Items.Clear();
			try
			{
				IProgramContext programContext = MainClass.Instance.ProgramContext;
				if (programContext == null || programContext.TradeEconomy == null)
					return;
				INewsCollection newsCollection = programContext.TradeEconomy.NewsCollection;
				if (newsCollection == null)
					return;

				for (int i = 0; i < newsCollection.Items.Count; i++)
				{
					INews news = newsCollection[i];
					// Null entries are skipped, so there can be fewer rows than Items.Count.
					if (news == null)
						continue;
					// The item text is the date column. The sub-items must follow the header
					// order: asset, yield change, earning change, news.
					ListViewItem item = new ListViewItem(news.Date.ToShortDateString());
					item.SubItems.Add(news.AssetID);
					item.SubItems.Add(news.YieldChange.ToString());
					item.SubItems.Add(news.EarningChange.ToString());
					item.SubItems.Add(news.NewsText);
					listViewNews.Items.Add(item);
				}
			}
			catch (Exception ex)
			{
				Debug.Assert(false, "Error showing news ", ex.Message);
			}
		}
	}
}

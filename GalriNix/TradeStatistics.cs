using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using CStock;
using CUtil;

namespace GalriNix
{
	/// <summary>
	/// Window with the per-year statistics of a simulated portfolio: one column per year of the
	/// portfolio's TradeStep (PerformancePerYearCollection), one line for the portfolio and, for
	/// TradeStatisticType.All, one line for each of its shares. A check box switches between the
	/// absolute and the relative (to buy and hold) performance per year.
	/// </summary>
	public class TradeStatistics : System.Windows.Forms.Form
	{
		private IPortfolio portfolio;
		private TradeStatisticType tradeStatisticType;
		private ListView listViewStatistics;
		private CheckBox checkBoxRelative;
		private Button buttonClose;
		private Panel panelBottom;

		/// <summary>
		/// The portfolio's TradeStepPortfolio should hold its per-year lists already
		/// (CreateListPerYearCollection); the shares' lists are those their simulation filled.
		/// </summary>
		public TradeStatistics(IPortfolio myPortfolio, TradeStatisticType myTradeStatisticType)
		{
			portfolio = myPortfolio;
			tradeStatisticType = myTradeStatisticType;
			InitializeComponent();
			FillList();
		}

		private void InitializeComponent()
		{
			this.listViewStatistics = new ListView();
			this.checkBoxRelative = new CheckBox();
			this.buttonClose = new Button();
			this.panelBottom = new Panel();
			this.panelBottom.SuspendLayout();
			this.SuspendLayout();
			// listViewStatistics
			this.listViewStatistics.Dock = DockStyle.Fill;
			this.listViewStatistics.View = System.Windows.Forms.View.Details;
			this.listViewStatistics.FullRowSelect = true;
			this.listViewStatistics.GridLines = true;
			this.listViewStatistics.Name = "listViewStatistics";
			// checkBoxRelative
			this.checkBoxRelative.Location = new Point(8, 8);
			this.checkBoxRelative.Size = new Size(300, 24);
			this.checkBoxRelative.Name = "checkBoxRelative";
			this.checkBoxRelative.Text = "Relative performance per year (to buy and hold)";
			this.checkBoxRelative.CheckedChanged += new EventHandler(this.checkBoxRelative_CheckedChanged);
			// buttonClose
			this.buttonClose.DialogResult = DialogResult.OK;
			this.buttonClose.Location = new Point(500, 8);
			this.buttonClose.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.buttonClose.Size = new Size(75, 23);
			this.buttonClose.Name = "buttonClose";
			this.buttonClose.Text = "&Close";
			// panelBottom
			this.panelBottom.Dock = DockStyle.Bottom;
			this.panelBottom.Size = new Size(584, 40);
			this.panelBottom.Controls.Add(this.checkBoxRelative);
			this.panelBottom.Controls.Add(this.buttonClose);
			// TradeStatistics
			this.AcceptButton = this.buttonClose;
			this.CancelButton = this.buttonClose;
			this.ClientSize = new Size(584, 342);
			this.Controls.Add(this.listViewStatistics);
			this.Controls.Add(this.panelBottom);
			this.Name = "TradeStatistics";
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Trade Statistics";
			this.panelBottom.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// The years are taken from the portfolio's TradeStep; a share without a value for a year
		/// leaves that cell empty.
		/// </summary>
		private void FillList()
		{
			listViewStatistics.BeginUpdate();
			listViewStatistics.Clear();
			try
			{
				bool relative = checkBoxRelative.Checked;
				ITradeStep tsPortfolio = portfolio.TradeStepPortfolio;

				List<string> years = new List<string>();
				if (tsPortfolio != null && tsPortfolio.PerformancePerYearCollection != null)
				{
					for (int i = 0; i < tsPortfolio.PerformancePerYearCollection.Count; i++)
						years.Add(tsPortfolio.PerformancePerYearCollection.Keys[i]);
				}

				listViewStatistics.Columns.Add("Name", 150, HorizontalAlignment.Left);
				listViewStatistics.Columns.Add("Performance", 90, HorizontalAlignment.Right);
				listViewStatistics.Columns.Add("Performance per year", 90, HorizontalAlignment.Right);
				listViewStatistics.Columns.Add("Trades", 60, HorizontalAlignment.Right);
				for (int i = 0; i < years.Count; i++)
					listViewStatistics.Columns.Add(years[i], 70, HorizontalAlignment.Right);

				if (tsPortfolio != null)
					AddLine(portfolio.Name, tsPortfolio, years, relative);

				if (tradeStatisticType == TradeStatisticType.All && portfolio.DataItems != null)
				{
					for (int i = 0; i < portfolio.DataItems.Count; i++)
					{
						IDataItem di = portfolio.DataItems[i];
						ITradeStep ts = di.TradeStep;
						// A share never simulated has no trade events (made by the reset of a simulation).
						if (ts.TradeEvents == null)
							continue;
						AddLine(di.Name, ts, years, relative);
					}
				}
			}
			catch (Exception ex)
			{
				Debug.Assert(false, "Error filling trade statistics ", ex.Message);
			}
			listViewStatistics.EndUpdate();
		}

		private void AddLine(string name, ITradeStep ts, List<string> years, bool relative)
		{
			ListViewItem item = new ListViewItem(name);
			item.SubItems.Add(FormatValue(ts.Performance));
			item.SubItems.Add(FormatValue(ts.PerformancePerYear));
			item.SubItems.Add(ts.TradesSuccesfull.ToString() + " / " + ts.TradesNumber.ToString());

			NameObjectCollection perYear = relative ? ts.PerformanceRelativePerYearCollection : ts.PerformancePerYearCollection;
			for (int i = 0; i < years.Count; i++)
			{
				object val = null;
				if (perYear != null)
					val = perYear[years[i]];
				item.SubItems.Add(FormatValue(val));
			}
			listViewStatistics.Items.Add(item);
		}

		private static string FormatValue(object val)
		{
			if (val == null)
				return String.Empty;
			if (val is double)
				return ((double)val).ToString("0.00");
			return val.ToString();
		}

		private void checkBoxRelative_CheckedChanged(object sender, EventArgs e)
		{
			FillList();
		}
	}
}

using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;

using CUtil;
using CStock;

namespace CGrid
{
	/// <summary>
	/// List of a share's quotes, or of its quotes with the values of the indicators the user has
	/// selected (checked), one line per date (MainClass.ListViewShareData, "Show selected indicator values").
	/// </summary>
	public class ListViewShareData : ListView, IListViewShareData, IContextProvider
	{
		private IProgramContext programContext;

		public ListViewShareData()
		{
			this.View = System.Windows.Forms.View.Details;
			this.FullRowSelect = true;
			this.GridLines = true;
			this.HideSelection = false;
		}

		/// <summary>
		/// The program context.
		/// </summary>
		public IProgramContext ProgramContext
		{
			get { return programContext; }
			set { programContext = value; }
		}

		/// <summary>
		/// Shows the quotes: date, open, high, low, close and volume, one line per quote.
		/// </summary>
		/// <param name="ohlc">Open, High, Low, Close</param>
		public void FillQuotes(IListQuotes ohlc)
		{
			this.BeginUpdate();
			try
			{
				this.Clear();
				AddColumn("Date", 90);
				AddColumn("Open", 70);
				AddColumn("High", 70);
				AddColumn("Low", 70);
				AddColumn("Close", 70);
				AddColumn("Volume", 90);
				if(ohlc == null)
					return;

				for(int i = 0; i < ohlc.Count; i++)
				{
					Quote q = ohlc[i];
					if(q == null)
						continue;
					ListViewItem item = new ListViewItem(DateText(q.DATE));
					item.SubItems.Add(NumberText(q.OPENc));
					item.SubItems.Add(NumberText(q.HIGH));
					item.SubItems.Add(NumberText(q.LOW));
					item.SubItems.Add(NumberText(q.CLOSEc));
					item.SubItems.Add(q.VOLUME.ToString(CultureInfo.CurrentCulture));
					this.Items.Add(item);
				}
			}
			finally
			{
				this.EndUpdate();
			}
		}

		/// <summary>
		/// Shows the close of each quote of the share and, beside it, the value of every indicator
		/// the user has checked (the intraday ones, with the intraday quotes, if intraday is true).
		/// </summary>
		public void FillSelectedIndicators(IDataItem dataClass, bool intraday)
		{
			if(dataClass == null || dataClass.DataClass == null)
				return;

			IDataClass dc = dataClass.DataClass;
			IDataProvider provider = dc;
			IIndicators kept = dc.IndicatorsJustGetEm;
			IIndicators indicators = dc.IndicatorsChecked;
			// IndicatorsChecked stores null in the share's own set when none is saved; the chart indexes that set
			if(indicators == null)
				dc.IndicatorsJustGetEm = kept;
			if(intraday)
			{
				provider = dc.DataClassIntraday;
				indicators = dc.IndicatorsIntraday;
			}
			if(provider == null)
				return;

			this.BeginUpdate();
			try
			{
				this.Clear();
				AddColumn("Date", intraday ? 120 : 90);
				AddColumn("Close", 70);

				// the values of each indicator by date
				List<IIndicator> shown = new List<IIndicator>();
				List<Dictionary<DateTime, double>> values = new List<Dictionary<DateTime, double>>();
				if(indicators != null)
				{
					for(int i = 0; i < indicators.Count; i++)
					{
						IIndicator ind = indicators[i];
						if(ind == null)
							continue;
						Dictionary<DateTime, double> byDate = new Dictionary<DateTime, double>();
						try
						{
							ind.Evaluate_Or_CheckIfUpToDate(false);
							IListQuotesBase vals = ind.Values;
							if(vals != null)
							{
								for(int k = 0; k < vals.Count; k++)
								{
									if(vals[k] != null)
										byDate[vals[k].DATE] = vals[k].CLOSEc;
								}
							}
						}
						catch(Exception ex)
						{
							System.Diagnostics.Debug.WriteLine("Error reading indicator values " + ind.ID + " : " + ex.Message);
						}
						shown.Add(ind);
						values.Add(byDate);
						AddColumn(ind.ID, 80);
					}
				}

				IListQuotes quotes = provider.QuoteCollection;
				if(quotes == null)
					return;
				for(int i = 0; i < quotes.Count; i++)
				{
					Quote q = quotes[i];
					if(q == null)
						continue;
					ListViewItem item = new ListViewItem(intraday ? q.DATE.ToString(CultureInfo.CurrentCulture) : DateText(q.DATE));
					item.SubItems.Add(NumberText(q.CLOSEc));
					for(int j = 0; j < values.Count; j++)
					{
						double val;
						if(values[j].TryGetValue(q.DATE, out val))
							item.SubItems.Add(NumberText(val));
						else
							item.SubItems.Add(string.Empty);
					}
					this.Items.Add(item);
				}
			}
			finally
			{
				this.EndUpdate();
			}
		}

		private void AddColumn(string text, int width)
		{
			ColumnHeader ch = new ColumnHeader();
			ch.Text = text;
			ch.Width = width;
			this.Columns.Add(ch);
		}

		private static string DateText(DateTime dt)
		{
			return dt.ToShortDateString();
		}

		private static string NumberText(double d)
		{
			return d.ToString("0.00", CultureInfo.CurrentCulture);
		}
	}
}

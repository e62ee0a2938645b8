using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace CGraph
{
	/// <summary>
	/// Window with the charts of one share: chart 0 shows the share's quotes with the indicators and
	/// extra shares its chart profile puts there, charts 1 and 2 show the profile's lines for them
	/// and are shown only when the profile has lines for them. The scroll bar moves the shown date
	/// range of all charts together.
	/// </summary>
	public class ChartWindow : System.Windows.Forms.Form, IChartWindow
	{
		/// <summary>
		/// Number of charts a window holds (the chart profile knows charts 0, 1 and 2).
		/// </summary>
		private const int numberOfCharts = 3;

		private List<ChartControl> charts;
		// which charts are shown (Control.Visible reads false until the window itself is shown)
		private bool[] chartShown;
		private CStock.IProgramContext programContext;
		private CStock.IDataItem dataItem;

		private System.Windows.Forms.Panel panelCharts;
		private System.Windows.Forms.HScrollBar hScrollBar;
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// A window with its (still empty) charts.
		/// </summary>
		public ChartWindow()
		{
			InitializeComponent();

			charts = new List<ChartControl>();
			chartShown = new bool[numberOfCharts];
			for (int i = 0; i < numberOfCharts; i++)
			{
				ChartControl c = new ChartControl();
				c.ChartNumber = i;
				c.ChartWindow = this;
				c.Name = "chartControl" + i.ToString();
				chartShown[i] = (i == 0);
				c.Visible = chartShown[i];
				charts.Add(c);
				this.panelCharts.Controls.Add(c);
			}
			LayoutCharts();
		}

		/// <summary>
		/// The charts of the window; Charts[0] is the share's chart.
		/// </summary>
		public List<ChartControl> Charts
		{
			get { return charts; }
		}

		/// <summary>
		/// The data item (share) shown in the window.
		/// </summary>
		public CStock.IDataItem DataItem
		{
			get { return dataItem; }
		}

		/// <summary>
		/// The program context the charts read their configuration and indicators from.
		/// </summary>
		public CStock.IProgramContext ProgramContext
		{
			get { return programContext; }
		}

		private bool Intraday
		{
			get
			{
				if (programContext != null && programContext.Configuration != null)
					return programContext.Configuration.IntradayModus;
				return false;
			}
		}

		/// <summary>
		/// Sets the share of the window and plots all its charts. False when the share's chart cannot
		/// be drawn (no quotes).
		/// </summary>
		public bool Initialize_ChartData(CStock.IProgramContext myProgramContext, CStock.IDataItem myDataItem)
		{
			try
			{
				if (myProgramContext == null || myDataItem == null || myDataItem.DataClass == null)
				{
					System.Diagnostics.Debug.Assert(false, "No share or program context given for chart window");
					return false;
				}

				this.programContext = myProgramContext;
				this.dataItem = myDataItem;

				if (this.Intraday)
					this.Text = "Intraday Chart: " + myDataItem.DataClass.Name;
				else
					this.Text = "Chart: " + myDataItem.DataClass.Name;

				for (int i = 0; i < charts.Count; i++)
				{
					ChartControl c = charts[i];
					c.ChartWindow = this;
					c.ProgramContext = myProgramContext;
					c.DataItem = myDataItem;
					c.ResetChart();
				}

				if (!charts[0].Plot_Control(this.Intraday))
					return false;

				PlotOtherCharts(1);
				LayoutCharts();
				ScrollAllCharts(0, 0);
				return true;
			}
			catch (Exception ex)
			{
				System.Diagnostics.Debug.Assert(false, "Error initializing chart window: " + ex.Message);
				return false;
			}
		}

		/// <summary>
		/// True if the chart profile of the share has lines on the chart.
		/// </summary>
		private bool ProfileHasLinesOnChart(int chartNumber)
		{
			if (dataItem == null)
				return false;
			CStock.IProfile profile = dataItem.Profile;
			if (profile == null || profile.ChartLine == null)
				return false;
			for (int i = 0; i < profile.ChartLine.Count; i++)
			{
				if (profile.ChartLine[i] != null && profile.ChartLine[i].ChartNumber == chartNumber)
					return true;
			}
			return false;
		}

		// plots the charts from index first on; a chart without lines is hidden
		private void PlotOtherCharts(int first)
		{
			for (int i = first; i < charts.Count; i++)
			{
				ChartControl c = charts[i];
				bool show = false;
				if (i == 0)
					show = c.Plot_Control(this.Intraday);
				else if (ProfileHasLinesOnChart(i))
					show = c.Plot_Control(this.Intraday);
				else
					c.ResetChart();
				if (i < chartShown.Length)
				{
					chartShown[i] = show || i == 0;
					c.Visible = chartShown[i];
				}
			}
		}

		/// <summary>
		/// Moves the shown range of all charts: the range of the share's chart shifted by indMin at
		/// the start and by indMax at the end is set on every chart. ScrollAllCharts(0, 0) aligns all
		/// charts to the share's chart.
		/// </summary>
		public bool ScrollAllCharts(int indMin, int indMax)
		{
			try
			{
				if (charts.Count < 1)
					return false;

				ChartControl first = charts[0];
				int start = first.IndexStart + indMin;
				int stop = first.IndexStop + indMax;
				int span = stop - start;
				if (span < 1)
					return false;

				// keep the span when the range hits the ends of the data
				if (start < 0)
				{
					start = 0;
					stop = span;
				}
				if (first.IndexMax > 0 && stop > first.IndexMax)
				{
					stop = first.IndexMax;
					start = Math.Max(0, stop - span);
				}

				ScrollCharts(0, start, stop);

				SetScrollBar();
				return true;
			}
			catch (Exception ex)
			{
				System.Diagnostics.Debug.Assert(false, "Error scrolling charts: " + ex.Message);
				return false;
			}
		}

		/// <summary>
		/// Draws the charts anew from the (possibly changed) chart profile, keeping the shown range.
		/// With preserveFirst the share's chart is left as it is and only the other charts are
		/// redrawn.
		/// </summary>
		public bool RefreshWindow(bool preserveFirst)
		{
			try
			{
				if (dataItem == null || programContext == null)
					return false;

				int start = charts[0].IndexStart;
				int stop = charts[0].IndexStop;

				PlotOtherCharts(preserveFirst ? 1 : 0);
				LayoutCharts();

				// the other charts follow the shown range of the share's chart
				ScrollCharts(1, start, stop);
				return true;
			}
			catch (Exception ex)
			{
				System.Diagnostics.Debug.Assert(false, "Error refreshing chart window: " + ex.Message);
				return false;
			}
		}

		// shows start..stop in the charts with data, from the chart at index from on
		private void ScrollCharts(int from, int start, int stop)
		{
			for (int i = from; i < charts.Count; i++)
			{
				ChartControl c = charts[i];
				if (c.IndexMax < 1)
					continue;
				c.IndexStop = stop;
				c.IndexStart = start;
				c.ScrollPlot();
			}
		}

		// the share's chart takes the whole height, or 60 % when further charts are shown
		private void LayoutCharts()
		{
			if (charts == null)
				return;
			List<ChartControl> shown = new List<ChartControl>();
			for (int i = 0; i < charts.Count; i++)
				if (i == 0 || (i < chartShown.Length && chartShown[i]))
					shown.Add(charts[i]);

			int width = panelCharts.ClientSize.Width;
			int height = panelCharts.ClientSize.Height;
			int top = 0;
			for (int i = 0; i < shown.Count; i++)
			{
				int h;
				if (shown.Count == 1)
					h = height;
				else if (i == 0)
					h = height * 6 / 10;
				else if (i == shown.Count - 1)
					h = height - top;
				else
					h = (height - height * 6 / 10) / (shown.Count - 1);
				shown[i].SetBounds(0, top, width, Math.Max(h, 0));
				top += h;
			}
		}

		private void SetScrollBar()
		{
			ChartControl first = charts[0];
			int max = first.IndexMax;
			int span = first.IndexStop - first.IndexStart;
			if (max < 1 || span < 1 || span >= max)
			{
				hScrollBar.Enabled = false;
				return;
			}
			hScrollBar.Enabled = true;
			hScrollBar.Minimum = 0;
			hScrollBar.Maximum = max - 1;
			hScrollBar.LargeChange = span;
			hScrollBar.SmallChange = Math.Max(1, span / 10);
			hScrollBar.Value = Math.Min(Math.Max(first.IndexStart, 0), max - span);
		}

		private void hScrollBar_Scroll(object sender, ScrollEventArgs e)
		{
			int delta = e.NewValue - charts[0].IndexStart;
			if (delta != 0)
				ScrollAllCharts(delta, delta);
		}

		private void panelCharts_Resize(object sender, EventArgs e)
		{
			LayoutCharts();
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.panelCharts = new System.Windows.Forms.Panel();
			this.hScrollBar = new System.Windows.Forms.HScrollBar();
			this.SuspendLayout();
			// 
			// panelCharts
			// 
			this.panelCharts.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelCharts.Name = "panelCharts";
			this.panelCharts.TabIndex = 0;
			this.panelCharts.Resize += new System.EventHandler(this.panelCharts_Resize);
			// 
			// hScrollBar
			// 
			this.hScrollBar.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.hScrollBar.Name = "hScrollBar";
			this.hScrollBar.TabIndex = 1;
			this.hScrollBar.Enabled = false;
			this.hScrollBar.Scroll += new System.Windows.Forms.ScrollEventHandler(this.hScrollBar_Scroll);
			// 
			// ChartWindow
			// 
			this.ClientSize = new System.Drawing.Size(800, 600);
			this.Controls.Add(this.panelCharts);
			this.Controls.Add(this.hScrollBar);
			this.Name = "ChartWindow";
			this.Text = "Chart";
			this.ResumeLayout(false);
		}
		#endregion
	}
}

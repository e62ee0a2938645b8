/*
 * Hosts an NPlot plot surface and builds charts for one data item: its quotes as a line or
 * candlestick plot, the indicators its profile enables for this chart number, extra shares named
 * in the profile, and buy/sell markers from a trade step. Plot_Control is the main path: it loads
 * quotes into a fresh plots list, sets the title and index range, and adds plots. It then calls
 * Redraw, which clears the surface, re-adds every entry of plots, styles the axes and attaches the
 * legend and drag interactions. The x data of the most recently created plot feeds xValues, xMin
 * and xMax, which IndexMax and ScrollPlot read. A drag on one chart copies its x axis onto every
 * sibling chart in the parent window. Most methods catch exceptions and report them through
 * Debug.Assert instead of rethrowing, so ProgramContext and DataItem must be set before plotting.
 */
using System;
using System.Data;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using NPlot;


namespace CGraph
{
    /// <summary>
    /// Summary description for ChartControl.
    /// </summary>
    public partial class ChartControl : System.Windows.Forms.Control, CStock.IDataPrividerGraph, CStock.IContextProvider
    {
        //public plot or chart controll
        private IChartWindow chartWindowParent;

        /// <summary>
        /// The surface that actually draws; it is built in InitializeCustom, so any code touching
        /// it must run after that call.
        /// </summary>
        private NPlot.Windows.PlotSurface2D plotSurface;
        /// <summary>
        /// Only SetTitleAndIndex assigns this, setting it to true once the quotes of a Plot_Control
        /// run have passed the checks.
        /// </summary>
        private bool plotChartQuotes;

        // plots ....
        private System.Collections.ArrayList plots;

        // is now a Property ...
        protected CStock.IProgramContext programContext;
        /// <summary>
        /// Line colours are picked by the number of plots already in the list, modulo the palette
        /// size. For example, with ten colours a plot created when eleven plots exist gets index 11
        /// % 10 = 1, Green.
        /// </summary>
        private System.Collections.ArrayList plotColors;
        // Data containers
        private CStock.IListQuotes quotes;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Chart 0 is the main chart: only it plots the share quotes, shows x tick text and places
        /// its legend outside. Higher numbers hide the tick text and are the key for looking up
        /// which indicators and extra shares this chart shows.
        /// </summary>
        private int chartNumber;
        private float penWidth;
        private float penWidthMarker;

        private System.Windows.Forms.ContextMenu contextMenu1;
        private EForms.MenuItem contextMenuProfile;

        /// <summary>
        /// First and last date of the x data of the most recently created line or candle plot,
        /// taken from the ends of the data.
        /// </summary>
        private DateTime xMin, xMax;
        /// <summary>
        /// X values of the most recently created plot, which may be an indicator rather than the
        /// share. ScrollPlot indexes it with indexStart and indexStop, so it must hold DateTime
        /// values.
        /// </summary>
        private System.Collections.ArrayList xValues;

        public delegate void InteractionHandler(object sender);
        public delegate void InteractionHandler_Control(object sender, object axis);

        /// <summary>
        /// Visible window as a half-open index range into xValues: ScrollPlot shows indexStart up
        /// to indexStop - 1.
        /// </summary>
        private int indexStart;
        private int indexStop;

        protected CStock.IDataItem dataItem;

        /// <summary>
        /// The plot surface must exist before AddAllInteractions subscribes to it, so
        /// InitializeCustom runs first.
        /// </summary>
        public ChartControl()
        {
            try
            {

                InitializeComponent();

                InitializeCustom();
                
                penWidth = 1;
                penWidthMarker = 1;

                InitializeComponent();

                // Registers drag interactions so that dragging this chart realigns all sibling
                // charts.
                AddAllInteractions();

                // Chart-Serie
                plots = new ArrayList();

                plotColors = new ArrayList();
                plotColors.Add(Color.Blue);
                plotColors.Add(Color.Green);
                plotColors.Add(Color.Red);
                plotColors.Add(Color.Violet);
                plotColors.Add(Color.Sienna);
                plotColors.Add(Color.Brown);
                plotColors.Add(Color.Purple);
                plotColors.Add(Color.Silver);
                plotColors.Add(Color.Gold);
                plotColors.Add(Color.Olive);

                chartNumber = 0;

            }
            catch (Exception myEC)
            {
                // Construction failures are only reported in debug builds; in release the control
                // stays partly initialised.
                System.Diagnostics.Debug.Assert(false, "Error initializing ChartControl: " + myEC.Message);
            }
        }

        /// <summary>
        /// Exposed so that another chart's SynchronizeAllChartAxis can replace this surface's x
        /// axis.
        /// </summary>
        public NPlot.Windows.PlotSurface2D PlotSurface
        {
            get { return this.plotSurface; }
        }

        public float PenWidth
        {
            get { return penWidth; }
        }

        public CStock.IProgramContext ProgramContext
        {
            get { return programContext; }
            set { programContext = value; }
        }


        public CStock.IDataItem DataItem
        {
            get { return dataItem; }
            set { dataItem = value; }
        }

        public IChartWindow ChartWindow
        {
            get { return chartWindowParent; }
            set { chartWindowParent = value; }
        }

        public bool IsPlottingChartQuotes
        {
            get { return plotChartQuotes; }
        }

        public int ChartNumber
        {
            get { return chartNumber; }
            set { chartNumber = value; }
        }

        /// <summary>
        /// Falls back to daily mode when no program context has been assigned yet.
        /// </summary>
        public bool Intraday
        {
            get
            {
                if (programContext != null)
                    return programContext.Configuration.IntradayModus;
                return false;
            }
        }

        /// <summary>
        /// Negative values are raised to 0; there is no upper clamp here, so values above IndexStop
        /// are kept.
        /// </summary>
        public int IndexStart
        {
            set
            {
                indexStart = value;
                if (indexStart < 0)
                    indexStart = 0;
            }
            get { return indexStart; }
        }

        /// <summary>
        /// Clamped to IndexMax. For example, with 250 x values a request of 300 becomes 250. Before
        /// any plot exists IndexMax is 0, so any positive value is stored as 0.
        /// </summary>
        public int IndexStop
        {
            set
            {
                indexStop = value;
                if (indexStop > IndexMax)
                    indexStop = IndexMax;
            }
            get
            {
                return indexStop;
            }
        }

        /// <summary>
        /// Counts xValues, which follows the last created plot rather than plots[0]. It returns 0
        /// while the plot list is empty, even if xValues still holds data from an earlier run.
        /// </summary>
        public int IndexMax
        {
            get
            {
                if (plots != null && plots.Count > 0)
                {
                    NPlot.IPlot p = plots[0] as NPlot.IPlot;
                    int count = xValues.Count;
                    return count;
                }
                else
                    return 0;
            }
        }

        /// <summary>
        /// One thirtieth of the visible span, capped at 15. For example, a span of 300 gives 10, a
        /// span of 600 gives 20, capped to 15, and a span under 30 gives 0.
        /// </summary>
        private int XOverhead
        {
            get
            {
                int i = (indexStop - indexStart) / 30;
                if (i > 15)
                    i = 15;
                return i;
            }
        }

       
        // plots the legend at the top of the chart
        public void PlotLegend()
        {
            try
            {
                // A new legend replaces the previous one on each call, so repeated redraws do not
                // stack legends.
                NPlot.Legend l = new NPlot.Legend();
                l.AttachTo(NPlot.PlotSurface2D.XAxisPosition.Top, NPlot.PlotSurface2D.YAxisPosition.Left);
                l.VerticalEdgePlacement = NPlot.Legend.Placement.Inside;
                l.BackgroundColor = System.Windows.Forms.Control.DefaultBackColor;
                l.NumberItemsVertically = 1;
                // The main chart reserves room above the plot area for the legend; sub charts
                // overlay it inside to save height.
                if (this.chartNumber == 0)
                {
                    l.HorizontalEdgePlacement = NPlot.Legend.Placement.Outside;
                    l.YOffset = 6;
                }
                else
                {
                    l.HorizontalEdgePlacement = NPlot.Legend.Placement.Inside;
                    l.YOffset = 0;
                }

                l.XOffset = 0;
                this.plotSurface.Legend = l;

                this.plotSurface.Refresh();
            }
            catch (Exception myEC)
            {
                System.Diagnostics.Debug.Assert(false, "Error plotting legend", myEC.Message); ;
            }
        }

        protected override void OnPaint(System.Windows.Forms.PaintEventArgs pe)
        {
            base.OnPaint(pe);
        }

        // pops up: defines the interactions on the plotsurface
        public void AddAllInteractions()
        {
            // Horizontal and vertical drags pan the view, and the axis drag lets the user stretch
            // an axis.
            this.plotSurface.AddInteraction(new NPlot.Windows.PlotSurface2D.Interactions.HorizontalDrag());
            this.plotSurface.AddInteraction(new NPlot.Windows.PlotSurface2D.Interactions.VerticalDrag());
            this.plotSurface.AddInteraction(new NPlot.Windows.PlotSurface2D.Interactions.AxisDrag(true));
          
            // Every interaction end triggers plotInteractionOccured, which pushes this chart's x
            // axis to the other charts.
            this.plotSurface.InteractionOccured += new NPlot.Windows.PlotSurface2D.InteractionHandler(plotInteractionOccured);
        }

        /// <summary>
        /// Builds one DateTimeAxis copied from this surface's x axis and assigns that same instance
        /// to every other chart in the window, so all charts show the same time range. The parent
        /// must be a ChartWindow for the cast to yield its Charts list.
        /// </summary>
        private void SynchronizeAllChartAxis(IChartWindow mycw)
        {
            ChartWindow cw = mycw as ChartWindow;

            NPlot.DateTimeAxis myXAxis = new NPlot.DateTimeAxis(this.plotSurface.XAxis1);

            for (int i = 0; i < cw.Charts.Count; i++)
            {
                ChartControl c = cw.Charts[i];
                if (c != this)
                {
                    if (c.PlotSurface.XAxis1 != null)
                    {
                        // Label and tick text visibility are taken from the sibling's existing
                        // axis, so that chart keeps its own appearance after receiving the copied
                        // range.
                        string l = c.PlotSurface.XAxis1.Label;
                        bool ht = c.PlotSurface.XAxis1.HideTickText;
                        myXAxis.Label = l;
                        myXAxis.HideTickText = ht;
                        // When the drag started on a sub chart, tick text stays hidden on the
                        // copied axis.
                        if (this.chartNumber > 0)
                            myXAxis.HideTickText = true;
                    }
                    c.PlotSurface.XAxis1 = myXAxis;
                    c.PlotSurface.Refresh();
                }
            }
        }

        private void plotInteractionOccured(object sender, object eventObject)
        {
            // relines ....
            this.SynchronizeAllChartAxis(chartWindowParent);
        }

        private void InitializeCustom()
        {
            // Creates the surface, context menu and layout by hand instead of in
            // InitializeComponent.
            this.plotSurface = new NPlot.Windows.PlotSurface2D();

            this.contextMenu1 = new ContextMenu();
            this.contextMenuProfile = new EForms.MenuItem();

            this.SuspendLayout();

            // 
            // plotSurface
            // 
            this.plotSurface.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.plotSurface.Dock = System.Windows.Forms.DockStyle.Fill;
            this.plotSurface.Name = "plotSurface";
            this.plotSurface.TabIndex = 0;
            this.plotSurface.Title = "";
            this.plotSurface.TitleFont = new Font("Arial", 14F, FontStyle.Regular, GraphicsUnit.Pixel);
            // Axes start empty; NPlot builds them when plots are added, and
            // SetPlotSurfaceProperties checks that they exist afterwards.
            this.plotSurface.XAxis1 = null;
            this.plotSurface.XAxis2 = null;
            this.plotSurface.YAxis1 = null;
            this.plotSurface.YAxis2 = null;

            this.plotSurface.Padding = 0;

            // contextMenu1
            // 
            this.contextMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.contextMenuProfile});
            // 
            // contextMenuProfile
            // 
            this.contextMenuProfile.Icon = null;
            this.contextMenuProfile.Index = 0;
            this.contextMenuProfile.OwnerDraw = true;
            this.contextMenuProfile.ShortcutText = "";
            this.contextMenuProfile.Text = "Change Chart Lines";
            // The only menu entry opens the profile dialog, through which the user changes which
            // lines are shown.
            this.contextMenuProfile.Click += new System.EventHandler(this.contextMenuProfile_Click);

            this.ContextMenu = contextMenu1;

            // 
            // ChartControl
            // 
            this.Controls.Add(this.plotSurface);
            this.Name = "ChartControl";
            this.Size = new System.Drawing.Size(368, 200);
            
            this.ResumeLayout(false);
        }


        private void PreRefresh(object sender)
        {
            // Pins the y axis lower bound to zero; YAxis1 must already exist or this throws.
            this.plotSurface.YAxis1.WorldMin = 0;
        }


        // plot all plots, notice the ygaxis scaling ..
        private bool ResetPlotSurface_New()
        {
            try
            {
                // The surface is emptied and rebuilt from the plots list each time, so plots must
                // hold everything that should stay visible.
                this.plotSurface.Clear();

                // An empty list still refreshes so stale drawings vanish; returning false makes
                // callers skip styling, because no axes were created.
                if (this.plots.Count < 1)
                {
                    this.plotSurface.Refresh();
                    return false;
                }

                // The grid is added before the plots.
                PlotGrid();

                for (int i = 0; i < plots.Count; i++)
                {
                    NPlot.IPlot ip = plots[i] as NPlot.IPlot;
                    plotSurface.Add(ip);
                }

                return true;
            }
            catch (Exception myEC)
            {
                System.Diagnostics.Debug.Assert(false, "Error in ResetPlotSurface_New: " + myEC.Message);
                return false;
            }
        }

        /// <summary>
        /// Rebuilds the surface, then verifies that NPlot produced both axes before styling them.
        /// Without axes it returns false and Redraw stops.
        /// </summary>
        private bool SetPlotSurfaceProperties()
        {
            try
            {
                if (!ResetPlotSurface_New())
                    return false;

                // preserve xAxis ... special form
                NPlot.Axis o = this.plotSurface.XAxis1;
                System.Diagnostics.Debug.Assert((o != null), "No xAxis set in");
                if (o == null)
                    return false;
                NPlot.Axis oy = this.plotSurface.YAxis1;
                System.Diagnostics.Debug.Assert((oy != null), "No yAxis set in");
                if (oy == null)
                    return false;

                this.plotSurface.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

                if (o != null)
                    this.plotSurface.XAxis1 = o;

                if (oy != null)
                    this.plotSurface.YAxis1 = oy;


                IPlot ip = plots[0] as IPlot;
                this.plotSurface.PlotBackColor = Color.White; 
                this.plotSurface.BackColor = Color.White;
                this.plotSurface.XAxis1.Color = Color.Black;
                // Stacked sub charts share the main chart's time labels, so theirs are hidden.
                if (this.chartNumber > 0)
                    this.plotSurface.XAxis1.HideTickText = true;
                this.plotSurface.YAxis1.Color = Color.Black;

                return true;
            }
            catch (Exception myEC)
            {
                System.Diagnostics.Debug.Assert(false, "Error in SetPlotSurfaceProperties: " + myEC.Message);
                return false;
            }
        }

        
        // plots will be added to plotsurface
        private bool Redraw()
        {
            // Adjustment runs before the plots are re-added, so the axes are computed from
            // rescaled data. Styling, interactions and the legend follow, because each needs the
            // rebuilt surface.
            try
            {
                AdjustChartLimits();
                
                if (!SetPlotSurfaceProperties())
                    return false;

                AddAllInteractions();

                PlotLegend();

                this.plotSurface.Refresh();

                // Requires programContext; when it is null the exception is caught and Redraw
                // returns false after the surface was already drawn.
                this.programContext.Logfile.WriteTimeSpanLog("   end of redraw ");
                
                return true;
            }
            catch (Exception myEC)
            {
                System.Diagnostics.Debug.Assert(false, "Error redrawing chart: " + myEC.Message);
                return false;
            }
        }

        /// <summary>
        /// Builds a line of closing prices over dates from a quote list whose items must be
        /// IQuoteBase. For an empty list it looks up the data item by name, tries a quote update
        /// and tells the user the outcome. It always ends with an error message and returns null,
        /// so callers must handle null.
        /// </summary>
        private NPlot.LinePlot Create_LinePlot(string name, ICollection dataCollection, bool indicator)
        {
            try
            {
                int count = dataCollection.Count;
                if (count == 0)
                {
                    // find out what's wrong, source probably DataClasItem
                    CStock.IDataItem dic = CStock.TradeEconomy.GetDataItemByID(name);
                    if (dic != null)
                    {
                        CStock.QuoteUpdater myQU = new CStock.QuoteUpdater(programContext);
                        if (myQU.CheckUpdateShare(dic))
                        {
                            System.Windows.Forms.MessageBox.Show("Quotes are updated - please close the window and reopen: " + name);
                        }
                        else
                        {
                            System.Windows.Forms.MessageBox.Show("The profile contains a share, but no data is available, so please first upload from web: " + name);
                        }
                    }
                    System.Windows.Forms.MessageBox.Show("SW Error - data for this chart not available! - " + name);
                    return null;
                }

                ArrayList yAxisArray = new ArrayList();
                ArrayList xAxisArray = new ArrayList();

                System.Collections.IList o = dataCollection as System.Collections.IList;

                for (int i = 0; i < count; i++)
                {
                    // An item that is not IQuoteBase leaves q null; the exception is caught and
                    // the method returns null.
                    CStock.IQuoteBase q = o[i] as CStock.IQuoteBase;

                    double aClose = q.CLOSEc;

                    yAxisArray.Add(aClose);
                    xAxisArray.Add(q.DATE);
                }

                // LinePlot
                NPlot.LinePlot beta = this.Create_LinePlot(yAxisArray, xAxisArray);
                beta.Label = name;
               
                return beta;
            }
            catch (Exception myEC)
            {
               System.Diagnostics.Debug.Assert(false, myEC.Message);
                return null;
            }
        }

        // create from indicator ...
        private NPlot.LinePlot Create_LinePlot(CStock.IIndicator ind)
        {
            try
            {
                ArrayList yAxisArray = new ArrayList();
                ArrayList xAxisArray = new ArrayList();

                // Indicator values are stored as quote-like entries, with the value in CLOSEc and
                // its date in DATE.
                CStock.IListQuotesBase quotes = ind.Values;
                for (int i = 0; i < quotes.Count; i++)
                {
                    xAxisArray.Add(quotes[i].DATE);
                    yAxisArray.Add(quotes[i].CLOSEc);
                }

                // LinePlot
                NPlot.LinePlot beta = this.Create_LinePlot(yAxisArray, xAxisArray);
                // Overrides the data class name that the shared overload assigns.
                beta.Label = ind.Name;
                
                return beta;
            }
            catch (Exception myEC)
            {
                System.Diagnostics.Debug.Assert(false, myEC.Message);
                return null;
            }
        }


        /// <summary>
        /// Shared by both public-facing builders. The colour depends on how many plots exist before
        /// this one is added. For example, with two plots present it gets index 2, Red. It also
        /// resets xValues, xMin and xMax to this plot's x data, which must not be empty.
        /// </summary>
        private NPlot.LinePlot Create_LinePlot(ArrayList yAxisArray, ArrayList xAxisArray)
        {
            NPlot.LinePlot beta = new NPlot.LinePlot();
            beta.OrdinateData = yAxisArray;
            beta.AbscissaData = xAxisArray;

            beta.Color = (System.Drawing.Color)this.plotColors[this.plots.Count % this.plotColors.Count];

            beta.Pen.Width = this.penWidth;

            GetXminXmax(beta);

            // A default label; both callers overwrite it with the share or indicator name.
            beta.Label = this.dataItem.DataClass.Name;

            return beta;
        }


        private void Set_X_Axis()
        {
            // The x axis works in DateTime ticks, the same unit ScrollPlot uses.
            plotSurface.XAxis1.WorldMin = Convert.ToDouble(this.xMin.Ticks);
            plotSurface.XAxis1.WorldMax = Convert.ToDouble(this.xMax.Ticks);
        }


        private void GetXminXmax(NPlot.LinePlot lp)
        {
            // Takes the first and last elements as the limits, so the x data is expected to be in
            // date order.
            xValues = lp.AbscissaData as ArrayList;
            xMin = Convert.ToDateTime(this.xValues[0]);
            xMax = Convert.ToDateTime(this.xValues[this.xValues.Count - 1]);
        }

        private void GetXMinXMax(NPlot.CandlePlot cp)
        {
            // Column 6 is the Date column created by DataTableFromQuotes. An empty table makes
            // Rows[0] throw.
            DataTable dt = cp.DataSource as DataTable;
            xValues = new System.Collections.ArrayList();
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                DataRow dr = dt.Rows[i];
                xValues.Add((DateTime)dr[6]);
            }

            DataRow dr0 = dt.Rows[0];
            DateTime dt0 = (DateTime)dr0[6];
            dr0 = dt.Rows[dt.Rows.Count - 1];
            DateTime dt1 = Convert.ToDateTime(dr0[6]);

            xMin = dt0;
            xMax = dt1;
        }


        private bool AdjustYLinePlot(NPlot.IPlot myPl)
        {
            NPlot.LinePlot mp = myPl as NPlot.LinePlot;

            // Percent scaling runs only when the data item asks for it; otherwise the plot keeps
            // its raw values. The method always returns true.
            if (this.dataItem.Show100PercentGraph)
            {
                ArrayList yArray = mp.OrdinateData as ArrayList ;
                mp.AdjustTo100PercentScale();
            }

            return true;
        }

        private bool AdjustChartLimits()
        {
            try
            {
                if (plots.Count < 1)
                    return false;

                // loop through plots 
                for (int i = 0; i < plots.Count; i++)
                {
                    NPlot.IPlot mypl = plots[i] as NPlot.IPlot;
                    System.Type t = mypl.GetType();

                    // Exact type comparison: only plots whose runtime type is LinePlot itself are
                    // adjusted, while point and candle plots are left unchanged.
                    if (t == typeof(NPlot.PointPlot))
                    {
                    }
                    else if (t == typeof(NPlot.CandlePlot))
                    {
                    }
                    else if (t == typeof(NPlot.LinePlot))
                    {
                        AdjustYLinePlot(mypl);
                    }
                }

                return true;
            }
            catch (Exception myEC)
            {
                System.Diagnostics.Debug.Assert(false, "Error adjusting limits ", myEC.Message);
                return false;
            }
        }

        /// <summary>
        /// Called by ResetPlotSurface_New right after the surface is cleared, so a new grid is
        /// added on every rebuild.
        /// </summary>
        private void PlotGrid()
        {
            try
            {
                Pen gridPen = new Pen(Color.LightGray);
                float[] dashPattern = { 1, 2 };
                gridPen.DashPattern = dashPattern;
                gridPen.DashPattern = dashPattern;
                plotSurface.Add(new Grid());
            }
            catch (Exception ec)
            {
                System.Diagnostics.Debug.Assert(false, "Error plotting grid", ec.Message);
            }
        }

        private void RedrawAndScroll()
        {
            this.Redraw();
            if (this.chartWindowParent != null)
            {
                // Scrolling by zero offsets makes the parent realign all charts to the current
                // window after the redraw.
                chartWindowParent.ScrollAllCharts(0, 0);
            }
            else
            {
                System.Diagnostics.Debug.Assert(false, "Some error - parent window is not set...");
            }
        }

        public void ResetChart()
        {
            try
            {
                // A new list is created rather than the old one cleared, so any other holder of
                // the old list is unaffected.
                this.plots = new ArrayList();

                ResetLimits();

                this.plotSurface.Clear();
                this.plotSurface.Refresh();
            }
            catch (Exception ec)
            {
                System.Diagnostics.Debug.Assert(false, "Error in context menu " + ec.Message);
            }
        }

        /// <summary>
        /// Rows are filled by column index, so the column order must stay Open, Low, High, Close,
        /// AdjClose, Volume, Date. GetXMinXMax reads index 6 as Date. AdjClose and Volume are left
        /// empty, and every item must be an IQuote.
        /// </summary>
        private DataTable DataTableFromQuotes(System.Collections.IList dataCollection)
        {
            DataTable dt = new DataTable();
            DataColumn dc = new DataColumn("Open", typeof(double));
            dt.Columns.Add(dc);
            dc = new DataColumn("Low", typeof(double));
            dt.Columns.Add(dc);
            dc = new DataColumn("High", typeof(double));
            dt.Columns.Add(dc);
            dc = new DataColumn("Close", typeof(double));
            dt.Columns.Add(dc);
            dc = new DataColumn("AdjClose", typeof(double));
            dt.Columns.Add(dc);
            dc = new DataColumn("Volume", typeof(long));
            dt.Columns.Add(dc);
            dc = new DataColumn("Date", typeof(System.DateTime));
            dt.Columns.Add(dc);

            for (int i = 0; i < dataCollection.Count; i++)
            {
                CStock.IQuote q = dataCollection[i] as CStock.IQuote;

                DataRow dr = dt.NewRow();
                dr[6] = q.DATE;
                dr[0] = q.OPENc;
                dr[1] = q.LOW;
                dr[2] = q.HIGH;
                dr[3] = q.CLOSEc;
                dt.Rows.Add(dr);
            }

            return dt;
        }

        private NPlot.CandlePlot Create_CandleStickPlot(System.Collections.IList dataCollection)
        {
            DataTable dt = DataTableFromQuotes(dataCollection);

            CandlePlot candlePlot = new CandlePlot();
            candlePlot.DataSource = dt;
            // Columns are bound by name here, so they must match the names defined in
            // DataTableFromQuotes.
            candlePlot.AbscissaData = "Date";
            candlePlot.OpenData = "Open";
            candlePlot.LowData = "Low";
            candlePlot.HighData = "High";
            candlePlot.CloseData = "Close";
            candlePlot.BearishColor = Color.Red;
            candlePlot.BullishColor = Color.Green;
            candlePlot.Style = CandlePlot.Styles.Filled;

            candlePlot.Label = this.dataItem.DataClass.Name;

            // Sets xValues from the table's dates, so scrolling follows this candle plot.
            GetXMinXMax(candlePlot);

            return candlePlot;
        }

       
        private bool Plot_AdditionalShares()
        {
            // Ids of extra shares the profile assigns to this chart number. Each is drawn with its
            // full QuoteCollection and with the chart style of the main data item. The method
            // always returns true.
            IList<String> cs = CStock.IndicatorUtil.GetAdditionalDataItemsOnCharts(this.chartNumber, this.dataItem.Profile);
            if (cs.Count > 0)
            {
                for (int i = 0; i < cs.Count; i++)
                {
                    string id = cs[i];
                    CStock.IDataItem dic = CStock.TradeEconomy.GetDataItemByID(id);
                    // A share that no longer exists is reported and skipped, and the remaining ids
                    // are still plotted.
                    if (dic == null)
                    {
                        System.Windows.Forms.MessageBox.Show("The data to be shown was probably deleted - please delete this share from the Profile: " + id);
                        continue;
                    }

                    Plot_ShareQuotes(dic.DataClass, dic.DataClass.QuoteCollection);
                }
            }
            return true;
        }

        // check if quotes are available, otherwise assert error
        private bool CheckAndResetQuotes()
        {
            // Every plotting run starts from an empty plot list, so earlier indicator and marker
            // plots are dropped.
            this.plots = new ArrayList();

            this.quotes = null;
            this.quotes = dataItem.DataClass.QuotesChart(programContext.Configuration);

            // plottingchart without indicators
            if (quotes == null || quotes.Count < 1)
            {
                this.plotSurface.Title = "No data available for : " + this.dataItem.DataClass.Name;
                return false;
            }
            else if (quotes.Count < 2)
                return false;

            return true;
        }

        //Plot plot: plot behaviour - set title
        private void SetTitleAndIndex()
        {
            // Zero means no range has been set yet, so the window opens showing all quotes.
            if (indexStop == 0)
                indexStop = quotes.Count;

            
            plotChartQuotes = true;

            // The title shows the name with the last quote's date and close, for example "Name :
            // <date>; <close>".
            this.plotSurface.Title = this.dataItem.DataClass.Name + " : " + quotes[quotes.Count - 1].DATE.ToShortDateString() + "; " + quotes[quotes.Count - 1].CLOSEc.ToString();
        }

        //  Plot plot:  plot if choosen in context menu -  toggle for plotting ...
        public bool Plot_Control(bool intraday )
        {
            try
            {
                // Order matters: quotes must load first, because the title, share plot and trade
                // markers all read this.quotes.
                if (!CheckAndResetQuotes())
                    return false;

                SetTitleAndIndex();

                // Only the main chart draws the share itself; sub charts carry indicators and
                // extra shares.
                if (this.chartNumber == 0)
                    Plot_ShareQuotes(dataItem.DataClass, quotes);

                programContext.Logfile.WriteTimeSpanLog("   after plot share  ");

                if (!dataItem.HideIndicatorsOnChart)
                    Plot_Indicators();
                
                Plot_AdditionalShares();

                // The result of the whole run is whether the final redraw succeeded.
                return Redraw();
            }
            catch (Exception myEC)
            {
                System.Diagnostics.Debug.Assert(false, "Error in PlotChartQuote",myEC.Message);
            }

            return false;
        }


        //  Plot plot: plot quote plotting - base for the next step plotting
        public void Plot_ShareQuotes(CStock.IDataClass myDataClass, CStock.IListQuotes myQuotes)
        {
            try
            {
                NPlot.BasePlot bp = null;

                // The data item's flag chooses candlesticks or a close-price line. A null result
                // from empty data is not added.
                if (this.dataItem.ChartCandleStick)
                {
                    bp = this.Create_CandleStickPlot((System.Collections.IList)myQuotes);
                }
                else
                {
                    programContext.Logfile.WriteTimeSpanLog("    Plot Share: "+ myDataClass.ID);
                    bp = this.Create_LinePlot(myDataClass.Name, (ICollection)myQuotes, false);
                }

                if (bp != null)
                    this.plots.Add(bp);
                
            }
            catch (Exception myEC)
            {
                System.Diagnostics.Debug.Assert(false, "Error in Plot_ShareQuotes " + myEC.Message);
            }
        }

       

        public void SinglePrognosis(bool intraday, CStock.IIndicator ind)
        {
            ind.Prognosis_Advanced(ind.Values.Count - 1, intraday);
            CStock.IPrognosis myP = ind.Prognosis;

            int splits = 100;

            // calc error channel??? draw 2 lines (linear basis with errors) ...
            System.Collections.ArrayList myXs = new ArrayList();
            System.Collections.ArrayList myYs = new ArrayList();

            for (int d1 = 0; d1 < myP.ExtrapolationInterval; d1++)
            {
                double x = ind.Values.Count + d1;

                // calculate alpha, beta and the 2 error lines

                double a = myP.Alpha + myP.Beta * x;

                // The upper and lower lines widen the intercept and slope by their errors divided
                // by the extrapolation interval, and the centre line is Alpha + Beta * x.
                double hi = myP.Alpha + myP.AlphaError / myP.ExtrapolationInterval + (myP.Beta + myP.BetaError / myP.ExtrapolationInterval) * x;
                double lo = myP.Alpha - myP.AlphaError / myP.ExtrapolationInterval + (myP.Beta - myP.BetaError / myP.ExtrapolationInterval) * x;

                double d0 = (a - lo) / (double)splits;
                double d1d0 = (hi - a) / (double)splits;

                // Points are collected going down from the centre towards the lower line, then
                // going up from the centre towards the upper line, all at the same x.
                while (a > lo)
                {
                    myXs.Add(x);
                    myYs.Add(a);
                    a -= d0;
                }

                a = myP.Alpha + myP.Beta * x;
                while (a < hi)
                {
                    myXs.Add(x);
                    myYs.Add(a);
                    a += d1d0;
                }
            }

            double[] xs = new double[myXs.Count];
            double[] ys = new double[myYs.Count];

            for (int d1 = 0; d1 < myXs.Count; d1++)
            {
                xs[d1] = (double)myXs[d1];
                ys[d1] = (double)myYs[d1];
                double dummy = ys[d1];
            }

            System.Diagnostics.Debug.Assert(false, "Prognosis TBD");

        }

        // have to orientate on the created indicators (plotted indicators)
        public void PlotPrognosis(bool intraday)
        {
            try
            {
                CStock.IIndicators ic = null;
                // Intraday runs use the intraday indicator set, and others use the checked
                // indicators. Only indicators enabled for this chart number get a prognosis.
                if (intraday)
                {
                    ic = dataItem.DataClass.IndicatorsIntraday;
                }
                else
                {
                    ic = dataItem.DataClass.IndicatorsChecked ;
                }

                for (int i = 0; i < ic.Count; i++)
                {
                    CStock.IIndicator ind = ic[i] as CStock.IIndicator;
                    if (CStock.IndicatorUtil.GetIndicatorChartStatus(this.chartNumber, ind, this.dataItem.Profile))
                    {
                        SinglePrognosis(intraday, ind);
                    }
                }
            }
            catch (Exception myEC)
            {
                System.Diagnostics.Debug.Assert(false, "Error plotting indicators intraday " + myEC.Message);
            }
        }

        // helpers ...
        private int GetIndexOfQuote(CStock.IListQuotes quotes, CUtil.TradeEvent te)
        {
            // Looks up the quote whose date equals the event date exactly. A negative result means
            // no match, and callers skip such events. The assert message shows the time or the
            // date to suit the mode.
            System.DateTime dt = te.Date;
            int i = quotes.IndexOf(dt);

            if (this.Intraday)
            {
                System.Diagnostics.Debug.Assert((i >= 0), "Quote for date " + dt.ToShortTimeString() + " not found");
            }
            else
            {
                System.Diagnostics.Debug.Assert((i >= 0), "Quote for date " + dt.ToShortDateString() + " not found");
            }

            return i;
        }




        /// <summary>
        /// Collects buy and sell points for this share only, with x as the quote index and y as
        /// that quote's close. It needs this.quotes loaded by Plot_Control. A missing event list is
        /// reported and returns false.
        /// </summary>
        private bool CreateTradeEventCollections_FromTradeSystem(CStock.ITradeStep ts, 
                System.Collections.ArrayList buyCollectionX, System.Collections.ArrayList buyCollectionY,
                ArrayList sellCollectionX, ArrayList sellCollectionY)
        {
            try
            {
                ArrayList myTrades = ts.TradeEvents;
                if (myTrades == null)
                {
                    System.Windows.Forms.MessageBox.Show("No trade events available - pls. run trade simulation first");
                    return false;
                }

                for (int i = 0; i < myTrades.Count; i++)
                {
                    CUtil.TradeEvent te = myTrades[i] as CUtil.TradeEvent;
                    if (te.ShareID == dataItem.DataClass.ID)
                    {

                        int d = GetIndexOfQuote(this.quotes, te);
                        if (d >= 0)
                        {
                            // Matching is a case-insensitive substring test on the trade type
                            // name, so a type containing both words lands in both lists.
                            string s = te.TradeType.ToString().ToUpper();
                            if (s.Contains("BUY"))
                            {
                                buyCollectionX.Add(d);
                                buyCollectionY.Add(this.quotes[d].CLOSEc);
                            }
                            if (s.Contains("SELL"))
                            {
                                sellCollectionX.Add(d);
                                sellCollectionY.Add(this.quotes[d].CLOSEc);
                            }
                        }
                    }
                }

                return true;
            }
            catch (Exception myEC)
            {
                System.Diagnostics.Debug.Assert(false, "Error creating TradeEvents: "+myEC.Message);
                return false;
            }
        }

        /// <summary>
        /// Builds both sides but returns one, chosen by buyOrSell. When there are no events, or no
        /// events for this share, it returns false and xs and ys stay null.
        /// </summary>
        private bool CreateTradeCollections(CStock.ITradeStep ts, out DateTime[] xs, out double[] ys, bool buyOrSell)
        {
            xs = null;
            ys = null;

            ArrayList resBuyX = new ArrayList();
            ArrayList resBuyY = new ArrayList();
            ArrayList resSellX = new ArrayList();
            ArrayList resSellY = new ArrayList();

            if (!CreateTradeEventCollections_FromTradeSystem(ts, resBuyX, resBuyY, resSellX, resSellY))
            {
                return false;
            }

            if (resBuyX.Count < 1 && resSellX.Count < 1)
            {
                System.Windows.Forms.MessageBox.Show("No trade events for this share");
                return false;
            }

            if (buyOrSell)
                CreateArrayFromCollection(ref xs, ref ys, resBuyX, resBuyY);
            else
                CreateArrayFromCollection(ref xs, ref ys, resSellX, resSellY);

            return true;
        }

         //  Plot plot:  mark event or remove marking
        // PlotEvents used for drawing and clearing marked events in charts 
        public bool PlotEvents(bool show, bool intraday, CStock.IProgramContext dH)
        {
            try
            {
                CStock.IDataItem di = null;
                CStock.ITradeStep ts;
                // DoInitialChecks supplies the trade step; plotting stops when it returns false.
                if (!DoInitialChecks(dH, out di, out ts))
                    return false;

                if (show)
                {
                    DateTime[] xs = null;
                    double[] ys = null;
                    CreateTradeCollections(ts, out xs, out ys, true);

                    if (xs.GetLength(0) > 0)
                    {
                        // Buys are green triangles and sells red crosses. Each marker plot goes
                        // both on the surface for immediate display and into plots, so later
                        // redraws keep it.
                        Marker mt = new Marker(Marker.MarkerType.Triangle, 6, new Pen(Color.Green, penWidthMarker));
                        PointPlot pp = new PointPlot();
                        pp.OrdinateData = ys;
                        pp.AbscissaData = xs;
                        pp.Marker = mt;
                        pp.Label = "Buy Events";
                        plotSurface.Add(pp);
                        plots.Add(pp);
                    }

                    CreateTradeCollections(ts, out xs, out ys, false);
                    if (xs.GetLength(0) > 0)
                    {
                        Marker mt = new Marker(Marker.MarkerType.Cross1, 6, new Pen(Color.Red, penWidthMarker));
                        PointPlot pp = new PointPlot();
                        pp.OrdinateData = ys;
                        pp.AbscissaData = xs;
                        pp.Marker = mt;
                        // These labels are the only way marker plots are found again for removal,
                        // so they must match the strings compared below.
                        pp.Label = pp.Label = "Sell Events";
                        plotSurface.Add(pp);
                        plots.Add(pp);
                    }

                    this.plotSurface.Refresh();
                }
                else
                {
                    // Walks backwards so that removing an entry does not shift the entries still
                    // to be visited.
                    for (int i = plots.Count - 1; i > -1; i--)
                    {
                        NPlot.IPlot p = plots[i] as NPlot.IPlot;

                        if (p.Label == "Sell Events" || p.Label == "Buy Events")
                            plots.Remove(p);

                        // Re-clamps and scrolls, re-adds the indicators and redraws so the surface
                        // is rebuilt without the removed markers.
                        RefreshQuotes();
                        // redraw indicators?? 
                        Plot_Indicators();
                        Redraw();
                    }
                }
                this.plotSurface.Refresh();
                return true;

            }
            catch (Exception myEC)
            {
                System.Diagnostics.Debug.Assert(false, "Error in PlotEvents: " + myEC.Message);
                return false;
            }
        }

        
        // helper ....
        private void CreateArrayFromCollection(ref DateTime[] xs, ref double[] ys, ArrayList collX, ArrayList collY)
        {
            // trades    
            xs = new DateTime[collX.Count];
            // Converts the stored quote indices back into dates from this.quotes. For example,
            // index 42 becomes quotes[42].DATE, with its close as the y value.
            ys = new double[collY.Count];
            for (int i = 0; i < collX.Count; i++)
            {
                int d = (int)collX[i];
                xs[i] = quotes[d].DATE;
                ys[i] = Convert.ToDouble(collY[i]);
            }
        }


        private void ResetLimits()
        {
        }

        // SlidingWindich ..., Slide ... 
        public bool ScrollPlot( )
        {
            // Sets the x axis range to the dates at indexStart and indexStop - 1, in ticks. For
            // example, start 100 and stop 150 show quotes 100 to 149. The method returns true in
            // both branches; an empty or inverted range leaves the axis unchanged.
            int dif = this.indexStop - this.indexStart;

            ResetLimits();

            if (dif > 0)
            {
                if (plotSurface.XAxis1 != null)
                {
                    // indexStop must not exceed xValues.Count, which the IndexStop setter ensures
                    // when values pass through it.
                    plotSurface.XAxis1.WorldMin = ((DateTime)xValues[indexStart]).Ticks;
                    plotSurface.XAxis1.WorldMax = ((DateTime)xValues[indexStop - 1]).Ticks;
                }
                plotSurface.Refresh();
                return true;
            }
            else
                return true;
        }

        private CStock.IIndicators GetIndicatorCollection()
        {
            CStock.IIndicators ic = null;

            // Same selection rule as PlotPrognosis, but driven by the configuration instead of a
            // parameter.
            if (this.programContext.Configuration.IntradayModus)
            {
                ic = DataItem.DataClass.IndicatorsIntraday;
            }
            else
            {
                ic = DataItem.DataClass.IndicatorsChecked;
            }

            return ic;
        }

       
        private void CheckIndicator(CStock.IIndicator ind)
        {
            // Acts only for indicators enabled on this chart, when quotes are missing or their
            // count differs from the indicator's values. Missing quotes trigger a reload: intraday
            // reloads the indicator and the intraday part, and daily deserialises the whole class.
            // A count mismatch with quotes present reloads only in intraday mode.
            IList<double> IndVals = ind.ValuesFloat;
            if (CStock.IndicatorUtil.GetIndicatorChartStatus(
                this.chartNumber, ind, this.dataItem.Profile))
            {

                if (dataItem.DataClass.QuoteCollection == null || IndVals.Count != dataItem.DataClass.QuoteCollection.Count)
                {
                    if (dataItem.DataClass.QuoteCollection == null)
                    {
                        if (this.programContext.Configuration.IntradayModus)
                        {
                            // The reassigned ind is a local copy of the reference; the caller
                            // keeps the indicator it passed in.
                            ind = ind.Get_FromXML_OrRecalc();
                            dataItem.DataClass.DeSerialize_IntradayPart();
                        }
                        else
                        {
                            // quotes & indicators
                            object o = dataItem.DataClass as object;
                            dataItem.DataClass.DeSerialize(ref o);
                        }
                    }
                    else
                    {
                        if (this.programContext.Configuration.IntradayModus)
                        {
                            ind = ind.Get_FromXML_OrRecalc();
                            dataItem.DataClass.DeSerialize_IntradayPart();
                        }
                    }
                }
            }
        }

        //  Plot plot: plot indicator if choosen : lineplot: difference to plot chart!
        public void AddIndicator(CStock.IIndicator ind)
        {
            // Registers the indicator once, using the list's Contains test, and creates its plot.
            // Nothing is redrawn here, so the caller must call Redraw or RefreshChart to show it.
            if (!dataItem.DataClass.IndicatorsJustGetEm.Contains(ind))
            {
                dataItem.DataClass.IndicatorsJustGetEm.Add(ind);
                this.Create_IndicatorPlot(ind, true);
            }
        }

        /// <summary>
        /// Plots are matched to indicators by label, so an indicator whose name is already plotted
        /// is skipped. This is what makes repeated Plot_Indicators calls idempotent.
        /// </summary>
        private void Create_IndicatorPlot(CStock.IIndicator ind, bool checkIndicator)
        {
            if (checkIndicator)
                CheckIndicator(ind);

            // check if indicator is plotted, already with recalculated values ...
            for (int i = 0; i < this.plots.Count; i++)
            {
                NPlot.IPlot p = plots[i] as NPlot.IPlot;
                if (p.Label == ind.Name)
                    // if it is a match already, return
                    return;
            }

            try
            {
                // Historical indicators are loaded or recalculated first, and their plots are
                // labelled with the name of the returned indicator.
                CStock.IHistorical dIncl = ind as CStock.IHistorical;
                if (dIncl != null)
                {
                    ind = ind.Get_FromXML_OrRecalc();

                    for (int i = 0; i < dIncl.ResultCollection.Count; i++)
                    {

                        // Create Plot
                        NPlot.LinePlot myP = this.Create_LinePlot(dIncl as CStock.IIndicator);
                        myP.Label = ind.Name;
                        plots.Add(myP);
                    }

                }
                else
                {
                    // Create Plot
                    NPlot.LinePlot myP = this.Create_LinePlot(ind);
                    myP.Label = ind.Name;
                    plots.Add(myP);
                }
           }
            catch (Exception eC)
            {
                System.Diagnostics.Debug.Assert(false, "Error plotting single indicator " + ind.Name, eC.Message);
            }
        }

        // removes plot with myID - removes only doubles
        private void Remove_OtherSharePlots(string myID)
        {
            // Removes every plot labelled myID, walking backwards so removals do not skip entries.
            for (int i = this.plots.Count - 1; i > -1; i--)
            {
                NPlot.IPlot p = plots[i] as NPlot.IPlot;
                if (p.Label == myID)
                {
                    plots.Remove(p);
                }
            }
        }

        private void Remove_IndicatorPlots()
        {
            // Keeps the main share plot, which is labelled with the data class name. It removes
            // plots whose label matches an indicator that is registered but no longer enabled for
            // this chart; plots with other labels, such as markers, stay.
            for (int i = this.plots.Count - 1; i > -1; i--)
            {
                bool tbd = false;
                NPlot.IPlot p = plots[i] as NPlot.IPlot;
                if (p.Label != this.dataItem.DataClass.Name) 
                {
                    for (int d = 0; d < this.dataItem.DataClass.IndicatorsJustGetEm.Count ; d++)
                    {
                        CStock.IIndicator indS = this.dataItem.DataClass.IndicatorsJustGetEm[d] ;
                        if (!CStock.IndicatorUtil.GetIndicatorChartStatus(
                            this.chartNumber, indS, this.dataItem.Profile))
                        {
                            if (p.Label == indS.Name)
                            {
                                tbd = true;
                                break;
                            }
                        }
                    }
                }
                if(tbd)
                    plots.Remove(p);
            }
        }

        private void RefreshQuotes()
        {
            // Passing the current values back through the setters re-clamps them to the present
            // data. For example, a stop of 300 becomes 250 when only 250 x values exist. The
            // scroll then applies the range.
            int j = this.IndexStop;
            int i = this.IndexStart;

            IndexStop = j;
            IndexStart = i;
            ScrollPlot();
        }

        private bool CheckIndicators()
        {
            if (dataItem.DataClass.IndicatorsJustGetEm.Count == 0)
            {

                CStock.IIndicators ic = this.dataItem.DataClass.IndicatorsChecked;
            }

            return true;
        }

        // plot all indicators, which are marked
        private bool Plot_Indicators()
        {
            try
            {
                // Indicators are recomputed for the profile before plotting, so new plots use
                // current values.
                this.dataItem.DataClass.ComputeIndicators_Profile(this.dataItem.Profile);

                for (int i = 0; i < this.dataItem.DataClass.IndicatorsJustGetEm.Count; i++)
                {
                    CStock.IIndicator ind = this.dataItem.DataClass.IndicatorsJustGetEm[i] ;
                    if (CStock.IndicatorUtil.GetIndicatorChartStatus(this.chartNumber, ind, this.dataItem.Profile))
                    {
                        // Records which chart shows the indicator before its plot is created;
                        // plots with existing labels are skipped inside Create_IndicatorPlot.
                        ind.ShowOnChartNumber = this.chartNumber;
                        Create_IndicatorPlot(ind, false);
                        programContext.Logfile.WriteTimeSpanLog("   Create plot for: " + ind.Name);
                    }
                }

                return true;
            }
            catch (Exception myEC)
            {
                System.Diagnostics.Debug.Assert(false, "Error plotting indicators intraday " + myEC.Message);
                return false;
            }
        }

        public bool RefreshChart()
        {
            try
            {
                // Order: drop indicators switched off, re-clamp the window, add indicators
                // switched on, then rebuild the surface from the updated list.
                Remove_IndicatorPlots();

                RefreshQuotes();

                Plot_Indicators();

                return this.Redraw();
            }
            catch (Exception eC)
            {
                System.Diagnostics.Debug.Assert(false, "Error at Refresh_ChartLine" + eC.Message);
                return false;
            }
        }

        private void contextMenuProfile_Click(object sender, System.EventArgs e)
        {
            // Edits the data item's profile; on OK the parent window refreshes, so ChartWindow
            // must be set.
            CTrading.DialogProfile dl = new CTrading.DialogProfile(this.dataItem);
            if (dl.ShowDialog() == DialogResult.OK)
            {
                this.ChartWindow.RefreshWindow(false);
            }
        }

        #region Component Designer generated code

        /// <summary>
        /// Disposes designer-created components; the plot surface and context menu are released
        /// with the control's children and properties.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Only creates the components container, which Dispose releases.
        /// </summary>
        private void InitializeComponent()
        {
            // 
            // ChartControl
            // 
            this.components = new System.ComponentModel.Container();              
        }
        #endregion
    }
}

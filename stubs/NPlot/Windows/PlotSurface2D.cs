// Stand-in for NPlot.Windows.PlotSurface2D of the NPlot plotting library (not served by any registry
// here): the Windows Forms control that draws the added plots with axes, title, legend and grid, and
// lets the user drag the shown range. The drawing is handed on to ZedGraph (ZedGraphControl, NuGet
// package ZedGraph 5.2.1): on Refresh the added drawables are turned into ZedGraph curves.
// Clear removes the drawables, the axes and the interactions (they are added again by the caller);
// the same handler added twice to InteractionOccured is called once.
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using ZedGraph;

namespace NPlot.Windows
{
    /// <summary>
    /// A plot surface control.
    /// </summary>
    public partial class PlotSurface2D : System.Windows.Forms.Control
    {
        /// <summary>
        /// Called after the user has changed the shown range by an interaction.
        /// </summary>
        public delegate void InteractionHandler(object sender, object eventObject);

        private ZedGraphControl zed;
        private ArrayList drawables = new ArrayList();
        private ArrayList interactions = new ArrayList();
        private InteractionHandler interactionOccured;

        private NPlot.Axis xAxis1, xAxis2, yAxis1, yAxis2;
        private NPlot.Legend legend;
        private string title = "";
        private Font titleFont = new Font("Arial", 14F, FontStyle.Regular, GraphicsUnit.Pixel);
        private int padding = 10;
        private System.Drawing.Drawing2D.SmoothingMode smoothingMode = System.Drawing.Drawing2D.SmoothingMode.None;
        private Color plotBackColor = Color.White;

        /// <summary>
        /// A new, empty plot surface.
        /// </summary>
        public PlotSurface2D()
        {
            zed = new ZedGraphControl();
            zed.Dock = DockStyle.Fill;
            zed.IsShowContextMenu = false;
            zed.IsEnableHPan = false;
            zed.IsEnableVPan = false;
            zed.IsEnableHZoom = false;
            zed.IsEnableVZoom = false;
            zed.IsEnableWheelZoom = false;
            zed.PanButtons = MouseButtons.Left;
            zed.PanModifierKeys = Keys.None;
            zed.PanButtons2 = MouseButtons.None;
            zed.ZoomButtons = MouseButtons.None;
            zed.ZoomButtons2 = MouseButtons.None;
            zed.ZoomEvent += new ZedGraphControl.ZoomEventHandler(zed_ZoomEvent);
            // ZedGraphControl's own MouseUp event hides the control's and is never raised.
            ((Control)zed).MouseUp += new MouseEventHandler(zed_MouseUp);
            zed.SizeChanged += new EventHandler(zed_SizeChanged);

            GraphPane pane = zed.GraphPane;
            pane.IsFontsScaled = false;
            pane.IsPenWidthScaled = false;
            pane.Title.Text = "";
            pane.XAxis.Title.Text = "";
            pane.YAxis.Title.Text = "";
            pane.XAxis.Title.IsVisible = false;
            pane.YAxis.Title.IsVisible = false;
            pane.Legend.IsVisible = false;

            this.Controls.Add(zed);
        }

        /// <summary>Title above the plot area.</summary>
        public string Title
        {
            get { return title; }
            set { title = value == null ? "" : value; }
        }

        /// <summary>Font of the title.</summary>
        public Font TitleFont
        {
            get { return titleFont; }
            set { titleFont = value; }
        }

        /// <summary>Space in pixels around the plot.</summary>
        public new int Padding
        {
            get { return padding; }
            set { padding = value; }
        }

        /// <summary>AntiAlias draws smooth lines.</summary>
        public System.Drawing.Drawing2D.SmoothingMode SmoothingMode
        {
            get { return smoothingMode; }
            set { smoothingMode = value; }
        }

        /// <summary>Background colour of the plot area.</summary>
        public Color PlotBackColor
        {
            get { return plotBackColor; }
            set { plotBackColor = value; }
        }

        /// <summary>The bottom x axis; set by Add from the plots' data.</summary>
        public NPlot.Axis XAxis1
        {
            get { return xAxis1; }
            set { xAxis1 = value; }
        }

        /// <summary>The top x axis.</summary>
        public NPlot.Axis XAxis2
        {
            get { return xAxis2; }
            set { xAxis2 = value; }
        }

        /// <summary>The left y axis; set by Add from the plots' data.</summary>
        public NPlot.Axis YAxis1
        {
            get { return yAxis1; }
            set { yAxis1 = value; }
        }

        /// <summary>The right y axis.</summary>
        public NPlot.Axis YAxis2
        {
            get { return yAxis2; }
            set { yAxis2 = value; }
        }

        /// <summary>The legend; null shows none.</summary>
        public NPlot.Legend Legend
        {
            get { return legend; }
            set { legend = value; }
        }

        /// <summary>
        /// Raised after a drag or wheel has changed the shown range; the axes hold the new range.
        /// </summary>
        public event InteractionHandler InteractionOccured
        {
            add
            {
                if (interactionOccured != null)
                {
                    foreach (Delegate d in interactionOccured.GetInvocationList())
                        if (d.Equals(value))
                            return;
                }
                interactionOccured += value;
            }
            remove { interactionOccured -= value; }
        }

        /// <summary>
        /// Adds a plot or the grid. A plot's axes are taken over, or the present axes widened to
        /// take in its data.
        /// </summary>
        public void Add(IDrawable p)
        {
            if (p == null)
                return;
            drawables.Add(p);
            NPlot.BasePlot bp = p as NPlot.BasePlot;
            if (bp != null)
            {
                NPlot.Axis x = bp.SuggestXAxis();
                NPlot.Axis y = bp.SuggestYAxis();
                if (xAxis1 == null)
                    xAxis1 = x;
                else
                    xAxis1.LUB(x);
                if (yAxis1 == null)
                    yAxis1 = y;
                else
                    yAxis1.LUB(y);
            }
        }

        /// <summary>
        /// Removes all drawables, axes and interactions.
        /// </summary>
        public void Clear()
        {
            drawables.Clear();
            interactions.Clear();
            xAxis1 = null;
            xAxis2 = null;
            yAxis1 = null;
            yAxis2 = null;
            ApplyInteractions();
        }

        /// <summary>
        /// Adds a way for the user to change the shown range with the mouse.
        /// </summary>
        public void AddInteraction(Interactions.Interaction i)
        {
            if (i == null)
                return;
            interactions.Add(i);
            ApplyInteractions();
        }

        /// <summary>
        /// Draws the surface anew from its drawables, axes, title and legend.
        /// </summary>
        public override void Refresh()
        {
            BuildPane();
            base.Refresh();
        }

        private void ApplyInteractions()
        {
            bool h = false, v = false, wheel = false;
            foreach (Interactions.Interaction i in interactions)
            {
                if (i is Interactions.HorizontalDrag)
                    h = true;
                else if (i is Interactions.VerticalDrag)
                    v = true;
                else if (i is Interactions.AxisDrag)
                    wheel = true;
            }
            zed.IsEnableHPan = h;
            zed.IsEnableVPan = v;
            zed.IsEnableWheelZoom = wheel;
            zed.IsEnableHZoom = wheel;
            zed.IsEnableVZoom = false;
        }

        private bool IsDateAxis
        {
            get { return xAxis1 is NPlot.DateTimeAxis; }
        }

        // world value of the x axis (ticks on a DateTimeAxis) to the ZedGraph scale (OLE date)
        private double ToZedX(double world)
        {
            if (!IsDateAxis)
                return world;
            long t = (long)world;
            if (t < DateTime.MinValue.Ticks) t = DateTime.MinValue.Ticks;
            if (t > DateTime.MaxValue.Ticks) t = DateTime.MaxValue.Ticks;
            return new XDate(new DateTime(t)).XLDate;
        }

        private double FromZedX(double zedValue)
        {
            if (!IsDateAxis)
                return zedValue;
            return XDate.XLDateToDateTime(zedValue).Ticks;
        }

        private double[] XValues(IList xs)
        {
            double[] r = new double[xs == null ? 0 : xs.Count];
            for (int i = 0; i < r.Length; i++)
            {
                object o = xs[i];
                if (o is DateTime)
                    r[i] = IsDateAxis ? new XDate((DateTime)o).XLDate : ((DateTime)o).Ticks;
                else
                    r[i] = ToZedX(SeriesData.ToDouble(o));
            }
            return r;
        }

        private static SymbolType ToSymbol(NPlot.Marker.MarkerType t)
        {
            switch (t)
            {
                case NPlot.Marker.MarkerType.Cross1: return SymbolType.XCross;
                case NPlot.Marker.MarkerType.Cross2: return SymbolType.Plus;
                case NPlot.Marker.MarkerType.Circle: return SymbolType.Circle;
                case NPlot.Marker.MarkerType.Square: return SymbolType.Square;
                case NPlot.Marker.MarkerType.Triangle: return SymbolType.Triangle;
                case NPlot.Marker.MarkerType.TriangleUp: return SymbolType.Triangle;
                case NPlot.Marker.MarkerType.TriangleDown: return SymbolType.TriangleDown;
                case NPlot.Marker.MarkerType.Diamond: return SymbolType.Diamond;
                default: return SymbolType.None;
            }
        }

        private static void Pair(double[] xs, double[] ys, out double[] x, out double[] y)
        {
            int n = Math.Min(xs.Length, ys.Length);
            x = new double[n];
            y = new double[n];
            Array.Copy(xs, x, n);
            for (int i = 0; i < n; i++)
                y[i] = double.IsNaN(ys[i]) ? PointPair.Missing : ys[i];
        }

        // the curves of one drawable, in drawing order
        private ArrayList Curves(IDrawable d)
        {
            ArrayList r = new ArrayList();
            double[] x, y;
            NPlot.LinePlot lp = d as NPlot.LinePlot;
            if (lp != null)
            {
                Pair(XValues(lp.XList), lp.YValues, out x, out y);
                LineItem li = new LineItem(lp.Label, x, y, lp.Pen.Color, SymbolType.None, lp.Pen.Width);
                li.Line.Style = lp.Pen.DashStyle;
                r.Add(li);
                return r;
            }
            NPlot.PointPlot pp = d as NPlot.PointPlot;
            if (pp != null)
            {
                Pair(XValues(pp.XList), pp.YValues, out x, out y);
                Color c = pp.Marker.Pen != null ? pp.Marker.Pen.Color : Color.Black;
                LineItem li = new LineItem(pp.Label, x, y, c, ToSymbol(pp.Marker.Type));
                li.Line.IsVisible = false;
                li.Symbol.Size = pp.Marker.Size * 2;
                li.Symbol.Border.Width = pp.Marker.Pen != null ? pp.Marker.Pen.Width : 1;
                li.Symbol.Fill = new ZedGraph.Fill(c);
                r.Add(li);
                return r;
            }
            NPlot.CandlePlot cp = d as NPlot.CandlePlot;
            if (cp != null)
            {
                double[] xs = XValues(cp.XList);
                double[] open = cp.Values(cp.OpenData);
                double[] low = cp.Values(cp.LowData);
                double[] high = cp.Values(cp.HighData);
                double[] close = cp.Values(cp.CloseData);
                int n = Math.Min(Math.Min(xs.Length, open.Length), Math.Min(Math.Min(low.Length, high.Length), close.Length));
                if (cp.Style == NPlot.CandlePlot.Styles.Filled)
                {
                    StockPointList spl = new StockPointList();
                    for (int i = 0; i < n; i++)
                        spl.Add(new StockPt(xs[i], high[i], low[i], open[i], close[i], 0));
                    JapaneseCandleStickItem ci = new JapaneseCandleStickItem(cp.Label, spl);
                    ci.Stick.Color = Color.Black;
                    ci.Stick.IsAutoSize = true;
                    ci.Stick.RisingFill = new ZedGraph.Fill(cp.BullishColor);
                    ci.Stick.FallingFill = new ZedGraph.Fill(cp.BearishColor);
                    ci.Stick.RisingBorder = new Border(cp.BullishColor, 1f);
                    ci.Stick.FallingBorder = new Border(cp.BearishColor, 1f);
                    ci.Stick.FallingColor = cp.BearishColor;
                    r.Add(ci);
                }
                else
                {
                    // sticks: one bar series for rising and one for falling candles
                    StockPointList up = new StockPointList();
                    StockPointList down = new StockPointList();
                    for (int i = 0; i < n; i++)
                    {
                        StockPt sp = new StockPt(xs[i], high[i], low[i], open[i], close[i], 0);
                        if (close[i] >= open[i])
                            up.Add(sp);
                        else
                            down.Add(sp);
                    }
                    OHLCBarItem bu = new OHLCBarItem(cp.Label, up, cp.BullishColor);
                    bu.Bar.IsAutoSize = true;
                    OHLCBarItem bd = new OHLCBarItem("", down, cp.BearishColor);
                    bd.Bar.IsAutoSize = true;
                    bd.Label.IsVisible = false;
                    r.Add(bu);
                    r.Add(bd);
                }
            }
            return r;
        }

        private static void SetScale(ZedGraph.Axis za, NPlot.Axis na, double min, double max)
        {
            za.IsVisible = true;
            za.Scale.MinAuto = false;
            za.Scale.MaxAuto = false;
            if (max <= min)
                max = min + 1;
            za.Scale.Min = min;
            za.Scale.Max = max;
            za.Scale.IsVisible = !na.HideTickText;
            // full values at the ticks, no "x 10^3" in a (hidden) axis title
            za.Scale.MagAuto = false;
            za.Scale.Mag = 0;
            za.Color = na.Color;
            za.Scale.FontSpec.FontColor = na.Color;
            za.MajorTic.Color = na.Color;
            za.MinorTic.Color = na.Color;
            za.Title.Text = na.Label == null ? "" : na.Label;
            za.Title.IsVisible = !string.IsNullOrEmpty(na.Label);
        }

        private void BuildPane()
        {
            GraphPane pane = zed.GraphPane;
            pane.CurveList.Clear();

            pane.Title.Text = title;
            pane.Title.IsVisible = !string.IsNullOrEmpty(title);
            if (titleFont != null)
            {
                pane.Title.FontSpec.Family = titleFont.FontFamily.Name;
                pane.Title.FontSpec.Size = titleFont.Unit == GraphicsUnit.Pixel ? titleFont.Size * 72f / 96f : titleFont.SizeInPoints;
                pane.Title.FontSpec.IsBold = titleFont.Bold;
                pane.Title.FontSpec.IsItalic = titleFont.Italic;
            }
            pane.Fill = new ZedGraph.Fill(this.BackColor);
            pane.Chart.Fill = new ZedGraph.Fill(plotBackColor);
            pane.Margin.All = padding;
            zed.IsAntiAlias = smoothingMode == System.Drawing.Drawing2D.SmoothingMode.AntiAlias
                || smoothingMode == System.Drawing.Drawing2D.SmoothingMode.HighQuality;

            bool grid = false;
            foreach (IDrawable d in drawables)
            {
                if (d is NPlot.Grid)
                {
                    grid = true;
                    continue;
                }
                // later drawables on top: ZedGraph draws the first curve of its list last
                foreach (CurveItem ci in Curves(d))
                    pane.CurveList.Insert(0, ci);
            }

            pane.XAxis.Type = IsDateAxis ? AxisType.Date : AxisType.Linear;
            if (xAxis1 != null)
                SetScale(pane.XAxis, xAxis1, ToZedX(xAxis1.WorldMin), ToZedX(xAxis1.WorldMax));
            else
                pane.XAxis.IsVisible = false;
            if (yAxis1 != null)
                SetScale(pane.YAxis, yAxis1, yAxis1.WorldMin, yAxis1.WorldMax);
            else
                pane.YAxis.IsVisible = false;

            foreach (ZedGraph.Axis za in new ZedGraph.Axis[] { pane.XAxis, pane.YAxis })
            {
                za.MajorGrid.IsVisible = grid;
                za.MajorGrid.Color = Color.LightGray;
                za.MajorGrid.DashOn = 1;
                za.MajorGrid.DashOff = 2;
                za.MajorGrid.PenWidth = 1;
            }

            if (legend != null)
            {
                pane.Legend.IsVisible = true;
                pane.Legend.IsReverse = true;
                pane.Legend.IsHStack = legend.NumberItemsVertically == 1;
                pane.Legend.Fill = new ZedGraph.Fill(legend.BackgroundColor);
                pane.Legend.Border.IsVisible = false;
                bool left = legend.YAttach == NPlot.PlotSurface2D.YAxisPosition.Left;
                bool top = legend.XAttach == NPlot.PlotSurface2D.XAxisPosition.Top;
                if (legend.HorizontalEdgePlacement == NPlot.Legend.Placement.Outside)
                {
                    if (top)
                        pane.Legend.Position = left ? LegendPos.TopFlushLeft : LegendPos.Top;
                    else
                        pane.Legend.Position = left ? LegendPos.BottomFlushLeft : LegendPos.Bottom;
                }
                else
                {
                    if (top)
                        pane.Legend.Position = left ? LegendPos.InsideTopLeft : LegendPos.InsideTopRight;
                    else
                        pane.Legend.Position = left ? LegendPos.InsideBotLeft : LegendPos.InsideBotRight;
                }
            }
            else
                pane.Legend.IsVisible = false;

            zed.AxisChange();
            zed.Invalidate();
        }

        // after a pan or wheel zoom: the new range goes back to the axes, then the owner is told
        private void zed_ZoomEvent(ZedGraphControl sender, ZoomState oldState, ZoomState newState)
        {
            GraphPane pane = zed.GraphPane;
            if (xAxis1 != null)
            {
                xAxis1.WorldMin = FromZedX(pane.XAxis.Scale.Min);
                xAxis1.WorldMax = FromZedX(pane.XAxis.Scale.Max);
            }
            if (yAxis1 != null)
            {
                yAxis1.WorldMin = pane.YAxis.Scale.Min;
                yAxis1.WorldMax = pane.YAxis.Scale.Max;
            }
            if (interactionOccured != null)
                interactionOccured(this, newState);
        }

        // the ticks are chosen for the size of the plot, so they are chosen again on a new size
        private void zed_SizeChanged(object sender, EventArgs e)
        {
            if (zed.Width < 1 || zed.Height < 1)
                return;
            using (Graphics g = zed.CreateGraphics())
                zed.MasterPane.ReSize(g, new RectangleF(0, 0, zed.Width, zed.Height));
            zed.AxisChange();
            zed.Invalidate();
        }

        // the right button shows the context menu of this control or of the first parent that has one
        private void zed_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Right)
                return;
            Point screen = zed.PointToScreen(e.Location);
            for (Control c = this; c != null; c = c.Parent)
            {
                if (c.ContextMenu != null)
                {
                    c.ContextMenu.Show(c, c.PointToClient(screen));
                    return;
                }
                if (c.ContextMenuStrip != null)
                {
                    c.ContextMenuStrip.Show(c, c.PointToClient(screen));
                    return;
                }
            }
        }

        /// <summary>
        /// Frees the ZedGraph control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && zed != null)
                zed.Dispose();
            base.Dispose(disposing);
        }
    }
}

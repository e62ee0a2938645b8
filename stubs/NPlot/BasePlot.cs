// Stand-in for NPlot.BasePlot of the NPlot plotting library: the common base of the plots. Each plot
// suggests the axes that fit its data; PlotSurface2D.Add merges them into its own axes.
using System;
using System.Collections;

namespace NPlot
{
    /// <summary>
    /// Base class of all plots.
    /// </summary>
    public abstract class BasePlot : IPlot
    {
        private string label = "";

        /// <summary>
        /// Text shown for the plot in the legend.
        /// </summary>
        public string Label
        {
            get { return label; }
            set { label = value; }
        }

        /// <summary>
        /// The x axis that fits the data of this plot (null when there is no data).
        /// </summary>
        internal abstract Axis SuggestXAxis();

        /// <summary>
        /// The y axis that fits the data of this plot (null when there is no data).
        /// </summary>
        internal abstract Axis SuggestYAxis();

        /// <summary>
        /// The x axis for a list of abscissa values: a DateTimeAxis (world values in ticks) when they
        /// are dates, a LinearAxis otherwise.
        /// </summary>
        internal static Axis SuggestAxis(IList xs)
        {
            if (xs == null || xs.Count == 0)
                return null;
            if (xs[0] is DateTime)
            {
                DateTimeAxis a = new DateTimeAxis();
                SetRange(a, SeriesData.ToDoubles(xs, true));
                return a;
            }
            LinearAxis l = new LinearAxis();
            SetRange(l, SeriesData.ToDoubles(xs, false));
            return l;
        }

        /// <summary>
        /// The y axis for a list of values, widened by a small margin above and below.
        /// </summary>
        internal static Axis SuggestValueAxis(double[] ys)
        {
            if (ys == null || ys.Length == 0)
                return null;
            LinearAxis a = new LinearAxis();
            SetRange(a, ys);
            double span = a.WorldMax - a.WorldMin;
            if (span <= 0)
                span = Math.Abs(a.WorldMax) > 0 ? Math.Abs(a.WorldMax) * 0.1 : 1;
            a.WorldMin -= span * 0.05;
            a.WorldMax += span * 0.05;
            return a;
        }

        private static void SetRange(Axis a, double[] values)
        {
            double min = double.MaxValue, max = double.MinValue;
            foreach (double d in values)
            {
                if (double.IsNaN(d) || double.IsInfinity(d))
                    continue;
                if (d < min) min = d;
                if (d > max) max = d;
            }
            if (min > max)
            {
                min = 0;
                max = 1;
            }
            a.WorldMin = min;
            a.WorldMax = max;
        }
    }
}

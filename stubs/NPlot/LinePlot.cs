// Stand-in for NPlot.LinePlot of the NPlot plotting library: a line through (AbscissaData[i],
// OrdinateData[i]); drawn by PlotSurface2D with ZedGraph.
using System;
using System.Collections;
using System.Drawing;

namespace NPlot
{
    /// <summary>
    /// A line plot.
    /// </summary>
    public class LinePlot : BaseSequencePlot
    {
        private Pen pen = new Pen(Color.Black);

        /// <summary>
        /// Colour of the line (the colour of Pen).
        /// </summary>
        public Color Color
        {
            get { return pen.Color; }
            set { pen.Color = value; }
        }

        /// <summary>
        /// The pen the line is drawn with.
        /// </summary>
        public Pen Pen
        {
            get { return pen; }
            set { pen = value; }
        }

        /// <summary>
        /// Rescales the y values in place to percent of the first non-zero value, so that lines of
        /// different size start at 100 and can be compared. A second call leaves them as they are.
        /// </summary>
        public void AdjustTo100PercentScale()
        {
            IList ys = OrdinateData as IList;
            if (ys == null || ys.Count == 0)
                return;
            double first = 0;
            for (int i = 0; i < ys.Count; i++)
            {
                double d = SeriesData.ToDouble(ys[i]);
                if (!double.IsNaN(d) && d != 0)
                {
                    first = d;
                    break;
                }
            }
            if (first == 0)
                return;
            for (int i = 0; i < ys.Count; i++)
            {
                double d = SeriesData.ToDouble(ys[i]);
                if (!double.IsNaN(d))
                    ys[i] = d / first * 100.0;
            }
        }
    }
}

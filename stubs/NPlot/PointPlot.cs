// Stand-in for NPlot.PointPlot of the NPlot plotting library: a marker at each (AbscissaData[i],
// OrdinateData[i]); drawn by PlotSurface2D with ZedGraph.
using System.Collections;

namespace NPlot
{
    /// <summary>
    /// A plot of single markers.
    /// </summary>
    public class PointPlot : BasePlot
    {
        private object ordinateData;
        private object abscissaData;
        private Marker marker = new Marker(Marker.MarkerType.Circle, 6, new System.Drawing.Pen(System.Drawing.Color.Black));

        /// <summary>
        /// The y values (an IList of numbers).
        /// </summary>
        public object OrdinateData
        {
            get { return ordinateData; }
            set { ordinateData = value; }
        }

        /// <summary>
        /// The x values (an IList of numbers or DateTimes); null means 0, 1, 2, ...
        /// </summary>
        public object AbscissaData
        {
            get { return abscissaData; }
            set { abscissaData = value; }
        }

        /// <summary>
        /// The marker drawn at each point.
        /// </summary>
        public Marker Marker
        {
            get { return marker; }
            set { marker = value; }
        }

        internal IList XList
        {
            get
            {
                IList ys = ordinateData as IList;
                return SeriesData.AbscissaOrIndex(abscissaData, ys == null ? 0 : ys.Count);
            }
        }

        internal double[] YValues
        {
            get { return SeriesData.ToDoubles(ordinateData as IList, false); }
        }

        internal override Axis SuggestXAxis()
        {
            return SuggestAxis(XList);
        }

        internal override Axis SuggestYAxis()
        {
            return SuggestValueAxis(YValues);
        }
    }
}

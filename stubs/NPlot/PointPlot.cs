// Stand-in for NPlot.PointPlot of the NPlot plotting library: a marker at each (AbscissaData[i],
// OrdinateData[i]); drawn by PlotSurface2D with ZedGraph.

namespace NPlot
{
    /// <summary>
    /// A plot of single markers.
    /// </summary>
    public class PointPlot : BaseSequencePlot
    {
        private Marker marker = new Marker(Marker.MarkerType.Circle, 6, new System.Drawing.Pen(System.Drawing.Color.Black));

        /// <summary>
        /// The marker drawn at each point.
        /// </summary>
        public Marker Marker
        {
            get { return marker; }
            set { marker = value; }
        }
    }
}

// Stand-in for NPlot.PlotSurface2D of the NPlot plotting library: here only the positions a legend
// can be attached to; the control itself is NPlot.Windows.PlotSurface2D.
namespace NPlot
{
    /// <summary>
    /// Positions on a plot surface.
    /// </summary>
    public class PlotSurface2D
    {
        /// <summary>Positions of the x axes.</summary>
        public enum XAxisPosition
        {
            Top,
            Bottom
        }

        /// <summary>Positions of the y axes.</summary>
        public enum YAxisPosition
        {
            Left,
            Right
        }
    }
}

// Stand-in for NPlot.IDrawable of the NPlot plotting library (not served by any registry here):
// anything that can be put on a plot surface (plots and the grid). Drawing is done by
// NPlot.Windows.PlotSurface2D, which hands it on to ZedGraph.
namespace NPlot
{
    /// <summary>
    /// Something that can be added to a plot surface.
    /// </summary>
    public interface IDrawable
    {
    }
}

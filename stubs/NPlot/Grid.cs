// Stand-in for NPlot.Grid of the NPlot plotting library: added to a plot surface, it draws the grid
// lines at the major ticks of both axes (ZedGraph's major grid).
namespace NPlot
{
    /// <summary>
    /// Grid lines at the major ticks.
    /// </summary>
    public class Grid : IDrawable
    {
    }
}

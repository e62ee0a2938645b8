// Stand-in for NPlot.IPlot of the NPlot plotting library: a drawable with a legend label.
namespace NPlot
{
    /// <summary>
    /// A plot: a drawable that shows up in the legend under its label.
    /// </summary>
    public interface IPlot : IDrawable
    {
        /// <summary>
        /// Text shown for the plot in the legend.
        /// </summary>
        string Label { get; set; }
    }
}

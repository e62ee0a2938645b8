// Stand-in for NPlot.LinearAxis of the NPlot plotting library: a plain numeric axis.
namespace NPlot
{
    /// <summary>
    /// A numeric axis.
    /// </summary>
    public class LinearAxis : Axis
    {
        /// <summary>A new numeric axis.</summary>
        public LinearAxis()
        {
        }

        /// <summary>A copy of another axis as numeric axis.</summary>
        public LinearAxis(Axis a) : base(a)
        {
        }
    }
}

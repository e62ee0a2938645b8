// Stand-in for NPlot.DateTimeAxis of the NPlot plotting library: an axis whose world values are
// DateTime ticks and whose tick text shows dates.
namespace NPlot
{
    /// <summary>
    /// A date axis (world values in DateTime ticks).
    /// </summary>
    public class DateTimeAxis : Axis
    {
        /// <summary>A new date axis.</summary>
        public DateTimeAxis()
        {
        }

        /// <summary>A copy of another axis as date axis.</summary>
        public DateTimeAxis(Axis a) : base(a)
        {
        }
    }
}

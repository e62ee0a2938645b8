// Stand-in for NPlot.Marker of the NPlot plotting library: the symbol a PointPlot draws.
using System.Drawing;

namespace NPlot
{
    /// <summary>
    /// Shape, size and pen of a point marker.
    /// </summary>
    public class Marker
    {
        /// <summary>
        /// The shapes a marker can take.
        /// </summary>
        public enum MarkerType
        {
            Cross1,
            Cross2,
            Circle,
            Square,
            Triangle,
            TriangleUp,
            TriangleDown,
            Diamond,
            None
        }

        private MarkerType type;
        private int size;
        private Pen pen;

        /// <summary>
        /// A marker of the given shape, size in pixels and pen.
        /// </summary>
        public Marker(MarkerType type, int size, Pen pen)
        {
            this.type = type;
            this.size = size;
            this.pen = pen;
        }

        internal MarkerType Type
        {
            get { return type; }
        }

        internal int Size
        {
            get { return size; }
        }

        internal Pen Pen
        {
            get { return pen; }
        }
    }
}

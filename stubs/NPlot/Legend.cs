// Stand-in for NPlot.Legend of the NPlot plotting library: where and how the labels of the plots are
// listed; drawn by PlotSurface2D as ZedGraph's legend.
using System.Drawing;

namespace NPlot
{
    /// <summary>
    /// The legend of a plot surface.
    /// </summary>
    public class Legend
    {
        /// <summary>Inside or outside of the plot area.</summary>
        public enum Placement
        {
            Inside,
            Outside
        }

        private PlotSurface2D.XAxisPosition xAttach = PlotSurface2D.XAxisPosition.Top;
        private PlotSurface2D.YAxisPosition yAttach = PlotSurface2D.YAxisPosition.Right;
        private Placement horizontalEdgePlacement = Placement.Outside;
        private Placement verticalEdgePlacement = Placement.Outside;
        private Color backgroundColor = Color.White;
        private int numberItemsVertically = -1;
        private int xOffset, yOffset;

        /// <summary>
        /// Attaches the legend to the corner of the plot area at the given axes.
        /// </summary>
        public void AttachTo(PlotSurface2D.XAxisPosition xa, PlotSurface2D.YAxisPosition ya)
        {
            xAttach = xa;
            yAttach = ya;
        }

        /// <summary>Placement against the horizontal (x axis) edge.</summary>
        public Placement HorizontalEdgePlacement
        {
            get { return horizontalEdgePlacement; }
            set { horizontalEdgePlacement = value; }
        }

        /// <summary>Placement against the vertical (y axis) edge.</summary>
        public Placement VerticalEdgePlacement
        {
            get { return verticalEdgePlacement; }
            set { verticalEdgePlacement = value; }
        }

        /// <summary>Background colour.</summary>
        public Color BackgroundColor
        {
            get { return backgroundColor; }
            set { backgroundColor = value; }
        }

        /// <summary>Number of items per column; 1 lists all items in one row.</summary>
        public int NumberItemsVertically
        {
            get { return numberItemsVertically; }
            set { numberItemsVertically = value; }
        }

        /// <summary>Horizontal offset in pixels.</summary>
        public int XOffset
        {
            get { return xOffset; }
            set { xOffset = value; }
        }

        /// <summary>Vertical offset in pixels.</summary>
        public int YOffset
        {
            get { return yOffset; }
            set { yOffset = value; }
        }

        internal PlotSurface2D.XAxisPosition XAttach
        {
            get { return xAttach; }
        }

        internal PlotSurface2D.YAxisPosition YAttach
        {
            get { return yAttach; }
        }
    }
}

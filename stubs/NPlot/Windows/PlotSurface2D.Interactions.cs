// Stand-in for NPlot.Windows.PlotSurface2D.Interactions of the NPlot plotting library: the mouse
// interactions a plot surface can be given. HorizontalDrag and VerticalDrag move the shown range with
// the left button (ZedGraph panning), AxisDrag zooms the x range with the mouse wheel.
namespace NPlot.Windows
{
    public partial class PlotSurface2D
    {
        /// <summary>
        /// The interactions of a plot surface.
        /// </summary>
        public class Interactions
        {
            /// <summary>Base of all interactions.</summary>
            public abstract class Interaction
            {
            }

            /// <summary>Dragging moves the x range.</summary>
            public class HorizontalDrag : Interaction
            {
            }

            /// <summary>Dragging moves the y range.</summary>
            public class VerticalDrag : Interaction
            {
            }

            /// <summary>Changes the scale of the x range (here: with the mouse wheel).</summary>
            public class AxisDrag : Interaction
            {
                private bool enableDragWithCtr;

                /// <summary>A new axis interaction.</summary>
                public AxisDrag(bool enableDragWithCtr)
                {
                    this.enableDragWithCtr = enableDragWithCtr;
                }
            }
        }
    }
}

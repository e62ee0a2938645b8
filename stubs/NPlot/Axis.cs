// Stand-in for NPlot.Axis of the NPlot plotting library: the world range of an axis, its label,
// colour and whether its tick text shows.
using System.Drawing;

namespace NPlot
{
    /// <summary>
    /// An axis of a plot surface.
    /// </summary>
    public abstract class Axis
    {
        private double worldMin;
        private double worldMax;
        private string label = "";
        private bool hideTickText;
        private Color color = Color.Black;

        /// <summary>A new axis with range 0..1.</summary>
        protected Axis()
        {
            worldMin = 0;
            worldMax = 1;
        }

        /// <summary>A copy of another axis.</summary>
        protected Axis(Axis a)
        {
            if (a != null)
            {
                worldMin = a.worldMin;
                worldMax = a.worldMax;
                label = a.label;
                hideTickText = a.hideTickText;
                color = a.color;
            }
        }

        /// <summary>Lowest value shown (DateTime ticks on a DateTimeAxis).</summary>
        public double WorldMin
        {
            get { return worldMin; }
            set { worldMin = value; }
        }

        /// <summary>Highest value shown (DateTime ticks on a DateTimeAxis).</summary>
        public double WorldMax
        {
            get { return worldMax; }
            set { worldMax = value; }
        }

        /// <summary>Caption of the axis.</summary>
        public string Label
        {
            get { return label; }
            set { label = value; }
        }

        /// <summary>True hides the text at the ticks.</summary>
        public bool HideTickText
        {
            get { return hideTickText; }
            set { hideTickText = value; }
        }

        /// <summary>Colour of the axis line, ticks and text.</summary>
        public Color Color
        {
            get { return color; }
            set { color = value; }
        }

        /// <summary>
        /// Widens this axis to take in the range of another (least upper bound).
        /// </summary>
        internal void LUB(Axis a)
        {
            if (a == null)
                return;
            if (a.worldMin < worldMin)
                worldMin = a.worldMin;
            if (a.worldMax > worldMax)
                worldMax = a.worldMax;
        }
    }
}

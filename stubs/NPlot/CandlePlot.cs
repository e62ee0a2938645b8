// Stand-in for NPlot.CandlePlot of the NPlot plotting library: open/low/high/close candles read by
// column name from a DataTable; drawn by PlotSurface2D with ZedGraph.
using System.Collections;
using System.Drawing;

namespace NPlot
{
    /// <summary>
    /// A candle stick plot.
    /// </summary>
    public class CandlePlot : BasePlot
    {
        /// <summary>
        /// How the candles are drawn.
        /// </summary>
        public enum Styles
        {
            /// <summary>Open/close ticks on a high-low stick.</summary>
            Stick,
            /// <summary>Filled bodies (japanese candles).</summary>
            Filled
        }

        private object dataSource;
        private object abscissaData;
        private string openData, lowData, highData, closeData;
        private Color bearishColor = Color.Red;
        private Color bullishColor = Color.Green;
        private Styles style = Styles.Stick;

        /// <summary>
        /// The table holding the columns named below.
        /// </summary>
        public object DataSource
        {
            get { return dataSource; }
            set { dataSource = value; }
        }

        /// <summary>
        /// Name of the x (date) column.
        /// </summary>
        public object AbscissaData
        {
            get { return abscissaData; }
            set { abscissaData = value; }
        }

        /// <summary>Name of the open column.</summary>
        public string OpenData
        {
            get { return openData; }
            set { openData = value; }
        }

        /// <summary>Name of the low column.</summary>
        public string LowData
        {
            get { return lowData; }
            set { lowData = value; }
        }

        /// <summary>Name of the high column.</summary>
        public string HighData
        {
            get { return highData; }
            set { highData = value; }
        }

        /// <summary>Name of the close column.</summary>
        public string CloseData
        {
            get { return closeData; }
            set { closeData = value; }
        }

        /// <summary>Colour of candles that close below their open.</summary>
        public Color BearishColor
        {
            get { return bearishColor; }
            set { bearishColor = value; }
        }

        /// <summary>Colour of candles that close at or above their open.</summary>
        public Color BullishColor
        {
            get { return bullishColor; }
            set { bullishColor = value; }
        }

        /// <summary>Candle style.</summary>
        public Styles Style
        {
            get { return style; }
            set { style = value; }
        }

        internal IList XList
        {
            get { return SeriesData.Column(dataSource, abscissaData); }
        }

        internal double[] Values(string column)
        {
            return SeriesData.ToDoubles(SeriesData.Column(dataSource, column), false);
        }

        internal override Axis SuggestXAxis()
        {
            return SuggestAxis(XList);
        }

        internal override Axis SuggestYAxis()
        {
            double[] lo = Values(lowData);
            double[] hi = Values(highData);
            double[] all = new double[lo.Length + hi.Length];
            lo.CopyTo(all, 0);
            hi.CopyTo(all, lo.Length);
            return SuggestValueAxis(all);
        }
    }
}

// Stand-in for NPlot.BaseSequencePlot of the NPlot plotting library: the base of the plots of one
// sequence of y values (OrdinateData) over x values (AbscissaData), LinePlot and PointPlot.
using System.Collections;

namespace NPlot
{
    /// <summary>
    /// Base class of the plots of one sequence of points.
    /// </summary>
    public abstract class BaseSequencePlot : BasePlot
    {
        private object ordinateData;
        private object abscissaData;

        /// <summary>
        /// The y values (an IList of numbers).
        /// </summary>
        public object OrdinateData
        {
            get { return ordinateData; }
            set { ordinateData = value; }
        }

        /// <summary>
        /// The x values (an IList of numbers or DateTimes); null means 0, 1, 2, ...
        /// </summary>
        public object AbscissaData
        {
            get { return abscissaData; }
            set { abscissaData = value; }
        }

        internal IList XList
        {
            get
            {
                IList ys = ordinateData as IList;
                return SeriesData.AbscissaOrIndex(abscissaData, ys == null ? 0 : ys.Count);
            }
        }

        internal double[] YValues
        {
            get { return SeriesData.ToDoubles(ordinateData as IList, false); }
        }

        internal override Axis SuggestXAxis()
        {
            return SuggestAxis(XList);
        }

        internal override Axis SuggestYAxis()
        {
            return SuggestValueAxis(YValues);
        }
    }
}

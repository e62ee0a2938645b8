/*
 * Applies the inherited trend-minimum calculation to another indicator's values. FunctionOf passes
 * an EvaluateStart gate and reads the source's float values. It checks that a non-share source is
 * available and refreshes the source. It then returns the inherited EvaluateHelper's result for
 * those values, this indicator's dates and the interval.
 */
using System.Collections.Generic;
using System.Collections;
using System.Diagnostics;


using CUtil;
using CStock;
using System.Windows.Forms;

namespace CIndicators
{
    /// <summary>
    /// TrendMin as a function
    /// </summary>
    public class TrendMinF : TrendMin, IIndicatorFunctionOf
    {
        #region constructors
        public TrendMinF()
        {
            NameBase = "TrendMinF";
            indicatorSubTypes = IndicatorSubTypes.LongOrShortAreTheSame;
            rangeType = RangeType.Absolute;
        }//constructor
        #endregion constructors

        #region functionof
        public bool FunctionOf(IIndicator ind, bool isShareType)
        {

            if (!EvaluateStart("TrendMinF"))
                return false;

            IList<double> items1 = ind.ValuesFloat;

            if (!isShareType)
            {
                // Only non-share sources are looked up by name; a missing one returns false.
                bool b = IndicatorIsAvailable(ind.NameBase);
                Debug.Assert(IndicatorIsAvailable(ind.NameBase), "While calculating the indicator - could not find the indicator on which to operate : " + ind.NameBase);
                if (b == false)
                    return false;
            }//if

            ind.Evaluate_Or_CheckIfUpToDate(false);
            // Passes the helper's own success flag straight back to the caller.
            return this.EvaluateHelper(items1, this.DataClassDates, interval);
        }//FunctionOf
        #endregion

    }//class TrendMinF
}

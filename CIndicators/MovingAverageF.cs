/*
 * Runs the inherited exponential moving average over another indicator's values. FunctionOf passes
 * an EvaluateStart gate and reads the source's float values. It checks that a non-share source is
 * available and refreshes the source. It then hands those values and this indicator's dates to the
 * inherited EvaluateHelper.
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
    /// Exponential moving average as a function
    /// </summary>
    public class MovingAverageF : MovingAverageExponential, IIndicatorFunctionOf
    {
        #region constructors
        public MovingAverageF()
        {
            NameBase = "MovingAverageF";
            indicatorSubTypes = IndicatorSubTypes.LongOrShortAreTheSame;
            rangeType = RangeType.Absolute;
        }
        #endregion constructors

        #region overriden functions
        #region IIndicatorFunctionOf Members

        public bool FunctionOf(IIndicator ind, bool isShareType)
        {
            // A false result from EvaluateStart ends the call before the source is touched.
            if (!EvaluateStart("MovingAverageF"))
                return false;


            // The list is taken here, before the refresh call further down.
            IList<double> items1 = ind.ValuesFloat;

            // Share-type sources skip the availability lookup by name.
            if (!isShareType)
            {
                bool b = IndicatorIsAvailable(ind.NameBase);
                Debug.Assert(IndicatorIsAvailable(ind.NameBase), "While calculating the indicator - could not find the indicator on which to operate : " + ind.NameBase);
                if (b == false)
                    return false;
            }//if

            ind.Evaluate_Or_CheckIfUpToDate(false);

            // Results are dated with this indicator's DataClassDates, not the source's dates.
            EvaluateHelper(items1, this.DataClassDates);

            return true;
        }//function
        #endregion
        #endregion overriden functions

    }//class
}

/*
 * Wraps the momentum oscillator so it runs on another indicator's values instead of share prices.
 * FunctionOf passes an EvaluateStart gate and rejects an empty source. It sets the chart
 * placement, checks that a non-share source is available and refreshes the source. It then passes
 * the source's float values and this indicator's dates to the inherited EvaluateHelper.
 */
using System;
using System.Diagnostics;
using CUtil;
using CStock;
using System.Windows.Forms;
namespace CIndicators
{
    /// <summary>
    /// Momentum as a function - related to trend
    /// </summary>
    public class MomentumF : MomentumOscillator, IIndicatorFunctionOf
    {
        #region constructors
        public MomentumF()
        {
            NameBase = "MomentumF";
            indicatorSubTypes = IndicatorSubTypes.LongOrShortAreTheSame;
            rangeType = RangeType.Relative;
        }//constructor
        #endregion constructors

        #region functionof
        public bool FunctionOf(IIndicator ind, bool isShareType)
        {
            if (!EvaluateStart("MomentumF"))
                return false;

            IListQuotesBase lqb = ind.Values;
            //validate 
            Debug.Assert(lqb.Count > 0);
            // Returns false for an empty source before any chart or availability work runs.
            if (lqb.Count < 1)
                return false;

            // Puts the result on an extra Y axis instead of the price axis.
            CanShowOnChart = ShowOnChart.YAxisExtraV2GoodRange;

            if (!isShareType)
            {
                bool b = IndicatorIsAvailable(ind.NameBase);
                Debug.Assert(IndicatorIsAvailable(ind.NameBase), "While calculating the indicator - could not find the indicator on which to operate : " + ind.NameBase);
                if (b == false)
                    return false;
            }//if

            // Refreshes the source so ValuesFloat, read on the next line, reflects current data.
            ind.Evaluate_Or_CheckIfUpToDate(false);

            EvaluateHelper(ind.ValuesFloat, DataClassDates);

            return true;
        }//FunctionOf
        #endregion

    }//class MomentumF
}

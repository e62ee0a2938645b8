/*
 * Computes a two-stage indicator from another indicator. First, TrendMin.EvaluateFunction turns
 * the source's values and dates into a quote list using the current interval. Then the closing
 * value of each quote becomes the input for a three-item expectation. That expectation writes one
 * point per item into values, dated by the source's ValuesDateTime.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Diagnostics;


using CUtil;
using CStock;
using System.Windows.Forms;

namespace CIndicators
{
    /// ///////////////////////////////////////// ///
    /// Expectation of the trend minimum
    /// ///////////////////////////////////////// ///
    public class TrendExpectationF : TrendMin, IIndicatorFunctionOf
    {
        #region constructors
        public TrendExpectationF()
        {
            NameBase = "TrendExpectationF";
            indicatorSubTypes = IndicatorSubTypes.LongOrShortAreTheSame;
            rangeType = RangeType.Absolute;
        }//constructor
        #endregion constructors

        /// <summary>
        /// each day, calculate the expectation over the last 3 items
        /// </summary>
        bool Expectation(IList<double> items1, IList<DateTime> arrDateTime)
        {
            // Uses a fixed window of 3 instead of the interval. The output has as many points as
            // items1, and each point takes its date from arrDateTime at the same index.
            for (int i = 0; i < items1.Count; i++)
            {
                double t = Indicator_Expectation(i, 3, items1, Intraday);
                t = (float)Math.Round(t, 3);
                values.Add(new QuoteBase(arrDateTime[i], t));
            }
            // Returns true on every completed run; there is no failure path here.
            return true;
        }//Expectation


        #region IIndicatorFunctionOf Members

        // single function
        public bool FunctionOf(IIndicator ind, bool isShareType)
        {
            if (!EvaluateStart("TrendExpectationF"))
                return false;

            IList<double> items1 = ind.ValuesFloat;

            if (!isShareType)
            {
                bool b = IndicatorIsAvailable(ind.NameBase);
                Debug.Assert(IndicatorIsAvailable(ind.NameBase), "While calculating the indicator - could not find the indicator on which to operate : " + ind.NameBase);
                if (b == false)
                    return false;
            }//if
            // Refreshes the source before its values and dates are read for the trend step.
            ind.Evaluate_Or_CheckIfUpToDate(false);
            /// 1. perform function on each price item,
            /// 2. calculate the expectation of the resulting vector

            /// 1.
            IListQuotesBase Lqb = TrendMin.EvaluateFunction(ind.ValuesFloat, ind.ValuesDateTime, interval);

            // Copies only the close of each trend quote, so the expectation step works on a plain
            // list with the same count as Lqb.
            items1 = new List<double>();
            for (int i = 0; i < Lqb.Count; i++)
            {
                items1.Add(Lqb[i].CLOSEc);
            }//for

            /// 2.
            Expectation(items1, ind.ValuesDateTime);

            // Reports success once both stages have run; any earlier false return leaves values
            // unfilled.
            return true;
        }//FunctionOf
        #endregion
    }//class TrendExpectationF
}

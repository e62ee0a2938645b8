/*
 * Builds an indicator as a function of another indicator. FunctionOf takes the source's Interval,
 * clears the stored values, checks that a non-share source is available and brings the source up
 * to date. It then passes the source's float values to EvaluateHelper, which stores one rounded
 * Indicator_Expectation result per item.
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
    /// Expectation
    /// ///////////////////////////////////////// ///
    public class Expectation : Indicator, IIndicatorFunctionOf
    {
        #region constructors
        public Expectation()
        {
            NameBase = "Expectation"; 
            indicatorSubTypes = IndicatorSubTypes.LongOrShortAreTheSame;
            rangeType = RangeType.Relative;
        }//constructor
        #endregion constructors

        public override string HelpStringTip
        {
            get
            {
                return "BUY- : if negative or small poistive value and starts growing ; SELL if it starts to fall";
            }
        }//HelpString
        public override string HelpStringShort
        {
            get
            {
                string str = String.Empty;
                return str;
            }
        }
        public override string HelpStringLong
        {
            get
            {
                string str = String.Empty;
                return str;
            }
        }//HelpString

        #region function
        /// <summary>
        /// Adds exactly one point per source item, pairing item i with DataClassDates at index i.
        /// FunctionOf must set Interval before this runs.
        /// </summary>
        void EvaluateHelper(IList<double> arrf)
        {
            for (int i = 0; i < arrf.Count; i++)
            {
                double t = Indicator_Expectation(i, Interval, arrf, Intraday);
                // Rounds to three decimals, so 0.12345 becomes 0.123, then narrows the result to
                // float precision.
                t = (float)Math.Round(t, 3);
                values.Add(new QuoteBase(DataClassDates[i], t));
            }
        }//EvaluateHelper


        public bool FunctionOf(IIndicator ind, bool isShareType)
        {
            Interval = ind.Interval;
            // Resets the output so a repeated call does not append to the previous run's points.
            values = new ListQuotesBase();

            if (!isShareType)
            {
                bool b = IndicatorIsAvailable(ind.NameBase);
                // The assert fires only in debug builds; the check of b before it gives the same
                // early false return in release builds.
                Debug.Assert(IndicatorIsAvailable(ind.NameBase), "While calculating the indicator - could not find the indicator on which to operate : " + ind.NameBase);
                if (b == false)
                    return false;
            }//if

            ind.Evaluate_Or_CheckIfUpToDate(false);
            IList<double> arrf = ind.ValuesFloat;

            this.EvaluateHelper(arrf);

            return true;
        }//FunctionOf
        #endregion
    }//class
}

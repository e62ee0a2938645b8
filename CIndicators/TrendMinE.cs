/*
 * Produces, for each value of the TrendMin helper at the same Interval, the result of
 * Indicator_Expectation, rounded to three decimals and paired with the bar date. Evaluate checks
 * the start condition, clears old values, evaluates helpers once, finds TrendMin and hands its
 * values to EvaluateHelper. EvaluateHelper fills the series, marks it evaluated and serializes it.
 * Evaluate returns false when EvaluateStart fails or TrendMin is missing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;

using CStock;
using CIndicators;
using System.Windows.Forms;
using CUtil;

namespace CIndicators
{
    /// <summary>
    /// the second derivative for Quotes-TrendMin
    /// </summary>
    public class TrendMinE : Indicator
    {
        public TrendMinE()
		{
            NameBase = "TrendMinE";
            rangeType = RangeType.Both;
            indicatorSubTypes = IndicatorSubTypes.DERIVATE;
            indicatorsNecessaryNames = new ArrayList();
            // The helper key is "TrendMin_" plus Interval.
            indicatorsNecessaryNames.Add("TrendMin");
        }



        /// <summary>
        /// Output length follows arrFloat, and arrDates must be at least as long. Each value is
        /// computed from the index, the field interval, the whole input series and the Intraday
        /// setting.
        /// </summary>
        protected bool EvaluateHelper(IList<double> arrFloat, IList<DateTime> arrDates)
        {
            for (int i=0; i<arrFloat.Count; i++)
            {
                double value = Indicator_Expectation(i, interval, arrFloat, Intraday);
                value = Math.Round(value, 3);
                values.Add(new QuoteBase(arrDates[i], value));
            }
            isEvaluated = true;
            Serialize();
            return true;
        }
        public override bool Evaluate(DateTime MystartDate)
        {
            // Because this is set before EvaluateStart, it takes effect even when that check
            // returns false.
            this.CanShowOnChart = 2;
            if (EvaluateStart("TrendMinE") == false)
                return false;

            values.Clear();

            if (indicatorsEvaluated == false) EvaluateHelpIndicators();

            Debug.Assert(Parent.SeriesTime != null, "Indicator, quotes = null");
            // The debug assert expects an Interval above 1.
            Debug.Assert(Interval > 1, "LeastSquares - the interval must be > 1 ");

            if (StartTime < Parent.SeriesTime[0])
                StartTime = Parent.SeriesTime[0];

            IIndicator indicator = (indicatorsNecessary[indicatorsNecessaryNames[0] 
                + "_" + Interval.ToString()] as IIndicator);
            // ValuesFloat is read only when TrendMin is present, so a missing TrendMin
            // reaches the assert below.
            IList<double> funcFLoat = indicator != null ? indicator.ValuesFloat : null;
            
            if (indicator != null)
            {
                // EvaluateHelper's result, which is always true, is passed through as the result
                // of Evaluate.
                return EvaluateHelper(funcFLoat, DataClassDates);
            }
            else
            {
                Debug.Assert(false, "Help Indicator not found " + indicatorsNecessaryNames[0]);
                // A missing helper leaves the series empty and makes Evaluate return false.
                return false;
            }
        }

        public override string HelpStringTip
        {
            get { return "BUY- : if negative or small poistive value and starts growing ; SELL if it starts to fall"; }
        }
        public override string HelpStringShort
        {
            get
            {
                string hlp = string.Empty;
                return hlp;
            }
        }
        public override string HelpStringLong
        {
            get
            {
                string hlp = string.Empty;
                return hlp;
            }
        }
    }
}

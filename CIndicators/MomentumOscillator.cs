/*
 * Computes a momentum series in which each input value minus the value Interval bars earlier is
 * scaled by 100 divided by the spread of the whole input. Evaluate passes the indicator's own data
 * series and dates to EvaluateHelper, between EvaluateStart, which can stop the work, and
 * EvaluateEnd. EvaluateHelper copies the input into an array, finds its extremes, and emits one
 * value per bar, rounded to three decimals and dated from DataClassDates.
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
	/// Momentum : Quotes[i] - Quotes[i-interval], scaled by 100 / (range of the quotes)
/// </summary>
	public class MomentumOscillator : Indicator
	{
		public MomentumOscillator()
		{
            NameBase = "MomentumOscillator";
            indicatorSubTypes = IndicatorSubTypes.OSCILLATOR;
            rangeType = RangeType.Volatility;
        }
        public override bool Evaluate(DateTime MystartDate)
        {
            if (EvaluateStart("MomentumOscillator") == false)
                return false;

            CanShowOnChart = 2;
            IList<double> arrFloat = DataClassFloats;
            IList<DateTime> arrDates = DataClassDates;
            EvaluateHelper(arrFloat, arrDates);
            EvaluateEnd();
            return true;
        }

        protected void EvaluateHelper(IList<double> arrFloat, IList<DateTime> arrDates)
        {
            // The input is copied into an array. An empty input trips the debug assert and then
            // returns without adding any values.
            double[] val = new double[arrFloat.Count];
            for (int i = 0; i < arrFloat.Count; i++)
                val[i] = arrFloat[i];
            Debug.Assert(val.GetLength(0) > 0,
                "Error evaluating indicator - no data set " + Name);
            if (val.GetLength(0) < 1)
                return;

            // After the loop below, min holds the largest value seen and max the smallest, within
            // these starting bounds, so min - max is the spread. Example: inputs between 10 and 30
            // give min 30, max 10 and coef 100 / 20 = 5.
            double max=100000;
            double min=-20000;
            int i2;

            for (i2 = 0; i2 < arrFloat.Count; i2++)
            {
                if (val[i2] > min)
                    min = val[i2];
                if (val[i2] < max)
                    max = val[i2];
            }
            Debug.Assert(min-max!=0);
            double coef=100/(min-max);
            double retValue = 0;
            // The first Interval bars have no value that far back, so each is measured against the
            // first bar, and the Count guard keeps short inputs in bounds. Example with coef 5:
            // val[3] 14 and val[0] 12 give 10.
            for (i2 = 0; i2 < this.Interval && i2 < arrFloat.Count; i2++)
            {
                retValue = (val[i2] - val[0])*coef;
                retValue = Math.Round(retValue,3);
                values.Add(new QuoteBase(DataClassDates[i2], retValue));
            }
            // From Interval on, the difference spans exactly Interval bars. Example with Interval
            // 10 and coef 5: val[12] 20 and val[2] 16 give 20.
            for (i2 = Interval; i2 < arrFloat.Count; i2++)
            {
                retValue = (val[i2] - val[i2 - Interval])*coef;
                retValue = Math.Round(retValue, 3);
                values.Add(new QuoteBase(DataClassDates[i2], retValue));
            }
        }

        public override string HelpStringTip
        {
            get { return "BUY- : start if negative and starts to grow ; SELL start if positive peak and starts to fall; or if it's zero "; }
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

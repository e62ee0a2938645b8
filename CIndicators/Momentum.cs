/*
 * Builds a momentum series in which each bar holds the change in the data series since the bar
 * Interval positions earlier, rounded to three decimals. Evaluate first calls EvaluateStart, which
 * can stop the run. It then hands DataClassFloats and DataClassDates to EvaluateHelper, which
 * appends exactly one value per input bar to values, and ends with EvaluateEnd.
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
    /// Very simple : Quotes[i] - Quotes[i-interval]
    /// </summary>
    public class Momentum : Indicator
    {
        public Momentum()
		{
            NameBase = "Momentum";
            indicatorSubTypes = IndicatorSubTypes.OSCILLATOR;
            rangeType = RangeType.Volatility;
        }

        public override bool Evaluate(DateTime MystartDate)
        {
            // A false result returns before any values are added and before EvaluateEnd runs.
            if (EvaluateStart("Momentum") == false)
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
            // The copy into an array makes the emptiness check and the indexing below work on a
            // fixed-length snapshot.
            double[] val = new double[arrFloat.Count];
            for (int i = 0; i < arrFloat.Count; i++)
                val[i] = arrFloat[i];
            Debug.Assert(val.GetLength(0) > 0,
                "Error evaluating indicator - no data set " + Name);
            // An empty series adds nothing, so values stays empty.
            if (val.GetLength(0) < 1)
                return;

            double retValue = 0;
            int i2;
            // The first Interval bars have no point Interval bars back, so they are measured
            // against bar 0. Example with closes 10, 12, 11 and Interval 2: the outputs are 0, 2,
            // then 11 - 10 = 1.
            for (i2 = 0; i2 < this.Interval && i2 < arrFloat.Count; i2++)
            {
                retValue = (val[i2] - val[0]);
                double valueAdded = Math.Round(retValue, 3);
                values.Add(new QuoteBase(DataClassDates[i2], valueAdded));
            }
            // Starts where the first loop stopped, so no bar is written twice, and it adds nothing
            // when Interval is at least the count. Example with closes 10, 12, 11, 15 and Interval
            // 2: bar 3 gives 15 - 12 = 3.
            for (i2 = Interval; i2 < arrFloat.Count; i2++)
            {
                retValue = (val[i2] - val[i2 - Interval]);
                double valueAdded = Math.Round(retValue, 3);
                values.Add(new QuoteBase(DataClassDates[i2], valueAdded));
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

/*
 * Marks strong price moves that start at each bar. Evaluate reads the closes in Parent.SeriesClose
 * from the end backwards and gives each start bar a window of five closes that begins with the
 * start close. It finds the top of the first rising run and the bottom of the first falling run in
 * that window. A rise or fall of at least Interval percent is stored as that percentage on the
 * start bar, and other bars stay 0. The filled list is then passed to Serialize.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;
using CUtil;
using CStock;

namespace CIndicators
{
    public class AResult: Indicator
    {
        public AResult()
            : base()
        { 
            NameBase = "AResult";
            this.indicatorSubTypes = IndicatorSubTypes.Decreasing10percent | IndicatorSubTypes.Determination;
            this.rangeType = RangeType.NoRange;
        }
        public override bool Evaluate(DateTime MystartDate)
        {
            // Window length. Start bar s = ii - residuum is judged on closes s to s+4, and s is
            // always at least 1, so bar 0 and the last five bars are never scored.
            int residuum = 5;//how long time to be on bottom - if not - it might have risen

            CanShowOnChart = 2;
            ((IList<QuoteBase>)values).Clear();
            NameBase = "AResult";
            double interval = 0;
            interval = Interval;
            IList<double> sourceValues = Parent.SeriesClose;
            // Adds one zero entry per close, dated from DataClassDates, so that results can later
            // be written by index.
            for (int i = 0; i < sourceValues.Count; i++)
                values.Add(new QuoteBase(DataClassDates[i], 0.0));
            double dtemp = 0;
            double actValueMax;
            double actValueMin;
            double actValue;
            double ActValue;
            double baseValue;
            for (int ii = sourceValues.Count - 1; ii > residuum; ii--)
            {
                actValueMax = 0;
                actValueMin = 0;

                ActValue = sourceValues[ii];
                baseValue = sourceValues[ii - residuum];
                // The first pass always takes the start close, so the peak is at least baseValue
                // and the rise is never negative. It stops at the first close below the one before
                // it. Example: closes 100, 103, 108, 107, 110 give a peak of 108, an 8 percent
                // rise, which is kept when Interval is 5.
                dtemp = -1000000;
                for (int ij = ii - residuum; ij < ii; ij++)
                {
                    actValue = sourceValues[ij];
                    if ((ij > ii - residuum) && (actValue < sourceValues[ij - 1]))
                        break;
                    if (actValue > dtemp)
                        dtemp = actValue;
                }
                if ((dtemp - baseValue) * 100 / baseValue >= interval)
                {
                    actValueMax = (dtemp - baseValue) * 100 / baseValue;
                }
                // The second pass mirrors the first for the falling run, so the resulting change
                // is never positive.
                dtemp = 1000000;
                for (int ij = ii - residuum; ij < ii; ij++)
                {
                    actValue = sourceValues[ij];
                    if ((ij > ii - residuum) && (actValue > sourceValues[ij - 1]))
                        break;
                    if (actValue < dtemp)
                        dtemp = actValue;
                }
                if ((dtemp - baseValue) * 100 / baseValue <= -interval)
                {
                    actValueMin = (dtemp - baseValue) * 100 / baseValue;
                }

                // The two values are equal only when both are 0. When both thresholds are met, the
                // fall is written second and overwrites the rise.
                if (actValueMin != actValueMax)
                {
                    if (actValueMax != 0)
                        values[ii - residuum].CLOSEc = actValueMax;

                    if (actValueMin != 0)
                        values[ii - residuum].CLOSEc = actValueMin;
                }
            }

            isEvaluated = true;
            Serialize();
            return true;
        }
        /// <summary>
        /// All three help texts return the same fixed sentence.
        /// </summary>
        public override string HelpStringTip
        {
            get
            {
                string toBeReturned = string.Empty;
                toBeReturned += "this is the indicator of the known results - for comparison reasons";
                return toBeReturned;
            }
        }
        public override string HelpStringShort
        {
            get
            {
                string toBeReturned = string.Empty;
                toBeReturned += "this is the indicator of the known results - for comparison reasons";
                return toBeReturned;
            }
        }
        public override string HelpStringLong
        {
            get
            {
                string toBeReturned = string.Empty;
                toBeReturned += "this is the indicator of the known results - for comparison reasons";
                return toBeReturned;
            }
        }
    }
}

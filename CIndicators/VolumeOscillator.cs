/*
 * Computes a volume oscillator as the difference between two volume moving averages: the one over
 * twice Interval minus the one over Interval. The constructor registers two VolumeMA helpers.
 * Evaluate has them evaluated for both lengths when that has not been done yet, looks each one up
 * by name and length, and subtracts their values bar by bar. Failures are reported through debug
 * assertions instead of being thrown.
 */
using System;
using System.Collections;
using System.Diagnostics;
using CStock;
using CUtil;


namespace CIndicators
{
    public class VolumeOscillator : Indicator
    {
        public VolumeOscillator()
        {
            NameBase = "VolumeOscillator";
            indicatorSubTypes = IndicatorSubTypes.Volume;
            indicatorsNecessaryNames = new ArrayList();
            indicatorsNecessaryNames.Add("VolumeMA");
            // Listed twice, once for each averaging length; both entries share the same name and
            // are told apart by the interval suffix at lookup.
            indicatorsNecessaryNames.Add("VolumeMA");
        }

        public override bool Evaluate(DateTime MystartDate)
        {
            try
            {
                if (EvaluateStart("VolumeOscillator") == false)
                    return false;

                CanShowOnChart = indicatorGroupType.Chart;
                int[] intervals = new int[2];
                intervals[0] = Interval;
                intervals[1] = Interval * 2;
                // Skipped when indicatorsEvaluated is already true, reusing the helpers' existing
                // values.
                if (indicatorsEvaluated == false)
                {
                    EvaluateHelpIndicators(intervals);
                }
                // Each key joins the helper name and its length, so Interval 7 looks up VolumeMA_7
                // here and VolumeMA_14 on the next line.
                IIndicator qb = indicatorsNecessary[indicatorsNecessaryNames[0] + "_" + Interval.ToString()] as IIndicator;
                IIndicator qb1 = indicatorsNecessary[indicatorsNecessaryNames[0] + "_" + (Interval * 2).ToString()] as IIndicator;//Calculate seperately

                if (qb != null && qb1 != null)
                {
                    IListQuotesBase qblist = qb.Values;
                    IListQuotesBase qb1list = qb1.Values;
                    // Iterates over the fast average's count and reads the slow list at the same
                    // positions, so both lists must have at least that many entries, aligned by
                    // date with DataClassDates.
                    for (int i = 0; i < qblist.Count; i++)
                    {
                        // Example: a slow average of 1200 and a fast one of 1000 give 200. The
                        // result turns negative when recent volume runs above the longer average.
                        double dValue = qb1list[i].CLOSEc - qblist[i].CLOSEc;
                        values.Add(new QuoteBase(DataClassDates[i], dValue));
                    }
                }
                else
                {
                    Debug.Assert(false, "Help Indicator not found " + indicatorsNecessaryNames[0]);
                }
                EvaluateEnd();
            }
            catch (Exception ex)
            {
                // The exception is absorbed after the assertion, so Evaluate still returns true
                // with whatever values were appended before the failure.
                Debug.Assert(false, "Error evaluating indicator : " + Name, ex.Message);
            }

            return true;
        }


        public override string HelpStringTip
        {
            get
            {
                return "BUY- : if OBV is small and trend is rising ; SELL if OBV is large and trend is falling ";
            }
        }

        public override string HelpStringShort
        {
            get
            {
                string sHelp = String.Empty;
                sHelp += "A positive value suggests there is enough market support to continue driving price activity in the direction of the current trend. A negative value suggests there is a lack of support, that prices may begin to become stagnant or reverse";
                return sHelp;
            }
        }

        public override string HelpStringLong
        {
            get
            {
                string sHelp = String.Empty;

                sHelp += "A volume oscillator is an indicator that measures volume in the form of an oscillator by measuring the relationship between two moving averages. The volume oscillator indicator calculates a fast and slow volume moving average. The difference between the two (fast volume moving average minus slow volume moving average) is then plotted as a histogram.";
                sHelp += "The fast volume moving average is usually over a period of 14 either days or weeks. The slow volume moving average is usually 28 either days or weeks. ";
                sHelp += "If a market is rallying, the volume oscillator should rise. When the issue becomes overbought, the oscillator will reverse its direction. If the market is declining or moving in a horizontal direction, the volume should contract.";

                sHelp += "If interval is the interval for the Volume Osciallator (Usually 7)";
                sHelp += "Formula : VolumeMA(interval * 2) - VolumeMA(interval)";

                return sHelp;
            }
        }
    }
}

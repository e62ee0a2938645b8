/*
 * Computes a moving average of volume over Interval bars and appends one dated value for each bar
 * of the parent volume series. Evaluate runs between EvaluateStart and EvaluateEnd and expects a
 * positive Interval.
 */
using System;
using System.Collections.Generic;
using CStock;
using CUtil;

namespace CIndicators
{
    /// <summary>
    /// Details for this indicator can be found at :
    /// http://www.incrediblecharts.com/technical/volume_indicator.php
    /// </summary>
    public class VolumeMA : Indicator
    {
        public VolumeMA()
        {
            NameBase = "VolumeMA";
            indicatorSubTypes = IndicatorSubTypes.Volume;
            rangeType = RangeType.DrawOutside;
        }

        public override bool Evaluate(DateTime MystartDate)
        {
            if (EvaluateStart("VolumeMA") == false)
                return false;

            CanShowOnChart = indicatorGroupType.Chart;
            // Reciprocal of the window length, so the rolling step can multiply instead of divide.
            double dPer = 1.00 / Interval;
            double dTotal = 0;
            IList<long> Volumes = Parent.SeriesVolume;

            for (int i = 0; i < Volumes.Count; i++)
            {
                // Until a full window exists, the value is the mean of all bars so far, summed
                // again from the start on each pass.
                if (i < Interval)
                {
                    double dTot = 0;
                    for (int k = 0; k <= i; k++)
                    {
                        dTot += Volumes[k];
                    }
                    dTotal = dTot / (i + 1);
                }
                else
                {
                    // With a full window, the previous average moves by the entering volume minus
                    // the leaving one, divided by Interval. Example with Interval 3 and volumes 3,
                    // 6, 9, 12: 3, 4.5, 6, then 6 + (12 - 3) / 3 = 9, which is the mean of 6, 9,
                    // 12.
                    dTotal = values[i - 1].CLOSEc + ((Volumes[i] - Volumes[i - Interval]) * dPer);
                }

                values.Add(new QuoteBase(DataClassDates[i], dTotal));
            }


            EvaluateEnd();
            return true;

        }

        public override string HelpStringTip
        {
            get
            {
                return "This is only a secondary signal : if it has a peak (either negative or positive), the share trend is inversed";
            }
        }

        public override string HelpStringShort
        {
            get
            {
                string sHelp = String.Empty;
                return sHelp;
            }
        }

        public override string HelpStringLong
        {
            get
            {
                string sHelp = String.Empty;

                sHelp += "The Medium Average of volume data ";

                return sHelp;
            }
        }
    }
}

/*
 * Computes a volume-weighted, windowed close-location indicator: for each bar it sums ((close −
 * low) − (high − close)) / (high − low) over that bar and up to Interval bars before it, then
 * multiplies the sum by that bar's volume. Evaluate reads the parent's high, low, close and volume
 * series together, between the base class's EvaluateStart and EvaluateEnd calls, and adds one
 * value per bar.
 */
using System;
using System.Collections.Generic;

using CUtil;
using CStock;
using System.Collections;

namespace CIndicators
{
    public class AccumulationDistributionLine : Indicator
    {
        public AccumulationDistributionLine()
        {
            NameBase = "AccumulationDistributionLine";
            indicatorSubTypes = IndicatorSubTypes.Volume;
            rangeType = RangeType.Separate;

            indicatorsNecessaryNames = new ArrayList();
            indicatorsNecessaryNames.Add("VolumeMA");
        }

        public override bool Evaluate(DateTime MystartDate)
        {
            bool state;
            // When the base class start step fails, evaluation stops with false and adds no
            // values.
            state = EvaluateStart("AccumulationDistributionLine");
            if (state == false) return false;

            CanShowOnChart = 3;

            IList<double> highList = this.Parent.SeriesHigh;
            IList<double> lowList = this.Parent.SeriesLow;
            IList<double> clo = this.Parent.SeriesClose;

            IList<long> volume = Parent.SeriesVolume;

            double handVariable = 0;

            // The high, low, close and volume series are read by the same index, so they must be
            // equally long and aligned bar by bar.
            for (int i = 0; i < highList.Count; i++)
            {
                double m = 0;

                // The window runs from i − Interval to i inclusive, so it holds Interval + 1 bars
                // once i ≥ Interval. Earlier windows are clamped to start at 0: Interval 5 and i 2
                // give bars 2, 1 and 0.
                int firstIndex = i - Interval;
                if (firstIndex < 0)
                {
                    firstIndex = 0;
                }

                for (int j = i; j >= firstIndex; j--)
                {
                    double llo = lowList[j];
                    double hhi = highList[j];
                    handVariable = hhi - llo;
                    // A bar whose high equals its low adds 0, because the range itself is left in
                    // handVariable and no division happens.
                    if (handVariable != 0)
                    {
                        // This is the close's position within the bar, from −1 to +1: high 10, low
                        // 8 and close 9.5 give (1.5 − 0.5) / 2 = 0.5.
                        handVariable = (clo[j] - llo - (hhi - clo[j])) / handVariable;
                    }

                    m += handVariable;
                }

                // Only the current bar's volume scales the whole window sum.
                long vol = volume[i];
                double mVol = m * vol;

                values.Add(new QuoteBase(DataClassDates[i], mVol));

            }

            EvaluateEnd();
            return true;
        }

        public override string HelpStringTip
        {
            get
            {
                return "BUY - if small and increasing:  ; SELL if at maximum and falling";
            }
        }

        public override string HelpStringLong
        {
            get
            {
                string strLong = string.Empty;


                strLong += "A Volume indicator - something similar to the OnBalanceVolume";
                strLong += " the strength of the market. If thh difference of close quotes between two day gets larger";
                strLong += " then the market is stronger.";
                strLong += "When the Accumulation/Distribution moves up, it shows that the security is being accumulated, as most of the volume is associated with upward price movement. When the indicator moves down, it shows that the security is being distributed, as most of the volume is associated with downward price movement.";
                strLong += "Divergences between the Accumulation/Distribution and the security's price imply a change is imminent. When a divergence does occur, prices usually change to confirm the Accumulation/Distribution. For example, if the indicator is moving up and the security's price is going down, prices will probably reverse.";
                strLong += "Formula :";
                strLong += "Sum : ((Close - Low) - (High - CLose)) / (High - Low) ";
                strLong += "Indicator developed by Marc Chaikin (as an extension to OnBalance Volume";

                return strLong;
            }
        }
    }
}

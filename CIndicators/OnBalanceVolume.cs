/*
 * Computes On Balance Volume as a running total over the parent series. The first bar's volume
 * seeds the total. Each later bar adds its volume when the close rises, subtracts it when the
 * close falls, and keeps the total unchanged when the close is flat. Evaluate reads volumes and
 * closes from Parent, appends one dated value per bar, and runs between EvaluateStart and
 * EvaluateEnd. The help properties only return display text.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using CStock;
using CUtil;



namespace CIndicators
{
    /// <summary>
    /// Details for this indicator can be found at :
    /// http://www.incrediblecharts.com/technical/obv_on_balance_volume.php
    /// and
    /// http://www.investopedia.com/terms/o/onbalancevolume.asp
    /// </summary>
    public class OnBalanceVolume : Indicator
    {
        public OnBalanceVolume()
        {
            NameBase = "OnBalanceVolume";
            indicatorSubTypes = IndicatorSubTypes.Volume;
            rangeType = RangeType.DrawOutside;
        }

        public override bool Evaluate(DateTime MystartDate)
        {
            // Returns false without appending anything when the shared start step declines.
            if (EvaluateStart("OnBalanceVolume") == false)
                return false;

            CanShowOnChart = indicatorGroupType.Chart;
            IList<long> Volumes = Parent.SeriesVolume;
            IList<double> Closes = Parent.SeriesClose;

            // The loop is bounded by the close count, so Volumes and DataClassDates must hold at
            // least as many entries as Closes.
            for (int i = 0; i < Closes.Count; i++)
            {
                if (i == 0)
                {
                    // The first bar has no previous close to compare against, so its raw volume
                    // becomes the starting total.
                    double dAmountFirst = (double)Convert.ToSingle(Volumes[i]);
                    values.Add(new QuoteBase(DataClassDates[i], dAmountFirst));
                    continue;
                }

                double dAmount = 0;
                dAmount = (double)Convert.ToSingle(Volumes[i]);
                // Example: closes 10, 11, 11, 10 with volumes 100, 200, 50, 30 give totals 100,
                // then 300 (up, volume added), then 300 (flat, volume ignored), then 270 (down,
                // volume subtracted).
                if (Closes[i] > Closes[i - 1])
                {
                    // values[i - 1] is the total appended on the previous pass, so this relies on
                    // values holding exactly one entry for each earlier bar.
                    dAmount += values[i - 1].CLOSEc;
                }
                else
                {
                    if (Closes[i] == Closes[i - 1])
                    {
                        // A flat close discards the volume read above and repeats the previous
                        // total.
                        dAmount = values[i - 1].CLOSEc;
                    }
                    else
                    {
                        // The total can drop below zero when down volume outweighs the running
                        // sum.
                        dAmount = values[i - 1].CLOSEc - dAmount;
                    }
                }
                values.Add(new QuoteBase(DataClassDates[i], dAmount));
            }

            EvaluateEnd();
            return true;
        }



        /// <summary>
        /// Short trading hint shown as a tip; Evaluate does not use it.
        /// </summary>
        public override string HelpStringTip
        {
            get
            {
                return "BUY- : if OBV is small and trend is rising ; SELL if OBV is large and trend is falling and ";
            }
        }

        public override string HelpStringShort
        {
            get
            {
                string sHelp = String.Empty;
                sHelp += "A volume indicator - It shows if volume is flowing into or out of a security";
                return sHelp;
            }
        }

        public override string HelpStringLong
        {
            get
            {
                string sHelp = String.Empty;
                sHelp += " When the security closes higher than the previous close, all of the day's volume is considered up-volume. ";
                sHelp += " When the security closes lower than the previous close, all of the day's volume is considered down-volume.";
                sHelp += "The basic assumption, regarding OBV analysis, is that OBV changes precede price changes. The theory is that smart money can be seen flowing into the security by a rising OBV. When the public then moves into the security, both the security and the OBV will surge ahead.";
                sHelp += " On Balance Volume is calculated by adding the day's volume to a cumulative total when the security's price closes up, ";
                sHelp += " and subtracting the day's volume when the security's price closes down.";
                sHelp += "If today's close is greater than yesterdays close, then today's volume is added to yesterday's OBV, and is considered up volume.";
                sHelp += "OBV(today) = Volume(today)  + OBV(yesterday)";
                sHelp += "If today’s close is less than yesterday’s close, then today’s volume is added to yesterday’s On Balance Volume and it considered down volume:";
                sHelp += "OBV(today) = Volume(today)  - OBV(yesterday)";
                sHelp += "And if today’s close is equal to yesterday’s close then today’s OBV is equal to yesterday’s OBV:";
                sHelp += "OBV(today) = OBV(yesterday)";

                sHelp += "BUY: if OBV is small and trend is rising ; SELL if OBV is large and trend is falling and ";

                sHelp += "Indicator developed by Joseph Granville in 1963";
                return sHelp;
            }
        }
    }
}

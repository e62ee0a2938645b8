/*
 * Computes a stochastic oscillator from the parent's low, high and close series. The three series
 * are copied into working lists. For each bar, a window of up to Interval rows is scanned for the
 * lowest low, the lowest close and the highest high, and the current close is placed against that
 * range as a percentage rounded to three decimals. The lists are trimmed from the front as bars
 * advance, so window positions shift instead of matching bar numbers.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using CStock;
using CIndicators;
using System.Windows.Forms;
using CUtil;
using System.Xml.Serialization;

namespace CIndicators
{
    /// <summary>
    /// 100 * (close of today - lowest close over the interval) / (highest high - lowest low over the interval)
    /// </summary>
    public class Stochastics : Indicator
    {
        public Stochastics()
        {
            NameBase = "Stochastics";
            indicatorSubTypes = IndicatorSubTypes.OSCILLATOR;
            rangeType = RangeType.Volatility;
        }
      
        public override bool Evaluate(DateTime MystartDate)
        {
            if (EvaluateStart("Stochastics") == false)
                return false;

            CanShowOnChart = 3;
            IList<double> lows = new List<double>();
            IList<double> highs = new List<double>();
            IList<double> closes = new List<double>();
            int i;

            //for sync
            for (i = 0; i < Parent.SeriesTime.Count; i++)
            {
                // Filling all three lists from the same index keeps them aligned bar by bar, and
                // removing rows from these copies leaves the parent series untouched.
                lows.Add(Parent.SeriesLow[i]);
                highs.Add(Parent.SeriesHigh[i]);
                closes.Add(Parent.SeriesClose[i]);
            }

            // count is taken before any trimming, so i keeps counting original bars and still
            // picks the matching DataClassDates entry.
            int count = closes.Count;
            for (i = 0; i < count; i++)
            {
                // The minimums start at double.MaxValue; the sentinel -1 assumes prices are not
                // negative, and values below it keep the sentinel.
                double val = double.MaxValue;
                double valH = -1;
                double valL = double.MaxValue;
                // max is the last window position. Before bar Interval the window grows as
                // positions 0 to i. From bar Interval on, one row is dropped from the front of
                // each list per bar, which keeps Interval rows, so position max always holds the
                // current bar.
                int max = Interval - 1;
                if (max > i - 1)
                    max = i;
                else
                {
                    lows.RemoveAt(0);
                    closes.RemoveAt(0);
                    highs.RemoveAt(0);
                }
                // Example with Interval 3 and a window with lows 8, 9, 10, highs 12, 13, 14 and
                // closes 10, 11, 13: the lowest low is 8, the lowest close 10 and the highest high
                // 14, giving (13 - 10) / (14 - 8) * 100 = 50.
                for (int j = 0; j <= max; j++)
                {
                    if ((double)lows[j] < valL)
                        valL = (double)lows[j];
                    if ((double)closes[j] < val)
                        val = (double)closes[j];
                    if ((double)highs[j] > valH)
                        valH = (double)highs[j];
                }

                // This avoids a zero divisor in the formula below, for example with a single bar
                // whose high equals its low.
                if (valH == valL)//the same so return 0
                {
                    values.Add(new QuoteBase(DataClassDates[i], 0));
                    continue;
                }
                // The numerator uses the lowest close in the window, while the divisor uses the
                // low and high extremes.
                double retVal = (closes[max] - val) / (valH - valL) * 100.0;
                retVal = Math.Round(retVal, 3);

                values.Add(new QuoteBase(DataClassDates[i], retVal));
            }
            EvaluateEnd();
            return true;
        }
        public override string HelpStringTip
        {
            get { return "BUY- : start if under 20 ; SELL start if over 80"; }
        }
        public override string HelpStringShort
        {
            get
            {
                string hlp = string.Empty;
                hlp += "Based on the theory that: Closing levels that are consistently near the top of the range indicate accumulation (buying pressure) and those near the bottom of the range indicate distribution (selling pressure). ";
                return hlp;
            }
        }
        public override string HelpStringLong
        {
            get
            {
                string hlp = string.Empty;
                hlp += "Formula is";
                hlp += "100 * (CLOSE(today) - LowestClose(interval) ) / ( HighestHight(interval) - LowestLow(interval))";
                hlp += "Readings below 20 are considered oversold and readings above 80 are considered overbought. However, Lane did not believe that a reading above 80 was necessarily bearish or a reading below 20 bullish. A security can continue to rise after the Stochastic Oscillator has reached 80 and continue to fall after the Stochastic Oscillator has reached 20. Lane believed that some of the best signals occurred when the oscillator moved from overbought territory back below 80 and from oversold territory back above 20.";
                hlp += "Developed by George C. Lane in the late 1950s";
                return hlp;
            }
        }


    }
}

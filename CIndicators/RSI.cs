/*
 * Computes a relative strength index over the parent's close series. A list holds one
 * close-to-close change per bar as a sliding window. For each bar, the gains and losses in the
 * window are summed, their ratio RS becomes 100 - 100 / (1 + RS), and the result is rounded to
 * three decimals and stored with the bar date. Bars before Interval use a shorter window. The work
 * runs between EvaluateStart and EvaluateEnd.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using CStock;
using CIndicators;
using System.Windows.Forms;
using CUtil;

namespace CIndicators
{
	/// <summary>
	/// The Relative Strength Index (RSI) is based on the average closing gains 
	/// and average closing losses over a given time period.
	/// </summary>
	public class RSI : Indicator
	{
        public RSI()
		{
            NameBase = "RSI";
            indicatorSubTypes = IndicatorSubTypes.OSCILLATOR;
            rangeType = RangeType.Volatility;
        }



        public override bool Evaluate(DateTime MystartDate)
        {
            if (EvaluateStart("RSI") == false)
                return false;

            CanShowOnChart = 3;
            // From bar Interval on, the oldest change is removed before the new one is added, so
            // the list stays at Interval entries.
            ArrayList l = new ArrayList();
            IList<double> arrFloat = Parent.SeriesClose;

            double retValue = 0;
            for (int i = 0; i < arrFloat.Count; i++)
            {
                // peri is the number of list entries summed: i on early bars and Interval
                // afterwards.
                int peri = Interval;
                if (i < Interval)
                    peri = i;
                if (i >= Interval)
                {
                    l.RemoveAt(0);
                    retValue = arrFloat[i] - arrFloat[i - 1];
                }
                else
                {
                    // The first bar has no previous close, so a placeholder change of 1 is stored.
                    // It counts as a gain in every early window until it slides out at bar
                    // Interval.
                    if (i == 0)
                    {
                        retValue = 1;
                    }
                    else
                    {
                        retValue = arrFloat[i] - arrFloat[i - 1];
                    }
                }

                l.Add(retValue);

                double dPos = 0;
                double dNeg = 0;
                // Before Interval, the entries summed are those stored on earlier bars, so the
                // current bar's change is not counted yet. From Interval on, they are the last
                // Interval changes, including the current one.
                for (int j = 0; j < peri; j++)
                {
                    double d2=(double)l[j];
                    if (d2 < 0)
                    {
                        dNeg += -d2;
                    }
                    else
                    {
                        dPos += d2;
                    }
                }
                // With gains and no losses, RS is taken as infinite, so RSI is 100. Example:
                // gains of 3 with no losses give 100.
                if (dNeg != 0)
                    dPos = dPos / (double)dNeg;
                else if (dPos != 0)
                    dPos = double.PositiveInfinity;

                // Example: gains of 6 and losses of 2 give RS 3 and RSI 100 - 100 / 4 = 75. With
                // neither gains nor losses, as on the first bar where peri is 0, RS stays 0 and
                // RSI is 0.
                double d = 100 - (100 / (1 + dPos));
                d = Math.Round(d, 3);
                values.Add(new QuoteBase(DataClassDates[i], d));
            }

            EvaluateEnd();
            return true;
        }

        public override string HelpStringTip
        {
            get { return "BUY- : less than 20 ; SELL if larger than 80"; }
        }
        public override string HelpStringShort
        {
            get
            {
                string hlp = string.Empty;
                // The help texts are built by concatenating fragments with no separators between
                // some of them.
                hlp += "The ratio between the close quotes which go up and the one which go down define";
                hlp += " the strength of the market. ";
                return hlp;
            }
        }
        public override string HelpStringLong
        {
            get
            {
                string hlp = string.Empty;
                hlp += "If the difference of close quotes between two day gets larger";
                hlp += " then the market is stronger.";
                hlp += "The formula is RSI = 100 - 100/(1 + RS)";
                hlp += " RS = Sum of gains/Sum of losses";
                hlp += "RS is the sum of quote differences of quotes which go up of the last days, divided by the ones which go down";
                hlp += "The market is overbought if RSI is larger than, say, 80, and oversold if less than 20";
                hlp += "the first RS -ses are the averageGains / average losses";
                hlp += "Indicator developed by Welles J. Wilder Jr.";
                return hlp;
            }
        }
    }
}

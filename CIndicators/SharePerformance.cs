/*
 * Computes each close's percentage change from the close Interval bars earlier, rounds it to three
 * decimals and stores it with the bar date. The work runs between EvaluateStart and EvaluateEnd.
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
    /// the change in percent of the close quote against the close quote interval periods before
    /// </summary>
    public class SharePerformance : Indicator
    {
        public SharePerformance()
		{
            NameBase = "SharePerformance";
            indicatorSubTypes = IndicatorSubTypes.FIRST_DERIVATE;
            rangeType = RangeType.Both;
        }



        public override bool Evaluate(DateTime MystartDate)
        {
            if (EvaluateStart("SharePerformance") == false)
                return false;

            CanShowOnChart = 2;
            int daysBefore = Interval;

            ArrayList list = new ArrayList();
            IList<double> close = Parent.SeriesClose;
            for (int i = 0; i < close.Count; i ++)
            {
                double retVal = 0;
                // Bars before Interval have no close that far back, so they are measured against
                // the first close, and the first bar is always 0. Example with Interval 5: closes
                // 50 and then 55 give 10 at bar 1.
                if (i < daysBefore)
                {
                    retVal = (close[i]-close[0]);
                    retVal = retVal * 100 / close[0];
                }
                else
                {
                    // Example with Interval 2: a close of 40 two bars back and 44 now give (44 -
                    // 40) * 100 / 40 = 10. Because this is double division, a base close of 0
                    // yields an infinite or NaN value instead of an exception.
                    retVal = (close[i] - close[i-daysBefore]);
                    retVal = retVal*100/close[i - daysBefore];
                }
                double roundVal = Math.Round(retVal, 3);
                values.Add(new QuoteBase(DataClassDates[i], roundVal));
            }

            EvaluateEnd();
            return true;
        }

        public override string HelpStringTip
        {
            get { return "BUY- : if negative and starts growing ; SELL if positive and falling"; }
        }
        public override string HelpStringShort
        {
            get
            {
                string hlp = string.Empty;
                // The short help text is a fixed sentence, and the long one is empty.
                hlp += "The first derivateve of a quote series";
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

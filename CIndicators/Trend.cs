/*
 * Counts runs of closes. Each bar after the first gets the length of the current run: positive
 * while the close is not below the previous one, negative while it is below. Two lists track the
 * rising and falling runs, and entering one run resets the other. The result is marked evaluated
 * and serialized directly.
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
    /// the number of consecutive periods in which the close quote 
    /// kept rising (or not falling) or kept falling
    /// </summary>
    public class Trend : Indicator
	{
        public Trend()
		{
            NameBase = "Trend";
            indicatorSubTypes = IndicatorSubTypes.FIRST_DERIVATE;
            rangeType = RangeType.Both;
        }



        public override bool Evaluate(DateTime MystartDate)
        {
            if (EvaluateStart("Trend") == false)
                return false;

            CanShowOnChart = 2;
            ArrayList l=new ArrayList();
            ArrayList l2=new ArrayList();
            // The first bar has no previous close, so it gets 0, dated with the date passed in
            // rather than DataClassDates[0].
            values.Add(new QuoteBase(MystartDate, 0));
            IList<double> arrFloat = Parent.SeriesClose;
            for (int i = 1; i < Parent.SeriesTime.Count; i++)
            {
                // An unchanged close extends the rising run. Example with closes 5, 6, 6, 4: the
                // outputs are 0, 1, 2, -1.
                if (arrFloat[i] >= arrFloat[i - 1])
                {
                    // Continuing or starting a rising run discards the falling run, so the next
                    // drop restarts at -1.
                    l = new ArrayList();
                    l2.Add(arrFloat[i]);
                    double dValue = l2.Count;
                    values.Add(new QuoteBase(DataClassDates[i], dValue));
                }
                else if (arrFloat[i] < arrFloat[i - 1])
                {
                    // A drop discards the rising run, so the next rise or unchanged close restarts
                    // at 1.
                    l2 = new ArrayList();
                    l.Add(arrFloat[i]);
                    double dValue = -l.Count;
                    values.Add(new QuoteBase(DataClassDates[i], dValue));
                }
            }

            isEvaluated = true;
            Serialize();
            return true;
        }

        public override string HelpStringTip
        {
            get { return "BUY- : if at negative minumum ; SELL if at positive maximum"; }
        }
        public override string HelpStringShort
        {
            get
            {
                string hlp = string.Empty;
                // Both help texts here are fixed sentences, and the long one is empty.
                hlp += "The second derivative of a quote series";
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

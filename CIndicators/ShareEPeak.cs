/*
 * Flags turning points in the ShareE helper series at the same Interval. For each bar from
 * Interval on, it takes the Interval + 1 helper values ending at that bar. If the first Interval
 * values move steadily one way and the last value turns back, it stores the change across those
 * first Interval values; otherwise it stores 0. The first Interval bars are padded with 0 so the
 * output keeps one value per bar. The result is marked evaluated and serialized directly.
 */
using System;
using System.Collections;

using CStock;
using CIndicators;
using System.Windows.Forms;
using CUtil;

namespace CIndicators
{
	/// <summary>
	/// given the second derivative in ShareE, return the variation of the derivative 
	/// over the interval if there is a visible enough minimum or maximum, 0 otherwise
	/// </summary>
	public class ShareEPeak : Indicator
	{
		public ShareEPeak()
		{
            NameBase = "ShareEPeak";
            indicatorSubTypes = IndicatorSubTypes.DERIVATE;
            rangeType = RangeType.Both;
            indicatorsNecessaryNames = new ArrayList();
            // The helper is found under "ShareE_" plus Interval.
            indicatorsNecessaryNames.Add("ShareE");
        }


        public override bool Evaluate(DateTime MystartDate)
        {
            if (EvaluateStart("ShareEPeak") == false)
                return false;

            CanShowOnChart = 2;
            if (indicatorsEvaluated == false)
                EvaluateHelpIndicators();

            double secondDerivative;
            IIndicator indicator = (indicatorsNecessary[indicatorsNecessaryNames[0] + "_" + Interval.ToString()] as IIndicator);
            //variationDerivative = value2 - value 0
            double variationDerivative;
            IListQuotesBase values2 = indicator.Values;
            int i;
            // Pads the first Interval slots with zero so the output lines up with the ShareE
            // series; these carry the bar dates.
            for (i = 0; i < this.Interval; i++)
            {
                values.Add(new QuoteBase(DataClassDates[i], 0));
            }
            // In each window, window[Interval] is the current helper value and window[Interval -
            // 1] is the one before it.
            for (i = Interval; i < values2.Count; i++)
            {
                bool isPeak = false;
                //we consider the peaks if the variation in time for 
                //the second derivative
                //is minimal
                ArrayList valuesArraySublist = new ArrayList();
                int j;
                for (j = 0; j <= Interval; j++)
                {
                    valuesArraySublist.Add(values2[i - Interval + j].CLOSEc);
                }
                // This branch accepts a window whose first Interval values never fall and whose
                // last value drops below the one before it, which is a top just before the current
                // bar. Example with Interval 3: 1, 2, 4, 3 passes and gives 4 - 1 = 3.
                if ((double)valuesArraySublist[Interval] < (double)valuesArraySublist[Interval - 1])
                {//looking for min
                    isPeak = true;
                    // With Interval 1 this check loop is empty, so any change between the two
                    // values counts, and the output is 0 because both ends are window[0].
                    for (j = 0; j <= Interval - 2; j++)
                    {
                        if ((double)valuesArraySublist[j] > (double)valuesArraySublist[j + 1])
                        {
                            isPeak = false;
                            break;
                        }
                    }
                }
                if (isPeak == true)
                {
                    // The stored value runs from window[0] to the turning value, leaving out the
                    // current value, and is rounded to three decimals.
                    variationDerivative = (double)valuesArraySublist[Interval - 1] - (double)valuesArraySublist[0];
                    variationDerivative = Math.Round(variationDerivative, 3);
                    values.Add(new QuoteBase(DataClassDates[i], variationDerivative));
                    continue;
                }
                else
                {
                    // This is the mirror case: the first Interval values never rise and the last
                    // value rises above the one before, a trough just before the current bar.
                    // Example with Interval 3: 5, 4, 2, 3 gives 2 - 5 = -3. If the last two values
                    // are equal, neither branch is taken.
                    if ((double)valuesArraySublist[Interval] > (double)valuesArraySublist[Interval - 1])
                    {//looking for max
                        isPeak = true;
                        for (j = 0; j <= Interval - 2; j++)
                        {
                            if ((double)valuesArraySublist[j] < (double)valuesArraySublist[j + 1])
                            {
                                isPeak = false;
                                break;
                            }
                        }
                    }
                    if (isPeak == true)
                    {
                        variationDerivative = (double)valuesArraySublist[Interval - 1] - (double)valuesArraySublist[0];
                        variationDerivative = Math.Round(variationDerivative, 3);
                        values.Add(new QuoteBase(DataClassDates[i], variationDerivative));
                        continue;
                    }
                }
                // Non-peak points get 0 and DataClassDates[i].
                values.Add(new QuoteBase(DataClassDates[i], 0));
            }
            // This class finishes by marking itself evaluated and serializing directly, rather
            // than calling EvaluateEnd.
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
                // The short help text is a fixed sentence, and the long one is empty.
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

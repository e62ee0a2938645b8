using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;

using CStock;
using CIndicators;
using System.Windows.Forms;
using CUtil;

namespace CIndicators
{
    /// <summary>
    /// Standard deviation is a statistical term that provides a good indication of volatility. 
    /// It measures how widely values (closing prices for instance) are dispersed from the average. 
    /// Dispersion is difference between the actual value (closing price) and the average value (mean closing price).
    /// The larger the difference between the closing prices and the average price, the higher the standard deviation will be and the higher the volatility. 
    /// The closer the closing prices are to the average price, the lower the standard deviation and the lower the volatility.
    /// Formula
    /// For each period, subtract the average closing price from the actual closing price. This gives us the deviation for each period.
    /// From 1 to interval : Sum: ( MA(i) - CLOSE(i) ) ** 2 
    /// Sum/interval) **1/2
    /// </summary>
    public class StandardDeviation : Indicator
	{
        public StandardDeviation()
        {
            NameBase = "StandardDeviation";
            indicatorSubTypes = IndicatorSubTypes.OSCILLATOR;
            rangeType = RangeType.Both;
            indicatorsNecessaryNames = new ArrayList();
            indicatorsNecessaryNames.Add("MovingAverageExponential");
        }



        public override bool Evaluate(DateTime MystartDate)
        {
            CanShowOnChart = 2;
            // Clearing first keeps a repeated Evaluate from appending a second copy of the series.
            values.Clear();
            NameBase = "StandardDeviation";
            
            if (indicatorsEvaluated == false)
            {
                EvaluateHelpIndicators();
            }
            if (StartTime < Parent.SeriesTime[0])
                StartTime = Parent.SeriesTime[0];

            IIndicator indicator = (indicatorsNecessary[indicatorsNecessaryNames[0] 
                + "_"  + Interval.ToString()] as IIndicator);
            // ValuesFloat is read only when the MA is found.
            IList<double> arrFloat = indicator != null ? indicator.ValuesFloat : null;//the MA
            IList<double> arrFloat2 = Parent.SeriesClose;
            if (indicator != null)
            {
                for (int i = 0; i < arrFloat.Count; i++)
                {
                    double suma = 0;
                    // The window runs from i-Interval to i, which is up to Interval+1 squared
                    // deviations, yet the sum is always divided by Interval.
                    int aux = i - Interval;
                    if (aux < 0)
                    {
                        aux = 0;
                    }
                    // Early bars have fewer than Interval terms but are still divided by Interval,
                    // so the deviation comes out smaller at the start of the series.
                    for (int j = i; j >= aux; j--)
                    {
                        double d2 = (arrFloat2[j] - arrFloat[j]);
                        suma += d2 * d2;
                    }
                    // Example with Interval 2 and deviations 1, 1, 2: sqrt((1 + 1 + 4) / 2) =
                    // sqrt(3), about 1.732.
                    suma = System.Math.Sqrt(suma / Interval);
                    // Bar 0 always outputs the fixed value 1.5 instead of the computed deviation.
                    if (i == 0)
                    {
                        values.Add(new QuoteBase(DataClassDates[i], 1.5));
                    }
                    else
                    {
                        suma = Math.Round(suma, 3);
                        values.Add(new QuoteBase(DataClassDates[i], suma));
                    }
                }
            }
            else
            {
                Debug.Assert(false, "Help Indicator not found " + indicatorsNecessaryNames[0]);
            }
            isEvaluated = true;
            // Serialize is called directly here, without EvaluateStart or EvaluateEnd.
            Serialize();
            return true;
        }

        public override string HelpStringTip
        {
            get
            {
                string hlp = string.Empty;
                hlp += "BUY- : if the StandardDeviation is at down peak and rising ; SELL if SD is at upper peak and falling ";
                hlp += "Only a volatility indicator  - After extended periods of consolidation (falling quotes + side - way trends), the volatility is small, which is a buy signal";
                return hlp;
            }
        }
        public override string HelpStringShort
        {
            get
            {
                string hlp = string.Empty;
                hlp += "Standard deviation is a statistical term that provides a good indication of volatility.";
                return hlp;
            }
        }
        public override string HelpStringLong
        {
            get
            {
                string hlp = string.Empty;
                hlp += "It measures how widely values (closing prices for instance) are dispersed from the average. ";
                hlp += "Dispersion is difference between the actual value (closing price) and the average value (mean closing price).";
                hlp += "The larger the difference between the closing prices and the average price, the higher the standard deviation will be and the higher the volatility. ";
                hlp += "The closer the closing prices are to the average price, the lower the standard deviation and the lower the volatility.";

                hlp += "Formula";
                hlp += "For each period, subtract the average closing price from the actual closing price. This gives us the deviation for each period.";
                hlp += "From 1 to interval : Sum: ( MA(i) - CLOSE(i) ) ** 2 ";
                hlp += "Sum/interval) **1/2";
                return hlp;
            }
        }

    }
}

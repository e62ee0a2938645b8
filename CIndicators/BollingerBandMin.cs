/*
 * Builds the lower Bollinger band from two helpers found under their names plus "_" and Interval:
 * an exponential moving average and a standard deviation. After the helpers are evaluated, the
 * moving average is walked by index, and the deviation is subtracted once the index reaches
 * Interval. Each value is rounded to three decimals and stored with the bar date at the same
 * index. Earlier values are discarded on each call, and the result is marked evaluated and
 * serialized.
 */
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
/// Bollinger Lower = Interval period moving average 
/// - standard deviation for the same Interval time frame. 
/// </summary>
    public class BollingerBandMin : Indicator
    {
        public BollingerBandMin()
		{
            NameBase = "BollingerBandMin";
            
            indicatorSubTypes = IndicatorSubTypes.FIRST_DERIVATE;
            rangeType = RangeType.PriceRange;
            // Both helper names are combined with "_" and Interval in Evaluate, so they must be
            // registered at this band's Interval.
            indicatorsNecessaryNames = new ArrayList();
            indicatorsNecessaryNames.Add("MovingAverageExponential");
            indicatorsNecessaryNames.Add("StandardDeviation");
        }


        public override bool Evaluate(DateTime MystartDate)
        {
            CanShowOnChart = 1;
            // The series is rebuilt on each call rather than extended.
            values.Clear();
            NameBase = "BollingerBandMin";
            
            if (indicatorsEvaluated == false)
            {
                // This must come before the lookups below, since they read the helpers' computed
                // values, and the flag keeps the helpers from being evaluated twice.
                EvaluateHelpIndicators();
            }
            if (StartTime < Parent.SeriesTime[0])
                StartTime = Parent.SeriesTime[0];

            IIndicator indicator = (indicatorsNecessary[indicatorsNecessaryNames[0] + "_" + Interval.ToString()] as IIndicator);
            IIndicator indicator0 = (indicatorsNecessary[indicatorsNecessaryNames[1] + "_" + Interval.ToString()] as IIndicator);
            // Both helper series are read only when both helpers are found.
            // The loop assumes arrSD is at least as long as arrFloat.
            IList<double> arrFloat = indicator != null ? indicator.ValuesFloat : null;
            IList<double> arrSD = indicator0 != null ? indicator0.ValuesFloat : null;
            if (indicator != null && indicator0 != null)
            {
                for (int i = 0; i < arrFloat.Count; i++)
                {
                    double aux = arrFloat[i];
                    // Early indexes carry the plain average. Example with Interval 20: at i 25,
                    // with average 50.0 and deviation 2.5, the band is 47.5, while at i 5 it is
                    // just the average.
                    if (i >= Interval)
                    {
                        aux = arrFloat[i] - arrSD[i];
                    }
                    aux = Math.Round(aux, 3);
                    // Output length follows the moving average series, and DataClassDates is
                    // indexed with the same i.
                    values.Add(new QuoteBase(DataClassDates[i], aux));
                }
            }
            else
            {
                // If either helper is absent, the series stays empty, yet the indicator is still
                // marked evaluated, serialized and reported as successful.
                Debug.Assert(false, "Help Indicator not found " + indicatorsNecessaryNames[0]);
            }

            isEvaluated = true;
            Serialize();
            return true;
        }

        public override string HelpStringTip
        {
            get 
            { 
                // The help texts here are all empty strings.
                string hlp = string.Empty;
                return hlp; 
            }
        }
        public override string HelpStringShort
        {
            get
            {
                string hlp = string.Empty;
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

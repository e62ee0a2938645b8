/*
 * Produces, for each value of the VolumeMA helper at the same Interval, the unrounded result of
 * Indicator_Expectation, paired with the bar date. Evaluate is gated by EvaluateStart, evaluates
 * its helper once, fills the series and finishes through EvaluateEnd after marking itself
 * evaluated.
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
    /// the expectation of the volume moving average
    /// </summary>
    public class VolumeMAE : Indicator
    {
        public VolumeMAE()
		{
            NameBase = "VolumeMAE";
            indicatorSubTypes = IndicatorSubTypes.DERIVATE;
            rangeType = RangeType.Volume;
            indicatorsNecessaryNames = new ArrayList();
            // The lookup key is "VolumeMA_" plus Interval.
            indicatorsNecessaryNames.Add("VolumeMA");
        }



        public override bool Evaluate(DateTime MystartDate)
        {
            if (EvaluateStart("VolumeMAE") == false)
                return false;

            CanShowOnChart = 2;
            if (indicatorsEvaluated == false) EvaluateHelpIndicators();

            Debug.Assert(Parent.SeriesTime != null, "Indicator, quotes = null");
            // The debug assert expects an Interval above 1.
            Debug.Assert(Interval > 1, "Moving average - the interval must be > 1 ");

            if (StartTime < Parent.SeriesTime[0])
                StartTime = Parent.SeriesTime[0];

            IIndicator indicator = (indicatorsNecessary[indicatorsNecessaryNames[0]
                + "_" + Interval.ToString()] as IIndicator);
            IList<double> vol = indicator.ValuesFloat;

            if (indicator != null)
            {
                // Output length follows the volume average series, and DataClassDates is indexed
                // with the same i.
                for (int i=0; i<vol.Count; i++)
                {
                    // Each call gets the index, Interval, the whole volume average series and the
                    // Intraday setting. The result is stored as is, without the three-decimal
                    // rounding used by the other indicators here.
                    double value = Indicator_Expectation(i, Interval, vol, Intraday);
                    values.Add(new QuoteBase(DataClassDates[i], value));
                }
            }
            else
            {
                Debug.Assert(false, "Help Indicator not found " + indicatorsNecessaryNames[0]);
            }

            // The indicator is marked evaluated even when the helper lookup fails and no values
            // are produced.
            isEvaluated = true;
            EvaluateEnd();
            return true;
        }

        public override string HelpStringTip
        {
            get { return "The expectation of the Volume Medium Average - BUY if it has a small value and rising, sell if large value and falling"; }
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
                // The long help text is a fixed sentence, and the short one is empty.
                hlp += "The Medium Average of volume data ";
                return hlp;
            }
        }
    }
}

/*
 * Expresses the gap between a short and a long exponential moving average of the parent share as a
 * percentage of the short one. The short average runs over Interval and the long one over twice
 * Interval. The two helpers are built once through EvaluateHelpIndicators and found in
 * indicatorsNecessary by name plus interval. Each value is rounded to three decimals and dated by
 * this indicator's dates, and the result is marked evaluated and serialized.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Diagnostics;
using System.Windows.Forms;


using CStock;
using CUtil;

namespace CIndicators
{
	public class MACDPercent : Indicator
	{
		#region Constructors

		public MACDPercent()
		{
			base.NameBase = "MACDPercent";
			indicatorSubTypes = IndicatorSubTypes.technical;
			rangeType = RangeType.CenteredMinMax;

			// Two entries of the same name, paired by position with the two intervals in Evaluate.
			indicatorsNecessaryNames = new ArrayList();
			indicatorsNecessaryNames.Add("MovingAverageExponential");
			indicatorsNecessaryNames.Add("MovingAverageExponential");
		}

		#endregion


		#region Calculation

		public override bool Evaluate(DateTime MystartDate)
		{
			/************* civil **************/
			CanShowOnChart = 2;
			/**********************************/
			values.Clear();

			// for MACD - we need 2 helper indicators
			int[] arrInterval = { Interval, Interval * 2 };

			// Helpers are built only while indicatorsEvaluated is false; later calls reuse the
			// stored ones.
			if (!indicatorsEvaluated)
			{
				EvaluateHelpIndicators(arrInterval);
			}
			
			if (StartTime < Parent.SeriesTime[0]) StartTime = Parent.SeriesTime[0];
			
			// find helper indicators
			IIndicator ind1 = indicatorsNecessary[indicatorsNecessaryNames[0] + "_" + arrInterval[0].ToString()] as IIndicator;
			// With Interval 12, the helpers are found under MovingAverageExponential_12 and
			// MovingAverageExponential_24.
			IIndicator ind2 = indicatorsNecessary[indicatorsNecessaryNames[1] + "_" + arrInterval[1].ToString()] as IIndicator;

			// get the values of both helper indicators
			IList<double> arrF1 = ind1 != null ? ind1.ValuesFloat : null;
			IList<double> arrF2 = ind2 != null ? ind2.ValuesFloat : null;

			// If either helper is missing, no values are added, yet true is returned.
			if (ind1 != null && ind2 != null)
			{
				
				
				for (int i = 0; i < arrF1.Count; i++)
				{
					double d1 = arrF1[i];
					double d = arrF1[i] - arrF2[i];

					// When the short average is zero, the plain difference is kept, so no division
					// by zero happens. Example: 10.5 and 10.2 give 0.3 * 100 / 10.5, stored as
					// 2.857.
					if (d1 != 0)
					{
						d = d * 100.0d / arrF1[i];
					}

					d = (double)System.Math.Round(d, 3);
					values.Add(new QuoteBase(DataClassDates[i], d));								
				}
			}
			else
			{
				System.Diagnostics.Debug.Assert(false, "Help Indicator not found " + indicatorsNecessaryNames[0]);
			}

			isEvaluated = true;

			Serialize();
			return true;
		}
		#endregion

		#region HelpInfoProvider

		/// <summary>
		/// gets the help/info string displayed by the info-button
		/// </summary>
		public override string HelpStringTip
		{
			get
			{
				return @"BUY- : if MACD is at down peak and rising ; SELL if MACD is at upper peak and falling ";

			}
		}

		/// <summary>
		/// gets the help/info string displayed by the info-button
		/// </summary>
		public override string HelpStringShort
		{
			get
			{
				string str = string.Empty;

				str += "MACD measures the difference between two moving averages";
				str += "A positive MACD indicates that the 12-day MA is trading above the 26-day MA. A negative MACD indicates that the 12-day MA is trading below the 26-day MA.";

				return str;
			}
		}

		/// <summary>
		/// gets the help/info string displayed by the info-button
		/// </summary>
		public override string HelpStringLong
		{
			get
			{
				string str = string.Empty;

				str += "Moving Average Convergence Divergence (MACD) : ";

				str += "If MACD is positive and rising, then the gap between the 12-day EMA and the 26-day EMA is widening.";
				str += "This indicates that the rate-of-change of the faster moving average is higher than the rate-of-change for the slower moving average";
				str += "Positive momentum is increasing and this would be considered bullish.";

				str += "If MACD is negative and declining further, then the negative gap between the faster moving average and the slower moving average is expanding";
				str += "Downward momentum is accelerating and this would be considered bearish. MACD centerline crossovers occur when the faster moving average crosses the slower moving average.";

				str += "Developed by Gerald Appel, Moving Average Convergence Divergence (MACD) ";

				return str;
			}
		}

		#endregion
	}
}

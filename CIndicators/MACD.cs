/*
 * Computes the difference between two exponential moving averages of the parent share, one over
 * Interval and one over twice Interval. The helper indicators are built once through
 * EvaluateHelpIndicators and then looked up in indicatorsNecessary by name plus interval. Each
 * value is the short average minus the long one at the same index, rounded to three decimals and
 * dated by this indicator's dates. The result is marked evaluated and serialized.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Windows.Forms;



using CStock;
using CUtil;


namespace CIndicators
{
	public class MACD : Indicator
	{
		#region Constructors

		public MACD()
		{
			base.NameBase = "MACD";
			indicatorSubTypes = IndicatorSubTypes.technical;
			rangeType = RangeType.CenteredMinMax;

			// The same name is listed twice because two averages of one type are needed; the
			// entries pair by position with the two intervals in Evaluate.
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

			base.NameBase = "MACD";

			// for MACD - we need 2 helper indicators
			int[] arrInterval = { Interval, Interval * 2 };

			// Helpers are built only while indicatorsEvaluated is false; later calls reuse the
			// stored ones.
			if (!indicatorsEvaluated)
			{
				EvaluateHelpIndicators(arrInterval);
			}

			if (StartTime < Parent.SeriesTime[0]) StartTime = Parent.SeriesTime[0];

			// find helper indicators - we need to store them
			IIndicator ind1 = indicatorsNecessary[indicatorsNecessaryNames[0] + "_" + arrInterval[0].ToString()] as IIndicator;
			// Keys are the name, an underscore and the interval; with Interval 12, the second
			// helper is found under MovingAverageExponential_24.
			IIndicator ind2 = indicatorsNecessary[indicatorsNecessaryNames[1] + "_" + arrInterval[1].ToString()] as IIndicator;

			// get the values of both helper indicators
			IListQuotesBase values1 = ind1 != null ? ind1.Values : null;
			IListQuotesBase values2 = ind2 != null ? ind2.Values : null;


			// If either helper is missing, no values are added, yet the method still marks itself
			// evaluated and returns true.
			if (ind1 != null && ind2 != null)
			{

				for (int j = 0; j < values1.Count; j++)
				{
					// Example: a short average of 10.5 and a long one of 10.2 give 0.3. values2
					// and DataClassDates need at least as many entries as values1.
					double d = values1[j].CLOSEc - values2[j].CLOSEc;
					
					d = (double)System.Math.Round(d, 3);
					values.Add(new QuoteBase(DataClassDates[j], d));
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

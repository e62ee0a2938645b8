/*
 * Counts, for each quote of the parent share, the rising price steps minus the other steps among
 * the last Interval steps. Evaluate runs the shared start step and adds a zero value dated
 * MystartDate for the first quote. For every later quote it sums +1 for a rise and -1 for a fall
 * or no change over its window. It then marks itself evaluated and serializes.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Windows.Forms;


using CStock;
using CUtil;

namespace CIndicators
{
	/// <summary>
	/// Tick Difference over a number of time units
	/// </summary>
	public class TickDifference : Indicator
	{
		#region Constructors

		public TickDifference()
		{
			base.NameBase = "TickDifference";
			indicatorSubTypes = IndicatorSubTypes.technical;
			rangeType = RangeType.CenteredMinMax;
		}

		#endregion

		#region Calculation


		public override bool Evaluate(DateTime MystartDate)
		{
			bool result = EvaluateStart("TickDifference");
			if (!result) return false;

			/************* civil **************/
			CanShowOnChart = 2;
			/**********************************/
			
			values.Add(new QuoteBase(MystartDate, 0));

			IList<double> arrf = Parent.SeriesClose;

			for (int i = 1; i < arrf.Count; i++)
			{
				double resd = 0;

				// The window holds the Interval steps ending at i, each step comparing a close
				// with the one before it. Example with Interval 3 and i = 5: steps 3, 4 and 5 are
				// counted. While i is below Interval, the window starts at step 1 so that j - 1
				// never goes below zero, which gives i steps.
				int startIndex = i - Interval + 1;
				
				if (i < Interval)
				{
					startIndex = 1;
				}
				
				for (int j = startIndex; j <= i; j++)
				{
					double d1 = arrf[j];
					double d0 = arrf[j - 1];

					// An unchanged close counts as -1, the same as a fall, so a flat window of 4
					// steps scores -4.
					if ((d1 - d0) > 0)
					{
						resd++;
					}
					else
					{
						resd--;
					}	
				}

				values.Add(new QuoteBase(DataClassDates[i], resd));								
			}

			isEvaluated = true;

			Serialize();
			return true;
		}
		#endregion

		#region Help info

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

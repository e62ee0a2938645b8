using System;
using System.Collections;
using System.Collections.Generic;


using CIndicators;
using CStock;
using CUtil;

namespace CIndicators
{
	/// <summary>
	/// Linear Moving Average over a number of time units - half intelligent
	/// </summary>
	public class MovingAverageLinear : Indicator
	{
		#region Constructors

		public MovingAverageLinear()
		{
			base.NameBase = "MovingAverageLinear";
			indicatorSubTypes = IndicatorSubTypes.technical;
			rangeType = RangeType.sameAsOwnSharetype;
		}

		#endregion

		#region Calculation

		public override bool Evaluate(DateTime MystartDate)
		{
			bool result = EvaluateStart("MovingAverageLinear");
			if (!result) return false;

			/************* civil **************/
			CanShowOnChart = 1;
			/**********************************/

			EvaluateHelper(DataClassFloats, DataClassDates);
			EvaluateEnd();

			return true;
		}

		/// <summary>
		/// gets the help/info string displayed by the info-button
		/// </summary>
		public override string HelpStringTip
		{
			get
			{
				return @"BUY- : if negative or small positive value and starts growing ; SELL if it starts to fall";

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

				return str;
			}
		}
		#endregion

		#region Helper

		/// <summary>
		/// Simple moving average. The first Interval points average all values so far, so no point
		/// is skipped.
		/// </summary>
		protected void EvaluateHelper(IList<double> arrFloat, IList<DateTime> arrDates)
		{
			// create array with all close prices -> easier to handle 
			double[] close = new double[arrFloat.Count];

			for (int i = 0; i < arrFloat.Count; i++)
			{
				close[i] = arrFloat[i];
			}

			// The full window sums close*alpha. For example, Interval 4 averages the last 4 closes
			// with weight 0.25 each.
			double alpha = (double)1.0d / Interval;
			double res = 0;

			// Loops over SeriesTime but indexes close, so both series must have the same length.
			for (int i = 0; i < Parent.SeriesTime.Count; i++)
			{
				res = 0;

				int iBeginCalculationAt = i - Interval + 1;

				// at the beginning the number of quotes is minor than Interval
				// -> the MovingAverageLinear of the last x QuotesAPI = Interval
				//		- in the middle, the interval equals to Interval
				//		- if at the end, we have interval = Number of quotes
				if (i < Interval)
				{
					iBeginCalculationAt = 0;
					for (int j = 0; j <= i; j++)
					{
						// Warm-up average: point i divides the i+1 values seen so far by i+1. For
						// example, point 2 is (c0+c1+c2)/3.
						res += close[j] / (i + 1.0f);
					}
				}
				else
				{
					// normal calculation
					for (int j = iBeginCalculationAt; j <= i; j++)
					{
						res += close[j] * alpha;
					}
				}

				res = (double)System.Math.Round(res, 3);
				values.Add(new QuoteBase(DataClassDates[i], res));
			}
		}

		#endregion	
	
	}
}

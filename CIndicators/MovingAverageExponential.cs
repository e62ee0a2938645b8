using System;
using System.Collections;
using System.Collections.Generic;

using CStock;
using CUtil;


using CIndicators;


namespace CIndicators
{
	/// <summary>
	/// Exponential Moving Average over a number of time units
	/// </summary>
	public class MovingAverageExponential : Indicator
	{
		#region Constructors

		public MovingAverageExponential()
		{
			base.NameBase = "MovingAverageExponential";
			indicatorSubTypes = IndicatorSubTypes.technical;
			rangeType = RangeType.sameAsOwnSharetype;
		}

		#endregion

		#region Calculation


		public override bool Evaluate(DateTime MystartDate)
		{
			bool result = EvaluateStart("MovingAverageExponential");
			if (!result) return false;

			/************* civil **************/
			CanShowOnChart = 1;
			/**********************************/

			IList<double> arrf = DataClassFloats;
			IList<DateTime> arrDates = DataClassDates;

			EvaluateHelper(arrf, arrDates);

			EvaluateEnd();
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
		/// EMA with alpha = 2/(Interval+1), seeded with the first value. For example, Interval 9
		/// gives alpha 0.2, so 0.2*close + 0.8*previous.
		/// </summary>
		protected void EvaluateHelper(IList<double> arrFloat, IList<DateTime> arrDates )
		{
			// create array with all close values -> easier to handle 
			double[] close = new double[arrFloat.Count];

			for (int i = 0; i < arrFloat.Count; i++)
			{
				close[i] = arrFloat[i];
			}

			double alpha = (double)2.0d / (Interval + 1.0d);

			double res = 0;

			// here is how we calculate the averages. we need the previous ExpMovAverage
			// to calculate the next. for the first value we use the close value of the first
			// item - there is no other normal way to do it.
			for (int i = 0; i < close.Length; i++)
			{
				res = 0;
				if (i == 0)
				{
					res += close[0];
				}
				else
				{
					res += (close[i] * alpha);
					// The previous output is read back from values, so values must be empty before
					// this runs. Because that previous value is rounded, the rounding carries into
					// later points.
					res += (1.0d - alpha) * values[i - 1].CLOSEc;
				}

				res = (double)System.Math.Round(res, 3);
				values.Add(new QuoteBase(DataClassDates[i], res));
			}
		}

		#endregion

	}
}

/*
 * Recomputes the inherited exponential moving average over another indicator's values. FunctionOf
 * runs the shared start step and checks that a non-share source is registered. It then brings the
 * source up to date and hands the source's values, with this indicator's dates, to the base
 * EvaluateHelper.
 */
using System.Collections;
using System.Diagnostics;
using System.Collections.Generic;

using CStock;
using CUtil;


using CIndicators;


namespace CIndicators
{
	public class FcMovingAverage : MovingAverageExponential, IIndicatorFunctionOf
	{
		#region Constructor

		public FcMovingAverage()
		{
			NameBase = "FcMovingAverage";
			indicatorSubTypes = IndicatorSubTypes.expectation;
			rangeType = RangeType.sameAsOwnSharetype;
		}

		#endregion

		#region Calculation

		/// <summary>
		/// function of another indicator - 
		/// </summary>
		/// <param name="ind"></param>
		public bool FunctionOf(IIndicator ind, bool isShareType)
		{
			bool result = EvaluateStart("FcMovingAverage");
			if (!result) return false;

			IList<double> arrValues = ind.ValuesFloat;

			if (!isShareType)
			{
				bool bindIceAvailable = IndicatorIsAvailable(ind.NameBase);
				System.Diagnostics.Debug.Assert(IndicatorIsAvailable(ind.NameBase), "While calculating the indicator - could not find the indicator on which to operate : " + ind.NameBase);
				if (!bindIceAvailable) return false;
			}

			result = ind.Evaluate_Or_CheckIfUpToDate(false);

			// The base EvaluateHelper pairs value i with the i-th date, so the source and this
			// indicator must cover the same dates.
			EvaluateHelper(arrValues, DataClassDates);
			return true;
		}

		#endregion	
	}
}

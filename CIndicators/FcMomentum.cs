/*
 * Recomputes this momentum oscillator from another indicator's values instead of from share
 * prices. FunctionOf runs the shared start step and refuses an empty source. It checks that a
 * non-share source is registered, brings the source up to date, then passes the source's values
 * with this indicator's dates to the inherited EvaluateHelper.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;




using CStock;
using CUtil;
using CIndicators;

namespace CIndicators
{
	public class FcMomentum : MomentumOscillator, IIndicatorFunctionOf
	{
		#region Constructor

		public FcMomentum() 
		{
			base.NameBase = "FcMomentum";
			indicatorSubTypes = IndicatorSubTypes.expectation;
			rangeType = RangeType.CenteredMinMax;
		}

		#endregion

		#region Calculation

		/// <summary>
		/// function of another indicator - 
		/// </summary>
		/// <param name="ind"></param>
		public bool FunctionOf(IIndicator ind, bool isShareType)
		{
			bool result = EvaluateStart("FcMomentum");
			if (!result) return false;

			IListQuotesBase arrValues = ind.Values;
			// An empty source has nothing to derive from, so the call returns false and the source
			// is never evaluated.
			System.Diagnostics.Debug.Assert(arrValues.Count > 0);
			if (arrValues.Count < 1) return false;

			/************* civil **************/
			CanShowOnChart = 2;
			/**********************************/

			if (!isShareType)
			{
				bool bindIceAvailable = IndicatorIsAvailable(ind.NameBase);
				System.Diagnostics.Debug.Assert(IndicatorIsAvailable(ind.NameBase), "While calculating the indicator - could not find the indicator on which to operate : " + ind.NameBase);
				if (!bindIceAvailable) return false;
			}

			result = ind.Evaluate_Or_CheckIfUpToDate(false);

			EvaluateHelper(ind.ValuesFloat, DataClassDates);
			return true;
		}

		#endregion 
	}
}

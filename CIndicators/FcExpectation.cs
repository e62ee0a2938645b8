/*
 * Builds a series from another indicator's values. FunctionOf takes the source's interval and
 * starts an empty value list. Unless the source is a share type, it checks that the source is
 * registered. It then brings the source up to date, and EvaluateHelper turns each source value
 * into an expectation value, rounded to three decimals and dated by this indicator's own dates.
 */
using System;
using System.Collections.Generic;

using CIndicators;
using CStock;
using CUtil;


namespace CIndicators
{
	public class FcExpectation : Indicator, IIndicatorFunctionOf
	{

		#region Constructor

		public FcExpectation()
		{
			base.NameBase = "FcExpectation";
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
			Interval = ind.Interval;

			// A fresh list means each call replaces earlier results instead of appending to them.
			values = new ListQuotesBase();

			if (!isShareType)
			{
				bool bResult = IndicatorIsAvailable(ind.NameBase);
				System.Diagnostics.Debug.Assert(IndicatorIsAvailable(ind.NameBase), "While calculating the indicator - could not find the indicator on which to operate : " + ind.NameBase);
				if (!bResult) return false;
			}

			// The source is brought up to date here, before its ValuesFloat is read below.
			bool result = ind.Evaluate_Or_CheckIfUpToDate(false);

			IList<double> arrf = ind.ValuesFloat;		
			EvaluateHelper(arrf);

			return true;
		}

		#endregion 

		#region Help info

		public override string HelpStringTip
		{
			get
			{
				return @"Function of Expectation";
			}
		}

		public override string HelpStringShort
		{
			get
			{
				string str = string.Empty;

				return str;
			}
		}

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

		private void EvaluateHelper(IList<double> arrf)
		{
			for (int i = 0; i < arrf.Count; i++)
			{
				// Index i of the source is paired with DataClassDates[i], so this indicator needs
				// at least as many dates as the source has values.
				double f = Indicator_Expectation(i, this.Interval, arrf, Intraday);
				
				
				f = (double)System.Math.Round(f, 3);
				values.Add(new QuoteBase(DataClassDates[i], f));
			}
		}

		#endregion
	}
}

/*
 * Builds a smoothed line over the parent share's close prices. Evaluate runs the shared start
 * step, clears earlier values and keeps the first close as it is. From the second quote on, it
 * stores the value GaussExtrapolation returns for that index and Interval, rounded to three
 * decimals. It then marks itself evaluated and serializes.
 */
using System;
using System.Collections.Generic;
using CStock;
using System.Xml.Serialization;
using System.Collections;
using CUtil;
using System.Diagnostics;

namespace CIndicators
{
	public class LeastSquares : Indicator
	{
		#region IIndicator Members

		public LeastSquares() : base()
		{
			base.NameBase = "LeastSquares";

			rangeType = RangeType.sameAsOwnSharetype;

			indicatorSubTypes = IndicatorSubTypes.technical;
		}

		public override bool Evaluate(DateTime MystartDate)
		{
			/************* civil **************/
			CanShowOnChart= 1;
			/**********************************/
			
			bool result = EvaluateStart("LeastSquares");
			if (!result) return false;


			values.Clear();
			System.Diagnostics.Debug.Assert(Parent.SeriesTime != null, "Indicator, quotes = null");
		 
			// An Interval of 1 or less only trips this assertion in debug builds; the loop still
			// runs.
			System.Diagnostics.Debug.Assert(Interval > 1, "Moving average - the interval must be > 1 ");
			
			IList<double> arrf = Parent.SeriesClose;

			// The first quote has no earlier data, so its close is used as the value; an empty
			// close series throws here.
			values.Add(new QuoteBase(DataClassDates[0], arrf[0]));

			double d = 0;

			for (int i=1; i<arrf.Count; i++)
			{
				d = GaussExtrapolation(i, 0, Interval, arrf, Intraday);
	            
				d = (double)System.Math.Round(d, 3);
				values.Add(new QuoteBase(DataClassDates[i], d));
			}

			isEvaluated = true;

			Serialize();
			return true;
		}
		
		/// <summary>
		/// gets the help/info string displayed by the info-button
		/// </summary>
		public override string HelpStringTip
		{
			get
			{
				return @"BUY- : if negative or small poistive value and starts growing ; SELL if it starts to fall";
				                       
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
	

	}
}

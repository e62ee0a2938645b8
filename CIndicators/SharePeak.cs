using System;
using System.Collections.Generic;
using System.Collections;

using CStock;
using CUtil;


namespace CIndicators
{
	/// <summary>
	/// using momentum - looking for local peaks and local minima with a given interval length. <para/>
	///	for each quote all quotes in the x-interval are checked.
	/// </summary>
	public class SharePeak : Indicator
	{


		#region Constructors

		public SharePeak()
		{
			base.NameBase = "SharePeak";
			indicatorSubTypes = IndicatorSubTypes.technical;
			rangeType = RangeType.CenteredMinMax;
		}

		#endregion

		#region Calculation
		
		public override bool Evaluate(DateTime MystartDate)
		{
			bool result = EvaluateStart("SharePeak");
			if (!result) return false;

			/************* civil **************/
			CanShowOnChart = 2;
			/**********************************/
			
			int i = 0;

			// the user can only select quotes after the interval, so we add some quotes in the 
			// beginning
			for (i = 0; i < Interval; i++)
			{
				values.Add(new QuoteBase(DataClassDates[i], 0));
			}

			// fill in the real values
			IList<double> arrf = base.Parent.SeriesClose;

			for (i = Interval; i < arrf.Count; i++)
			{
				// fill a temporary list with the quotes we need (x-interval)
				bool isPeak = false;
				ArrayList arrlistTmp = new ArrayList();

				for (int j = 0; j <= Interval; j++)
				{
					arrlistTmp.Add(arrf[i - this.Interval + j]);
				}

				// The newest value is lower than the one before, which is a possible top. It
				// counts only if every earlier step does not fall.
				if ((double)arrlistTmp[this.Interval] < (double)arrlistTmp[this.Interval - 1])
				{
					isPeak = true;

					for (int j = 0; j <= this.Interval - 2; j++)
					{
						if ((double)arrlistTmp[j] > (double)arrlistTmp[j + 1])
						{
							isPeak = false;
						}
					}
				}
				if (isPeak)
				{
					// Run size is the value just before the turn minus the first value in the
					// window. It is positive for tops and negative for bottoms.
					double resd = (double)(double)arrlistTmp[this.Interval - 1] - (double)arrlistTmp[0];
					resd = (double)System.Math.Round(resd, 3);
					this.values.Add(new QuoteBase(DataClassDates[i], resd));
				}
				else
				{
					if ((double)arrlistTmp[this.Interval] > (double)arrlistTmp[this.Interval - 1])
					{
						isPeak = true;

						for (int j = 0; j <= this.Interval - 2; j++)
						{
							if ((double)arrlistTmp[j] < (double)arrlistTmp[j + 1])
							{
								isPeak = false;
							}
						}
					}
					if (isPeak)
					{
						double resd = (double)(double)arrlistTmp[this.Interval - 1] - (double)arrlistTmp[0];
						resd = (double)System.Math.Round(resd, 3);
						this.values.Add(new QuoteBase(DataClassDates[i], resd));
					}
					else
					{
						this.values.Add(new QuoteBase(DataClassDates[i], (double)0));
					}
				}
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
				return @"BUY- : if at negative minumum ; SELL if at positive maximum";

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

				str += "The second derivative of a quote series";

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

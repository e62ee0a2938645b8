/*
 * Fits a trend line to the parent's high prices, or to its closes when CheckDataNull rejects the
 * highs, block by block from the end of the series backward. EvaluateHelper1 gets an intercept and
 * slope from GaussExtrapolation.GaussParameters for each block of Interval quotes. It raises the
 * slope so the line is not below any price in the block, and emits the line's values newest first.
 * EvaluateFunction reverses them onto the dates, and EvaluateHelper stores and serializes the
 * result.
 */
using System;
using System.Collections.Generic;
using CStock;
using System.Xml.Serialization;
using System.Collections;
using CUtil;
using System.Diagnostics;
using System.Windows.Forms;

namespace CIndicators
{
	public class TrendMax : Indicator
	{
		#region Constructors

		public TrendMax()
		{
			base.NameBase = "TrendMax";
			indicatorSubTypes = IndicatorSubTypes.technical;
			rangeType = RangeType.sameAsOwnSharetype;
		}

		#endregion

		#region Calculation

		protected static IListQuotesBase EvaluateFunction(IList<double> arrFloat, IList<DateTime> arrDates, int myInterval)
		{
			IListQuotesBase values = new ListQuotesBase();

			IList<double> arr = EvaluateHelper1(arrFloat, arrDates, myInterval);

			int piv = arr.Count;

			for (int i = 0; i < arr.Count; i++)
			{
				piv--;
				// arrRes holds one value per index, newest first, so reading it from the end puts
				// each value back at its own date.
				values.Add(new QuoteBase(arrDates[i], arr[piv]));
			}

			return values;
		}
		protected  static IList<double> EvaluateHelper1(IList<double> arrFloat, IList<DateTime> arrDates, int myInterval)
		{
			double  pivf	= arrFloat[0];
			
			double d		= arrFloat[0];
			
			double cij		= d;
			
			List<double> arrRes = new List<double>();
			
			double mi = 0;
			
			int pos = arrFloat.Count - 1;

			while (pos >= 0)
			{
				double corr		= 0;
				int lengthCurve = pos;
				bool bMondagneux = true;
				int realRange = myInterval;
				// The fit range shrinks to pos when fewer than Interval earlier quotes remain.
				if (pos >= myInterval)
					realRange = myInterval;
				else
					realRange = pos;

				CIndicators.GaussExtrapolation.GaussParameters(arrDates, arrFloat, pos, realRange, bMondagneux, ref mi, ref corr);

				// calulate slope for stock
				for (int i = pos; i > (pos - myInterval); i--)
				{					
					// Index 0 is skipped because the slope is solved by dividing by i. Example
					// with corr 10, mi 0.5 and a price of 14 at i = 6: the line gives 13, which is
					// below the price, so mi becomes (14 - 10) / 6, about 0.667. Raising mi never
					// lowers the line at points already checked.
					if (i > 0)
					{
						double j	= arrFloat[i];
						int jpiv	= i;
						double lasteval = (double)(corr + mi * i);
						
						if (lasteval < j)
						{
							mi     = (j - corr) / i;
						}
					}					
				}

				for (int j = pos; j > (pos - myInterval); j--)
				{					
					if (j >= 0)
					{
						cij   = (double)(corr + mi * j);
						
						arrRes.Add(cij);
					}						
				}

				// Blocks step back by Interval. With 10 quotes and Interval 4, they start at
				// indices 9, 5 and 1, and the last block holds only indices 1 and 0.
				pos -= myInterval;
			}

			return arrRes;
		}

		protected bool EvaluateHelper(IList<double> arrFloat, IList<DateTime> arrDates)
		{
			values = EvaluateFunction(arrFloat, arrDates, interval);
			isEvaluated = true;
			Serialize();
			return true;
		}
		/// <summary>
		/// Evaluate TrendMax
		/// </summary>
		/// <param name="MystartDate"></param>
		/// <returns></returns>
		public override bool Evaluate(DateTime MystartDate)
		{
			try
			{
				CanShowOnChart = 1;
				values.Clear();

				if (StartTime < Parent.SeriesTime[0]) StartTime = Parent.SeriesTime[0];

				IList<double> dXStock = Parent.SeriesHigh;
				if (CheckDataNull(dXStock))
				{
					dXStock = Parent.SeriesClose;
				}


				IList<DateTime> arrDates = Parent.SeriesTime;

				if (CheckValues(dXStock))
				{
					if (EvaluateHelper(dXStock, arrDates)) return true;
				}
				return false;
			}
			catch (Exception exp)
			{
				Debug.Assert(false, "Error calculating TrendMax " + exp.Message);
				return false;
			}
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
				string str = string.Empty;

				return str;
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

/*
 * Produces, for each quote of the parent share, the central bank interest percentage in force on
 * that quote's date, taken from the economy status list of the shared economy. A lazily created
 * static Instance carries the TradeEconomy, and its setter also sets the storage path. Evaluate
 * runs the shared start step and then CalculateInterestCurve. For each quote, that method clones
 * the status list, walks it with FindCorrespondingEconomyStatus and appends the percentage found.
 * TradeEconomy must be set on Instance before Evaluate runs.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Diagnostics;
using System.Windows.Forms;
using System.Xml.Serialization;

using CStock;
using CUtil;

namespace CIndicators
{
	public class InterestCB : Indicator, IIndicatorEconomyGlobal
	{
		#region IIndicatorEconomyGlobal Members
		private ITradeEconomy tradeEconomy;
		private IEconomyStatusCollection economyStatusCollection;
		/// <summary>
		/// Holds the last status found before a quote date. It is kept across recursive calls and
		/// across quotes, and is returned when the first remaining status is not earlier than the
		/// quote.
		/// </summary>
		private IEconomyStatus economyStatus_Current = null;

		private static IIndicatorEconomyGlobal instance;

		/// <summary>
		/// finds the next economyStatus based on the date of the quote
		/// -the next economyStatus has to higher date than the quote
		/// -as soon we found a higher date, we can return the current economyStatus, which has a lower date than the quote
		/// -some economyStatus will be dismissed during the process
		/// </summary>
		/// <param name="dtQuote"></param>
		/// <param name="myCollTemp"></param>
		/// <returns></returns>
		protected IEconomyStatus FindCorrespondingEconomyStatus(DateTime dtQuote, IEconomyStatusCollection myCollTemp)
		{
			IEconomyStatus newCurrent = null;
			try
			{
				// Walks the list from its start, removing each status dated before the quote and
				// remembering it, and stops at the first status dated on or after the quote.
				// Example with statuses on Jan 1, Mar 1 and Jun 1 and a quote on Apr 10: Jan 1 and
				// Mar 1 are removed, Jun 1 stops the walk, and Mar 1 is returned. If every status
				// is earlier, the last one is returned.
				if (myCollTemp.Items.Count < 1) return null;
				newCurrent = myCollTemp[0];
				DateTime dtStatus = newCurrent.Date;

				// A quote dated before the first status gets economyStatus_Current, which is null
				// until some status has been found; the caller then stops.
				if (dtStatus >= dtQuote)
				{
					return economyStatus_Current;
				}

				// status is before quote -> remove the status from collection
				myCollTemp.Items.Remove(newCurrent);

				// Removal changes the collection passed in, which is why the caller hands over a
				// clone.
				if (myCollTemp.Items.Count < 1)
				{
					return newCurrent;
				}
				// currentStatus is before dtQuote -> try next status
				economyStatus_Current = newCurrent;

				return FindCorrespondingEconomyStatus(dtQuote, myCollTemp);
			}
			catch (Exception exp)
			{
				System.Diagnostics.Debug.Assert(false, "Error in FindNextEconomyStatus : " + exp.Message);
				return newCurrent;
			}
		}

		#endregion

		#region Constructors

		public InterestCB()
		{
			base.NameBase = "InterestCB";
			indicatorType = IndicatorType.economyGlobalNotNecessaryForAll;
			indicatorSubTypes = IndicatorSubTypes.moneyFlow;
			rangeType = RangeType.CenteredMinMax;
		}

		#endregion	

		#region IIndicatorEconomyGlobal Members

		[XmlIgnore]
		public static IIndicatorEconomyGlobal Instance
		{
			get
			{
				if (instance == null)
					instance = new InterestCB();

				return instance;
			}
		}

		#endregion		

		#region Calculation
		
		public override bool Evaluate(DateTime MystartDate)
		{
			bool bResult = EvaluateStart("InterestCB");
			if (!bResult) return false;

			/************* civil **************/
			CanShowOnChart = 2;
			/**********************************/

			int interval = Interval;
			
			ArrayList arrlist = new ArrayList();
			
			IList<double> arrf = base.Parent.SeriesClose;

			IList<DateTime> arrDates = base.Parent.SeriesTime;

			NameObjectCollection arrEquCalculated = ((IDataClass)base.Parent).EquityGrowthCollection;				

			// The result of CalculateInterestCurve does not change the return value, so Evaluate
			// returns true once the start step succeeds.
			CalculateInterestCurve();
			
			EvaluateEnd();

			return true;
		}

		#endregion

		#region IIndicatorEconomyGlobal Members

		[XmlIgnore]
		public ITradeEconomy TradeEconomy
		{
			get
			{
				return this.tradeEconomy;
			}
			// Setting the economy also derives path as the economy's Path plus an Indicators
			// folder; a null value throws on that read.
			set
			{
				tradeEconomy = value;
				// this automatically sets the correct path
				path = tradeEconomy.Path + "\\Indicators";
			}
		}

		#endregion
		#region IXMLSerializable Members

		public string Path
		{
			get
			{
				return path;
			}
			set
			{
				path = value;
			}
		}

		[XmlIgnore]
		public IDataClass Parent
		{
			get
			{
				return parent as IDataClass;
			}
			set
			{
				parent = value;
			}
		}
		private bool CalculateInterestCurve()
		{
			try
			{
				// The economy is read from the static Instance, not from this object's own field,
				// unless this object is that instance.
				economyStatusCollection = InterestCB.Instance.TradeEconomy.EconomyStatusCollection;
				System.Diagnostics.Debug.Assert(economyStatusCollection != null, ": economyStatusCollection not set");
				if (economyStatusCollection == null) return false;

				System.Diagnostics.Debug.Assert((economyStatusCollection.Items.Count > 0), ": economyStatusCollection empty ");
				if (economyStatusCollection.Items.Count < 1) return false;

				IDataClass data = Parent;

				for(int i = 0; i < data.QuoteCollection.Count ; i ++)
				{
					IQuote quote = data.QuoteCollection[i];

					DateTime checkingDate = quote.DATE;
					// This is a fixed early bound; only quotes dated after it receive a value.
					DateTime beginDateOfCounting = new DateTime(1900, 1,1);

					// A fresh clone per quote restarts each search from the earliest status, so
					// the work per quote grows with the number of statuses before it.
					IEconomyStatusCollection collTemp = economyStatusCollection.Clone();
					// need clone of collection for proper update
					IEconomyStatus economyStatus = this.FindCorrespondingEconomyStatus(checkingDate , collTemp);

					System.Diagnostics.Debug.Assert(economyStatus != null, "Could not get economy status ");
					// A missing status ends the curve early; values already added for earlier
					// quotes stay in the list.
					if (economyStatus == null) return false;
					
					if (economyStatus != null) 
						economyStatus_Current = economyStatus;

					System.Diagnostics.Debug.Assert(economyStatus_Current.Date > beginDateOfCounting, "First status date should be higher than start of counting");

					if (beginDateOfCounting < quote.DATE)
					{
						this.values.Add(new QuoteBase(checkingDate, economyStatus_Current.Percentage_InterestCB));								
					}
				} // for(int i = 0; i < data.QuoteCollection.Count ; i ++)

				return true;
		}
			catch (Exception exp)
			{
				System.Diagnostics.Debug.Assert(false, "Error calculating CalculateInterestCurve : " + exp.Message);
				return false;
			}
		}

		#endregion 

		#region Serialize

		public override bool Serialize()
		{
			return base.Serialize();
		}
		#endregion

		#region Help info
	
		
		public override string HelpStringTip
		{
			get
			{
				return @"BUY- : if negative and starts growing ; SELL if positive and falling";
			}
		}

		public override string HelpStringShort
		{
			get
			{
				string str = string.Empty;
			
				str += "The first derivateve of a quote series";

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
	
	}


}

/*
 * Keeps a trade system's buy and sell conditions in two separate lists and exposes them three
 * ways: typed arrays for buy and for sell, the raw lists, and one merged TradeConditions array.
 * Only the merged array and BidMoreOrLessInPercent are left visible to XML serialization, so
 * saving writes one combined list and loading splits it back by each condition's BuyOrSell value.
 * The storage path is read from ProgramContext's configuration both on construction and again
 * before every Serialize call.
 */
using System;
using System.Diagnostics;
using System.Xml.Serialization;
using System.Collections;
using System.Collections.Generic;

namespace CStock
{
	/// <summary>
	/// TradeSystemBase contains Enter Conditions(Buy) and Leave Conditions(Sell) of type TradeCondition,
	/// and a container for a list of the result of Optimization runs.
	/// </summary>
	[Serializable()]
	public class TradeSystemBase :Profile, ITradeSystemBase
	{
		protected double bidMoreOrLessInPercent;

		private System.Collections.ArrayList buyConditionsCollection;
		private System.Collections.ArrayList sellConditionsCollection;

		protected IList<IOptimizationResult> optimizationResults;

		public TradeSystemBase() : base()
		{
			this.ResetPathFromConfiguration();

			// ID and file name come from the same enum value; the file name only adds ".xml".
			this.iD = CUtil.TradeSystemFiles.NorvolioTradeSystemDataFile.ToString();
			this.fileName = CUtil.TradeSystemFiles.NorvolioTradeSystemDataFile.ToString() + ".xml";

			this.buyConditionsCollection			= new System.Collections.ArrayList();	
			this.sellConditionsCollection			= new System.Collections.ArrayList();
			
		}//end 

		public override bool Serialize()
		{
			// Re-reads the path first so the save goes to the templates directory currently
			// configured, not the one seen at construction.
			this.ResetPathFromConfiguration();
			return  base.Serialize();
		}

		public override bool ResetPathFromConfiguration()
		{
			ProgramContext progContext = ProgramContext.Instance;
			Debug.Assert(progContext != null);

			// Without a ProgramContext the previous path is kept, yet the method still reports
			// true.
			if (progContext != null)
				this.path = progContext.Configuration.Directories.TradeSystemsTemplatesPath;

			return true;
		}

		#region properties BidMoreOrLessInPercent, BuyConditions, SellConditions, TradeConditions, OptimizationResults
		
		public double BidMoreOrLessInPercent
		{
			set{this.bidMoreOrLessInPercent = value;}
			get{return this.bidMoreOrLessInPercent;}
		}


		[XmlIgnore()]
		public ITradeCondition[] BuyConditions
		{
			// ToArray with typeof(TradeCondition) requires every stored element to be a
			// TradeCondition, otherwise it throws InvalidCastException.
			get{return (TradeCondition[])this.buyConditionsCollection.ToArray(typeof(TradeCondition));}
			set
			{
				// Refills the existing list in place, so references obtained from
				// BuyConditionsCollection see the new contents.
				this.buyConditionsCollection.Clear();
				for (int i=0; i<value.Length;i++)
				{
					this.buyConditionsCollection.Add(value[i]);
				}
			}
		}

		[XmlIgnore()]
		public ITradeCondition[] SellConditions
		{
			get{return (TradeCondition[])this.sellConditionsCollection.ToArray(typeof(TradeCondition));}
			set
			{
				this.sellConditionsCollection.Clear();
				for (int i=0; i<value.Length;i++)
				{
					this.sellConditionsCollection.Add(value[i]);
				}
			}
		}

		/// <summary>
		/// Merged order is all buy conditions first, then all sell conditions.
		/// </summary>
		public TradeCondition[] TradeConditions
		{
			get
			{
				ArrayList tempCollection = new ArrayList();

				foreach (TradeCondition tc in this.buyConditionsCollection)
					tempCollection.Add(tc);

				foreach (TradeCondition tc in this.sellConditionsCollection)
					tempCollection.Add(tc);

				return (TradeCondition[])tempCollection.ToArray(typeof(TradeCondition));
			}
			set
			{

				TradeCondition[] tempTradeConditions = value;
				
				// Fresh lists replace the old ones, so references previously taken from the
				// collection properties keep the old contents.
				this.buyConditionsCollection = new ArrayList();
				this.sellConditionsCollection = new ArrayList();
				for (int ind = 0; ind < tempTradeConditions.GetLength(0); ind ++)
				{
					TradeCondition tc = tempTradeConditions[ind];
					// Exact, case-sensitive match: any other value, such as "buy" or null, files
					// the condition as a sell.
					if (tc.BuyOrSell == "Buy")
						this.buyConditionsCollection.Add(tc);
					else
						this.sellConditionsCollection.Add(tc);
				}//end for
			}//end set
		}

		/// <summary>
		/// Fuer die Klasse OptimizationResult wird generell die Darstellung als Collection bzw. Array verweigert.
		///  
		/// </summary>
		[XmlIgnore()]
		public IList<IOptimizationResult> OptimizationResults
		{
			get{ return this.optimizationResults;}
			set{this.optimizationResults = value;}
		}

		#endregion

		/// <summary>
		/// Accepts any ITradeCondition, but the array getters later need it to be a TradeCondition.
		/// </summary>
		public void AddBuyCondition(ITradeCondition my)
		{
			this.buyConditionsCollection.Add(my);
		}
		
		public void AddSellCondition(ITradeCondition my)
		{
			this.sellConditionsCollection.Add(my);
		}

		[XmlIgnore()]
		public ArrayList BuyConditionsCollection
		{
			set{this.buyConditionsCollection = value;}
			get{return this.buyConditionsCollection;}
		}

		[XmlIgnore()]
		public ArrayList SellConditionsCollection
		{
			get{return this.sellConditionsCollection;}
			set{this.sellConditionsCollection = value;}
		}

	}//end class	
}//end	namespace

using System;
using System.Collections.Generic;
using CUtil;

namespace CStock
{
	/// <summary>
	/// Factory for a trade system; StockObjectBase is the ITradeSystem it builds. Trade systems are
	/// stored in the templates folder (TradeSystemsTemplatesPath).
	/// </summary>
	public class TradeSystemFactory : Factory
	{
		private ITradeSystem tradeSystem;

		public TradeSystemFactory()
		{
			this.tradeSystem = new TradeSystem();
			this.stockObjectBase = this.tradeSystem as StockObjectBase;
		}

		/// <summary>
		/// A new trade system with the given ID (and file name ID.xml).
		/// </summary>
		public override bool Create(string id)
		{
			this.tradeSystem = new TradeSystem();
			this.stockObjectBase = this.tradeSystem as StockObjectBase;
			return base.Create(id);
		}

		/// <summary>
		/// The default trade system keeps the default template name of TradeSystemBase and trades
		/// on the RSI of 14 days: buy below 30, sell above 70.
		/// </summary>
		public override bool Create_Default()
		{
			AddDefaultConditions(this.tradeSystem);
			return true;
		}

		/// <summary>
		/// Test data: the RSI conditions of the default system, with an optimization range of 20 to
		/// 40 (buy) and 60 to 80 (sell) in steps of 10. The ID must be set first (Create).
		/// </summary>
		public override bool Create_TestData()
		{
			if (!base.Create_TestData())
				return false;
			this.tradeSystem.BuyConditionsCollection.Clear();
			this.tradeSystem.SellConditionsCollection.Clear();
			AddDefaultConditions(this.tradeSystem);
			ITradeCondition tcBuy = this.tradeSystem.BuyConditionsCollection[0] as ITradeCondition;
			tcBuy.OptimizeStart = 20;
			tcBuy.OptimizeEnd = 40;
			tcBuy.OptimizeStep = 10;
			ITradeCondition tcSell = this.tradeSystem.SellConditionsCollection[0] as ITradeCondition;
			tcSell.OptimizeStart = 60;
			tcSell.OptimizeEnd = 80;
			tcSell.OptimizeStep = 10;
			this.tradeSystem.OptimizationResults = new List<IOptimizationResult>();
			return true;
		}

		private static void AddDefaultConditions(ITradeSystem ts)
		{
			ts.AddBuyCondition(RsiCondition("Buy", "<", "30"));
			ts.AddSellCondition(RsiCondition("Sell", ">", "70"));
		}

		private static TradeCondition RsiCondition(string buyOrSell, string greaterOrLess, string threshold)
		{
			TradeCondition tc = new TradeCondition();
			tc.BuyOrSell = buyOrSell;
			tc.AndOrOr = "And";
			tc.IndicatorName = "RSI";
			tc.Period = 14;
			tc.GreaterOrLess = greaterOrLess;
			tc.ThresholdValueOrIndicator = threshold;
			return tc;
		}

		/// <summary>
		/// Reads the trade system with the ID of StockObjectBase from the templates folder.
		/// </summary>
		public override bool DeSerialize()
		{
			if (base.DeSerialize())
			{
				this.tradeSystem = this.stockObjectBase as ITradeSystem;
				return this.tradeSystem != null;
			}
			return false;
		}
	}
}

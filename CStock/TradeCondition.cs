using System;

namespace CStock
{
	/// <summary>
	/// One buy or sell rule of a trade system: an indicator (name and period), a comparison
	/// (">", "&lt;", "=", ">=", "&lt;=") and a threshold, which is a number or a second indicator.
	/// Saved as part of TradeSystemBase.TradeConditions.
	/// </summary>
	[Serializable()]
	public class TradeCondition : ITradeCondition
	{
		private string buyOrSell;
		private string andOrOr;
		private string indicatorName;
		private string greaterOrLess;
		private int period;
		private int periodIndicator2;
		private string thresholdValueOrIndicator;
		private bool thresholdIsIndicator;
		private double optimizeStart;
		private double optimizeEnd;
		private double optimizeStep;

		/// <summary>
		/// A new condition is a buy condition joined with "And", compared with ">" against the
		/// number "0"; period and optimize range take the defaults of the condition dialog
		/// (period 4, optimize 0 to 20 step 5).
		/// </summary>
		public TradeCondition()
		{
			this.buyOrSell = "Buy";
			this.andOrOr = "And";
			this.greaterOrLess = ">";
			this.period = 4;
			this.periodIndicator2 = 4;
			this.thresholdValueOrIndicator = "0";
			this.thresholdIsIndicator = false;
			this.optimizeStart = 0;
			this.optimizeEnd = 20;
			this.optimizeStep = 5;
		}

		/// <summary>
		/// "Buy" or "Sell"
		/// </summary>
		public string BuyOrSell
		{
			get { return this.buyOrSell; }
			set { this.buyOrSell = value; }
		}

		/// <summary>
		/// "And" or "Or"
		/// </summary>
		public string AndOrOr
		{
			get { return this.andOrOr; }
			set { this.andOrOr = value; }
		}

		/// <summary>
		/// Name of the indicator without period, e.g. "RSI"
		/// </summary>
		public string IndicatorName
		{
			get { return this.indicatorName; }
			set { this.indicatorName = value; }
		}

		/// <summary>
		/// Comparison operator
		/// </summary>
		public string GreaterOrLess
		{
			get { return this.greaterOrLess; }
			set { this.greaterOrLess = value; }
		}

		/// <summary>
		/// Period of the indicator
		/// </summary>
		public int Period
		{
			get { return this.period; }
			set { this.period = value; }
		}

		/// <summary>
		/// Period of the threshold indicator
		/// </summary>
		public int PeriodIndicator2
		{
			get { return this.periodIndicator2; }
			set { this.periodIndicator2 = value; }
		}

		/// <summary>
		/// Threshold as number text or as indicator name; during optimization the number is
		/// written here as text.
		/// </summary>
		public string ThresholdValueOrIndicator
		{
			get { return this.thresholdValueOrIndicator; }
			set { this.thresholdValueOrIndicator = value; }
		}

		/// <summary>
		/// True if ThresholdValueOrIndicator names an indicator
		/// </summary>
		public bool ThresholdIsIndicator
		{
			get { return this.thresholdIsIndicator; }
			set { this.thresholdIsIndicator = value; }
		}

		/// <summary>
		/// Start of the optimization range
		/// </summary>
		public double OptimizeStart
		{
			get { return this.optimizeStart; }
			set { this.optimizeStart = value; }
		}

		/// <summary>
		/// End of the optimization range
		/// </summary>
		public double OptimizeEnd
		{
			get { return this.optimizeEnd; }
			set { this.optimizeEnd = value; }
		}

		/// <summary>
		/// Step of the optimization range
		/// </summary>
		public double OptimizeStep
		{
			get { return this.optimizeStep; }
			set { this.optimizeStep = value; }
		}

		/// <summary>
		/// Member-wise copy, so that an optimization run can change it
		/// </summary>
		public ITradeCondition Copy()
		{
			return this.MemberwiseClone() as ITradeCondition;
		}
	}
}

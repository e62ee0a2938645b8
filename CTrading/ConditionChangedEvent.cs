using System;

namespace CTrading
{
	/// <summary>
	/// Event data of ConditionChanged: the row (condition) that changed and its condition object
	/// (a TradeCondition in the trade system dialog, an IndicatorElement in the indicator builder).
	/// </summary>
	public class ConditionChangedEvent : EventArgs
	{
		private int index;
		private object condition;

		/// <summary>
		/// Event data for the condition at position index.
		/// </summary>
		public ConditionChangedEvent(int index, object condition)
		{
			this.index = index;
			this.condition = condition;
		}

		/// <summary>
		/// Position of the changed condition (row) in its dialog.
		/// </summary>
		public int Index
		{
			get { return index; }
		}

		/// <summary>
		/// The changed condition.
		/// </summary>
		public object Condition
		{
			get { return condition; }
		}
	}
}

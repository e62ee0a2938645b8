using System;
using System.Drawing;
using System.Windows.Forms;

namespace CTrading
{
	/// <summary>
	/// Caption strip above the condition rows (ConditionTradeSystem) of the trade system dialog:
	/// one label over each column of the rows below.
	/// </summary>
	public class CaptionTradeSystem : CaptionStrip
	{
		/// <summary>
		/// A caption strip with the column labels.
		/// </summary>
		public CaptionTradeSystem()
			: base(8, 30)
		{
			InitializeComponent();
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.SuspendLayout();
			AddCaption("labelIndicator", "Indicator", 8, 224);
			AddCaption("labelPeriod", "Period", 240, 52);
			AddCaption("labelGreaterOrLess", "<, =, >", 296, 52);
			AddCaption("labelThreshold", "Threshold or Indicator", 352, 168);
			AddCaption("labelIsIndicator", "Is Ind.", 520, 52);
			AddCaption("labelBuyOrSell", "Buy / Sell", 576, 68);
			AddCaption("labelAndOrOr", "And / Or", 648, 60);
			AddCaption("labelOptimizeStart", "Optim. Start", 712, 68);
			AddCaption("labelOptimizeEnd", "Optim. End", 784, 60);
			AddCaption("labelOptimizeStep", "Optim. Step", 848, 60);
			AddCaption("labelPeriodIndicator2", "Period Ind. 2", 912, 68);
			AddCaption("labelOneDayLess", "1 Day less", 980, 60);
			// 
			// CaptionTradeSystem
			// 
			this.Name = "CaptionTradeSystem";
			this.Size = new System.Drawing.Size(1008, 40);
			this.ResumeLayout(false);
		}
		#endregion
	}
}

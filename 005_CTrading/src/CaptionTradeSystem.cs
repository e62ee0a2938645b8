using System;
using System.Drawing;
using System.Windows.Forms;

namespace CTrading
{
	/// <summary>
	/// Caption strip above the condition rows (ConditionTradeSystem) of the trade system dialog:
	/// one label over each column of the rows below.
	/// </summary>
	public class CaptionTradeSystem : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// The rows sit this far right of the strip's left edge.
		/// </summary>
		private const int rowOffset = 10;

		private System.ComponentModel.Container components = null;

		/// <summary>
		/// A caption strip with the column labels.
		/// </summary>
		public CaptionTradeSystem()
		{
			InitializeComponent();
		}

		// column captions at the x positions and widths of ConditionTradeSystem's controls
		private void AddCaption(string name, string text, int x, int width)
		{
			Label l = new Label();
			l.Name = name;
			l.Text = text;
			l.Location = new Point(rowOffset + x, 8);
			l.Size = new Size(width, 30);
			l.TextAlign = ContentAlignment.BottomLeft;
			this.Controls.Add(l);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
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

using System;
using System.Drawing;
using System.Windows.Forms;

namespace CTrading
{
	/// <summary>
	/// Caption strip above the element rows (ConditionIndicatorBuilder) of the custom indicator
	/// builder: one label over each column of the rows below.
	/// </summary>
	public class CaptionIndicatorBuilder : CaptionStrip
	{
		/// <summary>
		/// A caption strip with the column labels.
		/// </summary>
		public CaptionIndicatorBuilder()
			: base(14, 24)
		{
			InitializeComponent();
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.SuspendLayout();
			AddCaption("labelOperator", "Operator", ConditionIndicatorBuilder.XOperator, 56);
			AddCaption("labelFactor", "Factor", ConditionIndicatorBuilder.XFactor, 56);
			AddCaption("labelOperatorFactor", "Op. Factor", ConditionIndicatorBuilder.XOperatorFactor, 64);
			AddCaption("labelFunction", "Function of", ConditionIndicatorBuilder.XFunction, 200);
			AddCaption("labelFunctionInterval", "Interval", ConditionIndicatorBuilder.XFunctionInterval, 56);
			AddCaption("labelIsShare", "Share", ConditionIndicatorBuilder.XIsShare, 40);
			AddCaption("labelIndicatorOrShare", "Indicator or Share", ConditionIndicatorBuilder.XIndicatorOrShare, 224);
			AddCaption("labelIndicatorInterval", "Interval", ConditionIndicatorBuilder.XIndicatorInterval, 56);
			// 
			// CaptionIndicatorBuilder
			// 
			this.Name = "CaptionIndicatorBuilder";
			this.Size = new System.Drawing.Size(1008, 40);
			this.ResumeLayout(false);
		}
		#endregion
	}
}

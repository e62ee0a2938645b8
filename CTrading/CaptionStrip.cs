using System;
using System.Drawing;
using System.Windows.Forms;

namespace CTrading
{
	/// <summary>
	/// Caption strip above the rows of a dialog (CaptionTradeSystem, CaptionIndicatorBuilder): one
	/// label over each column of the rows below.
	/// </summary>
	public class CaptionStrip : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// The rows sit this far right of the strip's left edge.
		/// </summary>
		private const int rowOffset = 10;

		private int labelTop;
		private int labelHeight;

		/// <summary>
		/// A strip whose labels stand at labelTop with the height labelHeight.
		/// </summary>
		protected CaptionStrip(int myLabelTop, int myLabelHeight)
		{
			labelTop = myLabelTop;
			labelHeight = myLabelHeight;
		}

		/// <summary>
		/// Adds the caption of the column at x (the x position of the row's control) with its width.
		/// </summary>
		protected void AddCaption(string name, string text, int x, int width)
		{
			Label l = new Label();
			l.Name = name;
			l.Text = text;
			l.Location = new Point(rowOffset + x, labelTop);
			l.Size = new Size(width, labelHeight);
			l.TextAlign = ContentAlignment.BottomLeft;
			this.Controls.Add(l);
		}
	}
}

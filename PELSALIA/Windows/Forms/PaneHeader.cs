using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace PELSALIA.Windows.Forms
{
	/// <summary>
	/// Summary description for PaneHeader.
	/// </summary>
	public class PaneHeader : System.Windows.Forms.Control
	{
        /// <summary> 
        /// Required designer variable.
        /// </summary>
		private System.ComponentModel.Container components;

		// The left color of our gradient
		private System.Drawing.Color mLeftColor;

		// The right color of our gradient
		private System.Drawing.Color mRightColor;

		// The brush that we paint our background with
		private System.Drawing.Drawing2D.LinearGradientBrush mGradBrush;

		// A rectangle that contains the dimensions of the user control
		private System.Drawing.Rectangle mOurRect;

		// A rectangle that string will be drawn within
		private System.Drawing.RectangleF mTextRect;

		public PaneHeader()
		{
			InitializeComponent();

			// Setup our text rectangle
			mTextRect = new RectangleF(0,0,1,1);

			// Setup our default colors
			mLeftColor = SystemColors.ActiveCaption;
			mRightColor = SystemColors.Control;
			ForeColor = SystemColors.ActiveCaptionText;

			// The brush must exist before the first paint, since OnPaint uses it without a null
			// check.
			CreateBrush();
		}

		protected override void Dispose( bool isDisposing )
		{
			if ( mGradBrush != null )
				mGradBrush.Dispose();

			base.Dispose( isDisposing );
		}


        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			this.Size = new System.Drawing.Size(276, 20);
			this.Font = new Font("Tahoma",8);
		}

		/// <summary>
		/// Left empty because OnPaint fills the whole control with the gradient, so erasing first
		/// only causes flicker.
		/// </summary>
		protected override void OnPaintBackground(PaintEventArgs e)
		{
			// Don't do anything here otherwise you might get
			// some flicker.
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			// Draw our gradient
			e.Graphics.FillRectangle(mGradBrush,0,0,Width,Height);

			// And then our text string
			e.Graphics.DrawString(Text,Font,new SolidBrush(ForeColor),mTextRect);
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);

			// The user is resizing the control so we need to clear the
			// trailer images on old controls
			Invalidate(ClientRectangle,false);

			// If the user resizes our control, we need to update the brush
			CreateBrush();
		}

		/// <summary>
		/// Creates the background brush that we paint with
		/// </summary>
		protected void CreateBrush()
		{
			// The brush and text area follow the current size, so they must be rebuilt whenever
			// the size or colors change.
			mTextRect = new RectangleF(0,0,Width,Height);
			mOurRect = new Rectangle(0,0,Math.Max(Width,1),Math.Max(Height,1));

			// The old brush is disposed before it is replaced so that GDI handles are not leaked
			// on every resize.
			if ( mGradBrush != null )
				mGradBrush.Dispose();

			// A zero-width or zero-height control is drawn as one pixel, as LinearGradientBrush
			// rejects an empty rectangle with an exception.
			mGradBrush = new System.Drawing.Drawing2D.LinearGradientBrush(mOurRect,mLeftColor,mRightColor,System.Drawing.Drawing2D.LinearGradientMode.Horizontal);		
		}

		/// <summary>
		/// The left hand color of our gradient
		/// </summary>
		[
			Description("The color on the left-hand side of the gradient"),
			Category("Appearance")
		]
		public System.Drawing.Color LeftColor
		{
			get 
			{	
				return mLeftColor;
			}
			set 
			{
				mLeftColor = value;

				// Rebuild the brush first so the repaint requested next uses the new color.
				CreateBrush();

				Invalidate();
			}
		}

		/// <summary>
		/// The right hand color of our gradient
		/// </summary>
		[
			Description("The color on the right-hand side of the gradient"),
			Category("Appearance")
		]
		public System.Drawing.Color RightColor
		{
			get 
			{	
				return mRightColor;
			}
			set 
			{
				mRightColor = value;

				CreateBrush();

				Invalidate();
			}
		}

		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged(e);

			// The text has changed so we need to repaint the whole control
			Invalidate(ClientRectangle,false);
			// Update forces the repaint right away instead of waiting for the message queue.
			Update();
		}
	}
}

using System;
using System.Drawing;
using System.Windows.Forms;

namespace CGrid
{
	/// <summary>
	/// A window holding one grid (e.g. all quotes of a share, the financial data of a share); the
	/// caller creates the grid through GridBase, fills it and shows the window.
	/// </summary>
	public class GridWindow : Form
	{
		private GridBase gridBase;

		public GridWindow()
		{
			InitializeComponent();
		}

		/// <summary>
		/// The grid shown in the window.
		/// </summary>
		public GridBase GridBase
		{
			get
			{
				return gridBase;
			}
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			if(gridBase.Initialized)
				this.Text = "Grid - " + gridBase.GridType.ToString();
		}

		private void InitializeComponent()
		{
			this.gridBase = new GridBase();
			this.SuspendLayout();
			// 
			// gridBase
			// 
			this.gridBase.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridBase.Location = new System.Drawing.Point(0, 0);
			this.gridBase.Name = "gridBase";
			this.gridBase.Size = new System.Drawing.Size(792, 473);
			this.gridBase.TabIndex = 0;
			// 
			// GridWindow
			// 
			this.ClientSize = new System.Drawing.Size(792, 473);
			this.Controls.Add(this.gridBase);
			this.Name = "GridWindow";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Grid";
			this.ResumeLayout(false);
		}
	}
}

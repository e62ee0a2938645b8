using System;
using System.Drawing;
using System.Windows.Forms;

namespace CStock
{
	/// <summary>
	/// Dialog showing an error message; when Details is set, a button expands the dialog to show
	/// the details. The controls are built when the dialog is shown, so making one (the program
	/// context makes one on every access) is cheap.
	/// </summary>
	public class ErrorDialog : Form, IErrorDialog
	{
		private string errorMessage = string.Empty;
		private string details = string.Empty;

		private Label labelMessage;
		private TextBox textBoxDetails;
		private Button buttonDetails;
		private Button buttonOK;
		private bool expanded = false;

		private const int heightCollapsed = 150;
		private const int heightExpanded = 330;

		/// <summary>
		/// Creates the (not yet shown) error dialog.
		/// </summary>
		public ErrorDialog()
		{
			this.Text = "Error";
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.StartPosition = FormStartPosition.CenterParent;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.ClientSize = new Size(420, heightCollapsed);
		}

		/// <summary>
		/// The error message
		/// </summary>
		public string ErrorMessage
		{
			get { return this.errorMessage; }
			set
			{
				this.errorMessage = value == null ? string.Empty : value;
				if (this.labelMessage != null)
					this.labelMessage.Text = this.errorMessage;
			}
		}

		/// <summary>
		/// Details of the error; if not empty the expanding button is visible.
		/// </summary>
		public string Details
		{
			get { return this.details; }
			set
			{
				this.details = value == null ? string.Empty : value;
				if (this.textBoxDetails != null)
				{
					this.textBoxDetails.Text = this.details;
					this.buttonDetails.Visible = this.details.Length > 0;
				}
			}
		}

		private void BuildControls()
		{
			if (this.labelMessage != null)
				return;

			this.labelMessage = new Label();
			this.labelMessage.Location = new Point(12, 12);
			this.labelMessage.Size = new Size(396, 80);
			this.labelMessage.Text = this.errorMessage;

			this.buttonOK = new Button();
			this.buttonOK.Text = "OK";
			this.buttonOK.Location = new Point(333, 105);
			this.buttonOK.Size = new Size(75, 25);
			this.buttonOK.DialogResult = DialogResult.OK;

			this.buttonDetails = new Button();
			this.buttonDetails.Text = "Details >>";
			this.buttonDetails.Location = new Point(12, 105);
			this.buttonDetails.Size = new Size(90, 25);
			this.buttonDetails.Visible = this.details.Length > 0;
			this.buttonDetails.Click += new EventHandler(this.buttonDetails_Click);

			this.textBoxDetails = new TextBox();
			this.textBoxDetails.Multiline = true;
			this.textBoxDetails.ReadOnly = true;
			this.textBoxDetails.ScrollBars = ScrollBars.Both;
			this.textBoxDetails.Location = new Point(12, 140);
			this.textBoxDetails.Size = new Size(396, 175);
			this.textBoxDetails.Text = this.details;
			this.textBoxDetails.Visible = false;

			this.Controls.Add(this.labelMessage);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonDetails);
			this.Controls.Add(this.textBoxDetails);
			this.AcceptButton = this.buttonOK;
		}

		private void buttonDetails_Click(object sender, EventArgs e)
		{
			this.expanded = !this.expanded;
			this.textBoxDetails.Visible = this.expanded;
			this.buttonDetails.Text = this.expanded ? "Details <<" : "Details >>";
			this.ClientSize = new Size(this.ClientSize.Width, this.expanded ? heightExpanded : heightCollapsed);
		}

		/// <summary>
		/// Builds the controls before the dialog is shown.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			BuildControls();
			base.OnLoad(e);
		}
	}
}

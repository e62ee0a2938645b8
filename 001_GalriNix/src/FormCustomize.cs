using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using CStock;

namespace GalriNix
{
	/// <summary>
	/// Tools > Customize: the program's configuration in a property grid; OK saves it.
	/// </summary>
	public class FormCustomize : System.Windows.Forms.Form
	{
		private PropertyGrid propertyGridConfiguration;
		private Panel panelBottom;
		private Button buttonOk;
		private Button buttonCancel;
		private IConfiguration configuration;

		/// <summary>
		/// Shows the configuration of the main class's program context.
		/// </summary>
		public FormCustomize()
		{
			InitializeComponent();
			try
			{
				configuration = MainClass.Instance.ProgramContext.Configuration;
				propertyGridConfiguration.SelectedObject = configuration;
			}
			catch (Exception ex)
			{
				Debug.Assert(false, "Error showing configuration ", ex.Message);
			}
		}

		private void InitializeComponent()
		{
			this.propertyGridConfiguration = new PropertyGrid();
			this.panelBottom = new Panel();
			this.buttonOk = new Button();
			this.buttonCancel = new Button();
			this.panelBottom.SuspendLayout();
			this.SuspendLayout();
			// propertyGridConfiguration
			this.propertyGridConfiguration.Dock = DockStyle.Fill;
			this.propertyGridConfiguration.Name = "propertyGridConfiguration";
			this.propertyGridConfiguration.ToolbarVisible = false;
			// buttonOk
			this.buttonOk.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.buttonOk.DialogResult = DialogResult.OK;
			this.buttonOk.Location = new Point(336, 8);
			this.buttonOk.Name = "buttonOk";
			this.buttonOk.Size = new Size(75, 23);
			this.buttonOk.Text = "&OK";
			this.buttonOk.Click += new EventHandler(this.buttonOk_Click);
			// buttonCancel
			this.buttonCancel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.buttonCancel.DialogResult = DialogResult.Cancel;
			this.buttonCancel.Location = new Point(418, 8);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new Size(75, 23);
			this.buttonCancel.Text = "&Cancel";
			// panelBottom
			this.panelBottom.Controls.Add(this.buttonOk);
			this.panelBottom.Controls.Add(this.buttonCancel);
			this.panelBottom.Dock = DockStyle.Bottom;
			this.panelBottom.Size = new Size(504, 40);
			// FormCustomize
			this.AcceptButton = this.buttonOk;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new Size(504, 402);
			this.Controls.Add(this.propertyGridConfiguration);
			this.Controls.Add(this.panelBottom);
			this.Name = "FormCustomize";
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Customize";
			this.panelBottom.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// The grid edits the configuration itself; OK writes it to its file.
		/// </summary>
		private void buttonOk_Click(object sender, EventArgs e)
		{
			if (configuration != null)
			{
				if (!configuration.Serialize())
					Debug.Assert(false, "Error saving configuration");
			}
		}
	}
}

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
			ButtonPanel.InitButton(this.buttonOk, "buttonOk", "&OK", DialogResult.OK, 336);
			this.buttonOk.Click += new EventHandler(this.buttonOk_Click);
			// buttonCancel
			ButtonPanel.InitButton(this.buttonCancel, "buttonCancel", "&Cancel", DialogResult.Cancel, 418);
			// panelBottom, FormCustomize
			ButtonPanel.LayOut(this, this.propertyGridConfiguration, this.panelBottom, new Size(504, 402), "FormCustomize", "Customize", this.buttonOk, this.buttonCancel);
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

/*
 * Fills the About dialog after its layout is built. The product name, version line and window
 * title come from the running assembly's name. The data path line comes from the main class's
 * program context configuration, when one is loaded.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace GalriNix
{
	/// <summary>
	/// Help > About: the program's name and version (read from the running assembly) and the
	/// data folder in use.
	/// </summary>
	public class FormAbout : System.Windows.Forms.Form
	{
		private Label labelProduct;
		private Label labelVersion;
		private Label labelDescription;
		private Label labelPath;
		private Button buttonOk;

		/// <summary>
		/// The text is filled when the form is created.
		/// </summary>
		public FormAbout()
		{
			InitializeComponent();

			Assembly assembly = Assembly.GetExecutingAssembly();
			AssemblyName assemblyName = assembly.GetName();
			labelProduct.Text = assemblyName.Name;
			labelVersion.Text = "Version " + assemblyName.Version.ToString();
			this.Text = "About " + assemblyName.Name;

			try
			{
				MainClass mainClass = MainClass.Instance;
				// Each link is checked in turn, and the catch below also covers a throw anywhere
				// in the chain.
				if (mainClass != null && mainClass.ProgramContext != null && mainClass.ProgramContext.Configuration != null)
				{
					labelPath.Text = "Data: " + mainClass.ProgramContext.Configuration.Directories.ApplicationPath;
				}
			}
			catch
			{
				// The path line stays empty when no program context is loaded.
			}
		}

		private void InitializeComponent()
		{
			this.labelProduct = new Label();
			this.labelVersion = new Label();
			this.labelDescription = new Label();
			this.labelPath = new Label();
			this.buttonOk = new Button();
			this.SuspendLayout();
			// labelProduct
			this.labelProduct.Font = new Font("Verdana", 14F, FontStyle.Bold);
			this.labelProduct.Location = new Point(16, 16);
			this.labelProduct.Name = "labelProduct";
			this.labelProduct.Size = new Size(360, 28);
			// labelVersion
			this.labelVersion.Location = new Point(16, 52);
			this.labelVersion.Name = "labelVersion";
			this.labelVersion.Size = new Size(360, 20);
			// labelDescription
			this.labelDescription.Location = new Point(16, 76);
			this.labelDescription.Name = "labelDescription";
			this.labelDescription.Size = new Size(360, 36);
			this.labelDescription.Text = "Stock analysis, simulation and trading";
			// labelPath
			this.labelPath.Location = new Point(16, 116);
			this.labelPath.Name = "labelPath";
			this.labelPath.Size = new Size(360, 36);
			// buttonOk
			this.buttonOk.DialogResult = DialogResult.OK;
			this.buttonOk.Location = new Point(300, 160);
			this.buttonOk.Name = "buttonOk";
			this.buttonOk.Size = new Size(75, 23);
			this.buttonOk.Text = "&OK";
			// FormAbout
			this.AcceptButton = this.buttonOk;
			this.CancelButton = this.buttonOk;
			this.ClientSize = new Size(392, 196);
			this.Controls.Add(this.labelProduct);
			this.Controls.Add(this.labelVersion);
			this.Controls.Add(this.labelDescription);
			this.Controls.Add(this.labelPath);
			this.Controls.Add(this.buttonOk);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormAbout";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.ResumeLayout(false);
		}
	}
}

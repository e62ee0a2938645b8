/*
 * A user control that holds a ViewRight filling the area beside a splitter, and exposes that
 * ViewRight to callers. The designer method creates both controls and adds the fill view before
 * the splitter, because WinForms docks the controls added later first.
 */
namespace GalriNix {
	using System;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Drawing;
    using System.Diagnostics;


	using CStock;
	using CUtil;
	using CGraph;

	/// <summary>
	/// Zusammenfassung für ViewControl.
	/// </summary>
	public class ViewControl : System.Windows.Forms.UserControl {
        private System.Windows.Forms.Splitter splitter1;

        private ViewRight viewRight;

		private System.ComponentModel.Container components = null;

		public ViewControl() {
			// Dieser Aufruf ist für den Windows Form-Designer erforderlich.
			try {
                // If InitializeComponent throws, the assertion reports the message in debug
                // builds, and the control is left partly built.
                InitializeComponent();
			}
			catch(Exception ex) {
                Debug.Assert(false, "Error creating ViewControl", ex.Message);
			}
		}

		/// <summary>
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if(disposing) {
				if(components != null) {
					components.Dispose();
				}
			}
			// Runs on every call, whether or not disposing is true, so the base control always
			// releases its own resources.
			base.Dispose( disposing );
		}

		#region Vom Komponenten-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent() {
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.viewRight = new GalriNix.ViewRight();
            this.SuspendLayout();
            // splitter1
            this.splitter1.Location = new System.Drawing.Point(200, 0);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(3, 424);
            this.splitter1.TabIndex = 1;
            this.splitter1.TabStop = false;
            // viewRight
            this.viewRight.Dock = System.Windows.Forms.DockStyle.Fill;
            this.viewRight.Location = new System.Drawing.Point(203, 0);
            this.viewRight.Name = "viewRight";
            this.viewRight.Size = new System.Drawing.Size(581, 424);
            this.viewRight.TabIndex = 2;
            this.viewRight.Load += new System.EventHandler(this.viewRight_Load);
            // ViewControl
            this.Controls.Add(this.viewRight);
            this.Controls.Add(this.splitter1);
            this.Name = "ViewControl";
            this.Size = new System.Drawing.Size(784, 424);
            this.ResumeLayout(false);
        }
		#endregion

        /// <summary>
        /// Read-only access to the view created in InitializeComponent; it cannot be replaced from
        /// outside.
        /// </summary>
        public ViewRight ViewControlRight {
            get { return viewRight;}
        }
        /// <summary>
        /// An empty handler attached to viewRight's Load event; it does nothing when the view
        /// loads.
        /// </summary>
        private void viewRight_Load(object sender, System.EventArgs e) {}

    }
}

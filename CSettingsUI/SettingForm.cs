/*
 * Shows one object in a property grid whose edits go into the object as they are made; the single
 * OK button is both accept and cancel button, so Enter and Escape both close with OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CSettingsUI
{
    /// <summary>
    /// Edits one object in a property grid; the edits go straight into the object.
    /// </summary>
    public class SettingForm : Form
    {
        private PropertyGrid propertyGrid;
        private Button buttonOK;

        public SettingForm()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.propertyGrid = new PropertyGrid();
            this.buttonOK = new Button();
            this.SuspendLayout();
            // 
            // propertyGrid
            // 
            this.propertyGrid.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.propertyGrid.Location = new Point(0, 0);
            this.propertyGrid.Name = "propertyGrid";
            this.propertyGrid.Size = new Size(392, 330);
            this.propertyGrid.TabIndex = 0;
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonOK.DialogResult = DialogResult.OK;
            this.buttonOK.Location = new Point(305, 337);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new Size(75, 23);
            this.buttonOK.TabIndex = 1;
            this.buttonOK.Text = "&OK";
            // 
            // SettingForm
            // 
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonOK;
            this.ClientSize = new Size(392, 368);
            this.Controls.Add(this.propertyGrid);
            this.Controls.Add(this.buttonOK);
            this.Name = "SettingForm";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Settings";
            this.ResumeLayout(false);
        }

        /// <summary>
        /// The object edited; its type name is the caption.
        /// </summary>
        public object SelectedObject
        {
            get { return propertyGrid.SelectedObject; }
            set
            {
                propertyGrid.SelectedObject = value;
                // The caption is the type name without its namespace; setting null restores the
                // default caption.
                this.Text = value == null ? "Settings" : value.GetType().Name;
            }
        }
    }
}

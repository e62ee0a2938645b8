/*
 * Form that implements IPropertyConverterGui with a toolbar of toggle buttons, each owning a
 * docked panel through its Tag. The constructor lays out a new DataGrid's properties into it, then
 * selects the first button. A click unpushes the other buttons, hides every non-toolbar child,
 * then shows the clicked button's panel and brings it to the front.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Reflection;

namespace CSettingsUI
{
	/// <summary>
	/// Summary description for ToolbarOptionPanels.
	/// </summary>
	public class ToolbarOptionPanels : System.Windows.Forms.Form, IPropertyConverterGui
	{
		private System.Windows.Forms.ToolBar toolBar1;
		private System.Windows.Forms.ErrorProvider errorProvider1;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public ToolbarOptionPanels()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// Each CreateGroup call during this layout adds one button and one panel.
			new PropertyConverter(new DataGrid(), this);
            if (toolBar1.Buttons.Count > 0)
            {
                // Calling the handler directly shows the first panel; Pushed is set here because
                // the handler only releases the other buttons.
                toolBar1_ButtonClick(this, new ToolBarButtonClickEventArgs(toolBar1.Buttons[0]));
                toolBar1.Buttons[0].Pushed = true;
            }
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.toolBar1 = new System.Windows.Forms.ToolBar();
			this.errorProvider1 = new System.Windows.Forms.ErrorProvider();
			this.SuspendLayout();
			// 
			// toolBar1
			// 
			this.toolBar1.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
			this.toolBar1.DropDownArrows = true;
			this.toolBar1.Location = new System.Drawing.Point(0, 0);
			this.toolBar1.Name = "toolBar1";
			this.toolBar1.ShowToolTips = true;
			this.toolBar1.Size = new System.Drawing.Size(536, 42);
			this.toolBar1.TabIndex = 0;
			this.toolBar1.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBar1_ButtonClick);
			// 
			// errorProvider1
			// 
			this.errorProvider1.ContainerControl = this;
			// 
			// ToolbarOptionPanels
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(536, 470);
			this.Controls.Add(this.toolBar1);
			this.Name = "ToolbarOptionPanels";
			this.Text = "System.Windows.Forms.DataGrid";
			this.ResumeLayout(false);

		}
		#endregion

		#region IPropertyConverterGui Members

        public Control CreateGroup(string group)
        {
            ToolBarButton tbb = new ToolBarButton(group);
            Panel panel = new Panel();
            // The panel is kept in the button's Tag, which the click handler casts back to
            // Control.
            tbb.Tag = panel;
            tbb.Style = ToolBarButtonStyle.ToggleButton;
            // Every panel fills the client area, so only the one made visible and brought to the
            // front is seen.
            panel.Dock = DockStyle.Fill;
            Controls.Add(panel);
            toolBar1.Buttons.Add(tbb);
            return tbb.Tag as Control;
        }

        public IPropertyConverterControl CreateControl(PropertyInfo propertyInfo)
        {
            System.Diagnostics.Debug.WriteLine("CreateControl");
            Type type = propertyInfo.PropertyType;
            // Same mapping as the options dialog except that float has no entry, so a float
            // property, like other unmatched value types, returns null and is skipped.
            Control ctl = null;
            if (type.Equals(typeof(string)))
            {
                ctl = new TextBoxOption();
            }
            else if ((type.BaseType != null) && type.BaseType.Equals(typeof(System.Enum)))
            {
                if (type.GetCustomAttributes(typeof(FlagsAttribute), true).GetLength(0) > 0)
                {
                    ctl = new CheckedListBoxOption();
                }
                else
                {
                    ctl = new ComboBoxOption();
                }
            }
            else if (type.Equals(typeof(int)))
            {
                ctl = new NumericUpDownOption();
            }
            else if (type.Equals(typeof(DateTime)))
            {
                ctl = new DateTimePickerOption();
            }
            else if (type.Equals(typeof(decimal)))
            {
                ctl = new NumericUpDownOption();
            }
            else if (type.Equals(typeof(bool)))
            {
                ctl = new CheckBoxOption();
            }
            else if (type.Equals(typeof(Color)))
            {
                ctl = new ColorPickerOption();
            }
            else if (type.IsClass || type.IsInterface)
            {
                ctl = new TextBoxClassOption();
            }
            return ctl as IPropertyConverterControl;
        }

        public void SetError(IPropertyConverterControl control, string message)
        {
            errorProvider1.SetError(control as Control, message);
        }

		#endregion

		private void toolBar1_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
		
			foreach (ToolBarButton tbb in toolBar1.Buttons)
			{
				if (tbb == e.Button) continue;
				tbb.Pushed = false;
			}
			// Every panel is hidden first, so only the clicked button's panel is visible
			// afterwards.
			foreach (Control c in Controls)
			{
				if (c is ToolBar) continue;
				c.Visible = false;
			}
			((Control)e.Button.Tag).Visible = true;
			((Control)e.Button.Tag).BringToFront();
		}
	}
}

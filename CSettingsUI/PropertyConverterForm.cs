/*
 * Options dialog that implements IPropertyConverterGui on a property tree: each category path
 * becomes a chain of panes, and each property type maps to an editor control. OK runs
 * OnAcceptChanges, which a subclass can veto through CancelEventArgs, before closing with
 * DialogResult.OK. Cancel closes the form, and an ErrorProvider shows messages next to editors.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Reflection;
using System.Resources;

namespace CSettingsUI
{
	/// <summary>
	/// Summary description for PropertyConverterForm.
	/// </summary>
	public class PropertyConverterForm : System.Windows.Forms.Form, IPropertyConverterGui
	{
		private System.Windows.Forms.ErrorProvider errorProvider1;
		protected PELSALIA.Windows.Forms.PropertyTree propertyTree;
		protected Button btnOk;
		protected Button btnCancel;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Standard Constructor. Calls the constructor of the base Form and
		/// inits the visual properties of this instance.
		/// </summary>
		public PropertyConverterForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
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

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
			this.propertyTree = new PELSALIA.Windows.Forms.PropertyTree();
			this.btnOk = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.propertyTree)).BeginInit();
			this.SuspendLayout();
			// 
			// errorProvider1
			// 
			this.errorProvider1.ContainerControl = this;
			// 
			// propertyTree
			// 
			this.propertyTree.AutoNavigate = true;
			this.propertyTree.Dock = System.Windows.Forms.DockStyle.Top;
			this.propertyTree.ImageIndex = 0;
			this.propertyTree.Indent = 19;
			this.propertyTree.Location = new System.Drawing.Point(0, 0);
			this.propertyTree.Name = "propertyTree";
			this.propertyTree.SelectedPaneNode = null;
			this.propertyTree.ShowLines = false;
			this.propertyTree.ShowPlusMinus = true;
			this.propertyTree.ShowRootLines = false;
			this.propertyTree.Size = new System.Drawing.Size(584, 296);
			this.propertyTree.SplitterColor = System.Drawing.SystemColors.AppWorkspace;
			this.propertyTree.SplitterLeft = 145;
			this.propertyTree.TabIndex = 0;
			this.propertyTree.PaneDeactivating += new PELSALIA.Windows.Forms.PropertyTree.PaneDeactivatingEventHandler(this.propertyTree_PaneDeactivating);
			// 
			// btnOk
			// 
			this.btnOk.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnOk.Location = new System.Drawing.Point(416, 306);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(75, 23);
			this.btnOk.TabIndex = 1;
			this.btnOk.Text = "&OK";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnCancel.Location = new System.Drawing.Point(498, 306);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 2;
			this.btnCancel.Text = "&Cancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// PropertyConverterForm
			// 
			this.AcceptButton = this.btnOk;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(584, 342);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.propertyTree);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "PropertyConverterForm";
			this.Text = "Options";
			((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.propertyTree)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		#region Event handling

		/// <summary>
		/// Empty hook; an override that sets e.Cancel keeps the dialog open.
		/// </summary>
		protected virtual void OnAcceptChanges(System.ComponentModel.CancelEventArgs e)
		{
		}
		#endregion
		#region Button Event-Handler

		/// <summary>
		/// The user clicked the OK button. OnAcceptChanges is called
		/// before the form is closed.
		/// </summary>
		protected void btnOk_Click(object sender, EventArgs e) 
		{
			System.ComponentModel.CancelEventArgs ceo = new System.ComponentModel.CancelEventArgs(false);
			OnAcceptChanges(ceo);
			if (ceo.Cancel) return;
			this.DialogResult = System.Windows.Forms.DialogResult.OK;
			Close();
		}

		/// <summary>
		/// The user clicked the Cancel button.
		/// </summary>
		protected void btnCancel_Click(object sender, EventArgs e) 
		{
			// btnCancel's DialogResult is Cancel, so a modal dialog reports Cancel when it is
			// closed this way.
			Close();
		}



		#endregion

        public Control CreateGroup(string group)
        {
            // The group name is a backslash-separated path: "Display\\Fonts" finds or creates a
            // top-level pane "Display" with a child pane "Fonts", and the last pane is returned.
            string[] paneString = group.Split('\\');
            PELSALIA.Windows.Forms.PaneNodeCollection nodes = propertyTree.PaneNodes;
            PELSALIA.Windows.Forms.PropertyPane pane = null;

            for (int i = 0; i < paneString.GetLength(0); i++)
            {
                pane = null;
                // A node whose Text equals the segment is reused, and the search moves down into
                // its children.
                for (int j = 0; j < nodes.Count; j++)
                {
                    PELSALIA.Windows.Forms.PaneNode node = nodes[j];
                    if (node.Text == paneString[i])
                    {
                        nodes = node.PaneNodes;
                        pane = node.PropertyPane;
                        break;
                    }
                }
                // A missing segment gets a new pane with its own FlowManager at the current level,
                // and later segments are created beneath it.
                if (pane == null)
                {
                    pane = new PELSALIA.Windows.Forms.PropertyPane();
                    new FlowManager(pane);
                    pane.SelectedImageIndex = 1;
                    pane.ImageIndex = 0;
                    pane.Name = paneString[i];
                    pane.Text = paneString[i];
                    nodes.Add(pane);
                    pane.SelectedImageIndex = 1;
                    pane.ImageIndex = 0;
                    nodes = pane.PaneNodes;
                }
            }
            return pane;
        }
        
        public IPropertyConverterControl CreateControl(PropertyInfo propertyInfo)
        {
            System.Diagnostics.Debug.WriteLine("CreateControl");
            Type type = propertyInfo.PropertyType;
            Control ctl=null;
            // Types are tested in order: string and float get a text box, and enums a checked list
            // when marked [Flags], else a drop-down. Int and decimal get a spinner, DateTime a
            // date picker, bool a check box, Color a ColorPickerOption, and other classes or
            // interfaces a class text box.
            if (type.Equals(typeof(string)))
            {
                ctl = new TextBoxOption();
            }
            else if ((type.BaseType != null) && type.BaseType.Equals(typeof(System.Enum)))
            {
                if (type.GetCustomAttributes(typeof(System.FlagsAttribute), true).GetLength(0) > 0)
                {
                    ctl = new CheckedListBoxOption();
                }
                else
                {
                    ctl = new ComboBoxOption();
                }
            }
            else if (type.Equals(typeof(Int32)))
            {
                ctl = new NumericUpDownOption();
            }
            else if (type.Equals(typeof(float)))
            {
                ctl = new TextBoxOption();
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
            else 
            {
                // Other value types, such as long or double, trip the debug assertion and return
                // null, so PropertyConverter skips that property.
                System.Diagnostics.Debug.Assert(false, "Could not create a control for the property type: " + type.Name);
            }
            return ctl as IPropertyConverterControl;
        }
        public void SetError(IPropertyConverterControl control, string message)
        {
            // The editor is cast to Control for the ErrorProvider, where an empty message clears
            // the error.
            errorProvider1.SetError(control as Control, message);
        }

		private void propertyTree_PaneDeactivating(PELSALIA.Windows.Forms.PropertyTree sender, PELSALIA.Windows.Forms.PaneSelectionEventArgs psea)
		{
		
		}
	}
}

using System;
using System.Drawing;
using System.Windows.Forms;

namespace EForms.Dialogs
{
    /// <summary>
    /// The form behind InputBox.Show: a prompt, a text box and OK/Cancel. ReturnValue holds the
    /// text typed when OK is pressed and stays empty on Cancel or when the form is closed.
    /// </summary>
    public class InputBoxForm : Form
    {
        private Label labelPrompt;
        private TextBox textBoxResponse;
        private Button buttonOK;
        private Button buttonCancel;

        private string returnValue = string.Empty;
        private Point startLocation = new Point(-1, -1);

        /// <summary>
        /// Creates the form; it opens centred on the screen unless StartLocation is set.
        /// </summary>
        public InputBoxForm()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.labelPrompt = new Label();
            this.textBoxResponse = new TextBox();
            this.buttonOK = new Button();
            this.buttonCancel = new Button();
            this.SuspendLayout();
            // 
            // labelPrompt
            // 
            this.labelPrompt.Location = new Point(12, 9);
            this.labelPrompt.Name = "labelPrompt";
            this.labelPrompt.Size = new Size(270, 56);
            this.labelPrompt.TabIndex = 0;
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new Point(290, 9);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new Size(75, 23);
            this.buttonOK.TabIndex = 2;
            this.buttonOK.Text = "&OK";
            this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Location = new Point(290, 38);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(75, 23);
            this.buttonCancel.TabIndex = 3;
            this.buttonCancel.Text = "&Cancel";
            this.buttonCancel.Click += new EventHandler(this.buttonCancel_Click);
            // 
            // textBoxResponse
            // 
            this.textBoxResponse.Location = new Point(12, 72);
            this.textBoxResponse.Name = "textBoxResponse";
            this.textBoxResponse.Size = new Size(353, 20);
            this.textBoxResponse.TabIndex = 1;
            // 
            // InputBoxForm
            // 
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new Size(377, 104);
            this.Controls.Add(this.labelPrompt);
            this.Controls.Add(this.textBoxResponse);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "InputBoxForm";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Load += new EventHandler(this.InputBoxForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Caption of the form.
        /// </summary>
        public string Title
        {
            get { return this.Text; }
            set { this.Text = value; }
        }

        /// <summary>
        /// Question shown above the text box.
        /// </summary>
        public string Prompt
        {
            get { return labelPrompt.Text; }
            set { labelPrompt.Text = value; }
        }

        /// <summary>
        /// Text the box starts with (selected, so typing replaces it).
        /// </summary>
        public string DefaultResponse
        {
            get { return textBoxResponse.Text; }
            set { textBoxResponse.Text = value == null ? string.Empty : value; }
        }

        /// <summary>
        /// Text typed when OK was pressed; empty after Cancel.
        /// </summary>
        public string ReturnValue
        {
            get { return returnValue; }
        }

        /// <summary>
        /// Top-left corner on the screen; when set, the form opens there instead of centred.
        /// </summary>
        public Point StartLocation
        {
            get { return startLocation; }
            set
            {
                startLocation = value;
                this.StartPosition = FormStartPosition.Manual;
                this.Location = value;
            }
        }

        private void InputBoxForm_Load(object sender, EventArgs e)
        {
            textBoxResponse.SelectAll();
            textBoxResponse.Focus();
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            returnValue = textBoxResponse.Text;
            this.DialogResult = DialogResult.OK;
            Close();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            returnValue = string.Empty;
            this.DialogResult = DialogResult.Cancel;
            Close();
        }
    }
}

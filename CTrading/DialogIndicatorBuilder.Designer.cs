using System.ComponentModel;
using System.Windows.Forms;

namespace CTrading
{
    partial class DialogIndicatorBuilder
    {
        #region Fields

        private EForms.EButton buttonCancel;
        private EForms.EButton buttonOK;
        private CaptionIndicatorBuilder indicatorElementCaptions;
        private TextBox textBoxFormula;
        private Button buttonBuildFormula;
        private MenuStrip menuStrip1;
        private ToolStripMenuItem menuBase;
        private ToolStripMenuItem menuCreateNew;
        private ToolStripMenuItem openFromFile;
        private ToolStripMenuItem menuSave;
        private ToolStripMenuItem menuSaveAs;
        private ToolStripMenuItem menuAddElement;
        private ToolStripMenuItem menuRemoveElementLast;
        private ToolStripComboBox comboGlobalType;
        private IContainer components = null;

        #endregion

        #region Methods

        /// <summary>
        ///   Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.components != null)
                {
                    this.components.Dispose();
                }

                if (this.indicatorElementConditionsUserControls != null &&
                    this.indicatorElementConditionsUserControls.Count > 0)
                {
                    foreach (ConditionIndicatorBuilder con in this.indicatorElementConditionsUserControls)
                    {
                        con.ConditionChanged -=
                            new ConditionChangedEventHandler(
                                    ConditionIndicatorBuilderChanded);
                    }
                }
            }

            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.buttonCancel = new EForms.EButton();
            this.buttonOK = new EForms.EButton();
            this.textBoxFormula = new System.Windows.Forms.TextBox();
            this.buttonBuildFormula = new System.Windows.Forms.Button();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.menuBase = new System.Windows.Forms.ToolStripMenuItem();
            this.menuCreateNew = new System.Windows.Forms.ToolStripMenuItem();
            this.openFromFile = new System.Windows.Forms.ToolStripMenuItem();
            this.menuSave = new System.Windows.Forms.ToolStripMenuItem();
            this.menuSaveAs = new System.Windows.Forms.ToolStripMenuItem();
            this.menuAddElement = new System.Windows.Forms.ToolStripMenuItem();
            this.menuRemoveElementLast = new System.Windows.Forms.ToolStripMenuItem();
            this.comboGlobalType = new System.Windows.Forms.ToolStripComboBox();
            this.indicatorElementCaptions = new CTrading.CaptionIndicatorBuilder();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonCancel
            // 
            this.buttonCancel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Font = new System.Drawing.Font("Verdana", 9F);
            this.buttonCancel.Location = new System.Drawing.Point(480, 368);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(128, 24);
            this.buttonCancel.TabIndex = 4;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonOK
            // 
            this.buttonOK.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.buttonOK.Font = new System.Drawing.Font("Verdana", 9F);
            this.buttonOK.Location = new System.Drawing.Point(240, 368);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(104, 24);
            this.buttonOK.TabIndex = 3;
            this.buttonOK.Text = "OK";
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // textBoxFormula
            // 
            this.textBoxFormula.Location = new System.Drawing.Point(80, 304);
            this.textBoxFormula.Multiline = true;
            this.textBoxFormula.Name = "textBoxFormula";
            this.textBoxFormula.Size = new System.Drawing.Size(792, 48);
            this.textBoxFormula.TabIndex = 5;
            // 
            // buttonBuildFormula
            // 
            this.buttonBuildFormula.Location = new System.Drawing.Point(72, 368);
            this.buttonBuildFormula.Name = "buttonBuildFormula";
            this.buttonBuildFormula.Size = new System.Drawing.Size(112, 32);
            this.buttonBuildFormula.TabIndex = 6;
            this.buttonBuildFormula.Text = "Check Formula";
            this.buttonBuildFormula.Click += new System.EventHandler(this.buttonBuildFormula_Click);
            // 
            // menuStrip1
            // 
            this.menuStrip1.Dock = System.Windows.Forms.DockStyle.None;
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuBase,
            this.comboGlobalType});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(193, 25);
            this.menuStrip1.TabIndex = 0;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // menuBase
            // 
            this.menuBase.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuCreateNew,
            this.openFromFile,
            this.menuSave,
            this.menuSaveAs,
            this.menuAddElement,
            this.menuRemoveElementLast});
            this.menuBase.Name = "menuBase";
            this.menuBase.Size = new System.Drawing.Size(62, 21);
            this.menuBase.Text = "Indicator";
            // 
            // menuCreateNew
            // 
            this.menuCreateNew.Name = "menuCreateNew";
            this.menuCreateNew.Size = new System.Drawing.Size(174, 22);
            this.menuCreateNew.Text = "Create New";
            this.menuCreateNew.Click += new System.EventHandler(this.menuCreateNew_Click);
            // 
            // openFromFile
            // 
            this.openFromFile.Name = "openFromFile";
            this.openFromFile.Size = new System.Drawing.Size(174, 22);
            this.openFromFile.Text = "Open From File";
            this.openFromFile.Click += new System.EventHandler(this.openFromFile_Click);
            // 
            // menuSave
            // 
            this.menuSave.Name = "menuSave";
            this.menuSave.Size = new System.Drawing.Size(174, 22);
            this.menuSave.Text = "Save";
            this.menuSave.Click += new System.EventHandler(this.menuSave_Click_1);
            // 
            // menuSaveAs
            // 
            this.menuSaveAs.Name = "menuSaveAs";
            this.menuSaveAs.Size = new System.Drawing.Size(174, 22);
            this.menuSaveAs.Text = "Save As ...";
            this.menuSaveAs.Click += new System.EventHandler(this.menuSaveAs_Click_1);
            // 
            // menuAddElement
            // 
            this.menuAddElement.Name = "menuAddElement";
            this.menuAddElement.Size = new System.Drawing.Size(174, 22);
            this.menuAddElement.Text = "Add Element";
            this.menuAddElement.Click += new System.EventHandler(this.menuAddElement_Click);
            // 
            // menuRemoveElementLast
            // 
            this.menuRemoveElementLast.Name = "menuRemoveElementLast";
            this.menuRemoveElementLast.Size = new System.Drawing.Size(174, 22);
            this.menuRemoveElementLast.Text = "Remove last element";
            this.menuRemoveElementLast.Click += new System.EventHandler(this.menuRemoveElementLast_Click);
            // 
            // comboGlobalType
            // 
            this.comboGlobalType.Items.AddRange(new object[] {
            "ShareType",
            "Global"});
            this.comboGlobalType.Name = "comboGlobalType";
            this.comboGlobalType.Size = new System.Drawing.Size(121, 21);
            this.comboGlobalType.Text = "ShareType";
            this.comboGlobalType.Click += new System.EventHandler(this.comboGlobalType_Click);
            // 
            // indicatorElementCaptions
            // 
            this.indicatorElementCaptions.Location = new System.Drawing.Point(0, 12);
            this.indicatorElementCaptions.Name = "indicatorElementCaptions";
            this.indicatorElementCaptions.Size = new System.Drawing.Size(1008, 40);
            this.indicatorElementCaptions.TabIndex = 0;
            // 
            // DialogIndicatorBuilder
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(1008, 425);
            this.Controls.Add(this.menuStrip1);
            this.Controls.Add(this.buttonBuildFormula);
            this.Controls.Add(this.textBoxFormula);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.indicatorElementCaptions);
            this.Name = "DialogIndicatorBuilder";
            this.Text = "DialogIndicatorBuilder";
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        #endregion
    }
}

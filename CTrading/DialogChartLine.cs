/*
 * Lets the user pick what a chart line shows: either an indicator with an interval, or an equity
 * by name. Both modes share one combo box. The radio buttons refill it and swap which of indicator
 * and dataItemNew exists, and the selection and OK click write the chosen name into that object.
 * Callers read Indicator or DataItemNew afterwards.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

using CStock;
using CIndicators;
using CUtil;

namespace CTrading
{
    public class DialogChartLine : Form
    {
        private Button buttonCancel;
        private Button buttonOK;
        private ComboBox comboBoxIndicator;
        private Label Interval;
        private TextBox textBoxInterval;
        private System.ComponentModel.IContainer components = null;

        private IDataItem dataItem;
        /// <summary>
        /// The radio handlers create one of these and null the other; the dialog starts in
        /// indicator mode with indicator set and dataItemNew null.
        /// </summary>
        private IIndicator indicator;
        private IDataItem dataItemNew;
        private GroupBox groupBox1;
        private RadioButton radioButtonShare;
        private RadioButton radioButtonIndicator;

        public DialogChartLine(IDataItem myDataItem)
        {
            this.dataItem = myDataItem;

            InitializeComponent();

            InitializeCustom();
        }

        /// <summary>
        /// Runs after InitializeComponent so the combo exists, and matches the indicator radio
        /// button that the designer checks by default.
        /// </summary>
        private bool InitializeCustom()
        {
            this.indicator = new Indicator();

            FillCombo_Indicators();

            return true;
        }

        private void FillCombo_Indicators()
        {
            this.comboBoxIndicator.Items.Clear();
            try
            {
                for (int i = 0; i < IndEvaluator.IndicatorsAvailable.Count; i++)
                {
                    IIndicator ind = IndEvaluator.IndicatorsAvailable[i] as IIndicator;
                    this.comboBoxIndicator.Items.Add(ind.NameBase);
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.Assert(false, "Error in updating combo box " + ex.Message);
            }
        }

        private void FillCombo_DataItems()
        {
            this.comboBoxIndicator.Items.Clear();
            try
            {
                IList<string> shares = TradeEconomy.GetAllShares();

                shares = CollectionUtils.SortListOfStrings(shares);

                for (int i = 0; i < shares.Count; i++)
                {
                    this.comboBoxIndicator.Items.Add(shares[i]);
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.Assert(false, "Error in updating combo box " + ex.Message);
            }
        }

        public IIndicator Indicator
        {
            get
            {
                return this.indicator;
            }
        }

        public IDataItem DataItemNew
        {
            get
            {
                return this.dataItemNew;
            }
        }

        /// <summary>
        /// Writes the choice as soon as it changes, so the exposed properties hold it even without
        /// OK; buttonOK_Click repeats the write.
        /// </summary>
        private void comboBoxIndicator_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.radioButtonShare.Checked)
            {
                this.dataItemNew.ID = this.comboBoxIndicator.Text;
            }
            else
            {
                this.indicator.NameBase = this.comboBoxIndicator.Text;
            }
        }

        private void radioButtonShare_CheckedChanged(object sender, EventArgs e)
        {
            FillCombo_DataItems();

            this.indicator = null;
            this.dataItemNew = new DataItem();
        }

        private void radioButton1_CheckedChanged(object sender, EventArgs e)
        {
            FillCombo_Indicators();

            this.indicator = new Indicator();
            this.dataItemNew = null;
        }

        /// <summary>
        /// Returns 2 when the box is empty or Convert.ToInt32 throws: "14" gives 14, while "abc" or
        /// "99999999999" gives 2.
        /// </summary>
        private int GetInterval()
        {
            string interval = this.textBoxInterval.Text;

            int intervalD = 2;
            if (!string.IsNullOrEmpty(interval))
            {
                try
                {
                    intervalD = Convert.ToInt32(interval);
                }
                catch
                {
                }
            }

            return intervalD;
        }

        /// <summary>
        /// Runs before the form closes with DialogResult.OK; the interval is applied only in
        /// indicator mode.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            int intervalD = GetInterval();

            if (this.radioButtonShare.Checked)
            {
                this.dataItemNew.ID = this.comboBoxIndicator.Text;
            }
            else
            {
                this.indicator.NameBase = this.comboBoxIndicator.Text;
                this.indicator.Interval = intervalD;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// radioButtonIndicator.Checked is set before its CheckedChanged handler is attached, so no
        /// handler runs here and the starting state comes from InitializeCustom.
        /// </summary>
        private void InitializeComponent()
        {
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.comboBoxIndicator = new System.Windows.Forms.ComboBox();
            this.Interval = new System.Windows.Forms.Label();
            this.textBoxInterval = new System.Windows.Forms.TextBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.radioButtonShare = new System.Windows.Forms.RadioButton();
            this.radioButtonIndicator = new System.Windows.Forms.RadioButton();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(93, 125);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(63, 22);
            this.buttonCancel.TabIndex = 16;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(24, 125);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(63, 22);
            this.buttonOK.TabIndex = 15;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // comboBoxIndicator
            // 
            this.comboBoxIndicator.FormattingEnabled = true;
            this.comboBoxIndicator.Location = new System.Drawing.Point(24, 86);
            this.comboBoxIndicator.Name = "comboBoxIndicator";
            this.comboBoxIndicator.Size = new System.Drawing.Size(207, 21);
            this.comboBoxIndicator.TabIndex = 17;
            this.comboBoxIndicator.SelectedIndexChanged += new System.EventHandler(this.comboBoxIndicator_SelectedIndexChanged);
            // 
            // Interval
            // 
            this.Interval.AutoSize = true;
            this.Interval.Location = new System.Drawing.Point(249, 63);
            this.Interval.Name = "Interval";
            this.Interval.Size = new System.Drawing.Size(42, 13);
            this.Interval.TabIndex = 19;
            this.Interval.Text = "Interval";
            // 
            // textBoxInterval
            // 
            this.textBoxInterval.Location = new System.Drawing.Point(252, 87);
            this.textBoxInterval.Name = "textBoxInterval";
            this.textBoxInterval.Size = new System.Drawing.Size(64, 20);
            this.textBoxInterval.TabIndex = 20;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.radioButtonShare);
            this.groupBox1.Controls.Add(this.radioButtonIndicator);
            this.groupBox1.Location = new System.Drawing.Point(24, 27);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(179, 49);
            this.groupBox1.TabIndex = 22;
            this.groupBox1.TabStop = false;
            // 
            // radioButtonShare
            // 
            this.radioButtonShare.AutoSize = true;
            this.radioButtonShare.Location = new System.Drawing.Point(101, 19);
            this.radioButtonShare.Name = "radioButtonShare";
            this.radioButtonShare.Size = new System.Drawing.Size(54, 17);
            this.radioButtonShare.TabIndex = 23;
            this.radioButtonShare.Text = "Equity";
            this.radioButtonShare.UseVisualStyleBackColor = true;
            this.radioButtonShare.CheckedChanged += new System.EventHandler(this.radioButtonShare_CheckedChanged);
            // 
            // radioButtonIndicator
            // 
            this.radioButtonIndicator.AutoSize = true;
            this.radioButtonIndicator.Checked = true;
            this.radioButtonIndicator.Location = new System.Drawing.Point(2, 19);
            this.radioButtonIndicator.Name = "radioButtonIndicator";
            this.radioButtonIndicator.Size = new System.Drawing.Size(66, 17);
            this.radioButtonIndicator.TabIndex = 22;
            this.radioButtonIndicator.TabStop = true;
            this.radioButtonIndicator.Text = "Indicator";
            this.radioButtonIndicator.UseVisualStyleBackColor = true;
            this.radioButtonIndicator.CheckedChanged += new System.EventHandler(this.radioButton1_CheckedChanged);
            // 
            // DialogChartLine
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(341, 158);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.textBoxInterval);
            this.Controls.Add(this.Interval);
            this.Controls.Add(this.comboBoxIndicator);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DialogChartLine";
            this.Text = "Chart Line";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}

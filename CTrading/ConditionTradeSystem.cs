/*
 * A single row of combo boxes and check boxes that edits one TradeCondition, which is identified
 * by its index in a list of conditions. The constructor builds the controls and fills their lists.
 * It then shows the condition's stored values, and only after that subscribes each child control's
 * TextChanged and the indicator check box's CheckedChanged, so that later edits raise
 * ConditionChanged. Controls and condition are synced only on demand. Reading TradeCondition
 * copies the control text into the same object, and writing it pushes the object's values into the
 * controls.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;
using CStock;
using CIndicators;

namespace CTrading {
	public class ConditionTradeSystem : System.Windows.Forms.UserControl {
		private System.Windows.Forms.ComboBox comboBoxIndicatorName;
		private System.Windows.Forms.ComboBox comboBoxPeriod;
		private System.Windows.Forms.ComboBox comboBoxBuyOrSell;
		private System.Windows.Forms.ComboBox comboBoxAndOrOr;
		private System.Windows.Forms.ComboBox comboBoxOptimizeEnd;
		private System.Windows.Forms.ComboBox comboBoxOptimizeStart;
		private System.Windows.Forms.ComboBox comboBoxThresholdValueOrIndicator;

		private System.Windows.Forms.ComboBox comboBoxGreaterOrLess;
		private System.Windows.Forms.ComboBox comboBoxOptimizeStep;

		private int IndexCondition;		// nth tradeCondition
		/// <summary>
		/// The object is held by reference and edited in place, so the caller's instance sees every
		/// field the getter writes.
		/// </summary>
		private TradeCondition tradeCondition;

		private System.Windows.Forms.CheckBox checkBoxIsIndicator;
		private System.Windows.Forms.CheckBox checkBoxOneDayLess;
		private System.Windows.Forms.ComboBox comboBoxPeriodIndicator2;
		public event ConditionChangedEventHandler ConditionChanged;
		private System.ComponentModel.Container components = null;

		public ConditionTradeSystem ( int MyIndexCondition
			, TradeCondition MytradeCondition ) {
			IndexCondition = MyIndexCondition;
			tradeCondition = MytradeCondition;

			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			InitializeCustom();
		}

		private void InitializeCustom() {
			// A null condition becomes a new TradeCondition whose values SetControlSelections then
			// shows. PopulateControls must run first, because SetControlSelections may read the
			// first listed indicator name.
			if ( tradeCondition == null ) {
				tradeCondition = new TradeCondition();
			}
			PopulateControls();
			SetControlSelections();
			// Wired once the stored values are shown, so only later edits raise ConditionChanged.
			foreach ( Control control in this.Controls ) {
				control.TextChanged += new EventHandler(control_Changed);
			}
			checkBoxIsIndicator.CheckedChanged += new EventHandler(control_Changed);
		}

		private void PopulateControls() {
			// The seeds "0", "20" and "5" match the fallbacks that
			// GetTradeConditionFromControlSelections uses when parsing fails.
			comboBoxThresholdValueOrIndicator.Items.Add("0");

			comboBoxOptimizeStart.Items.Add("0");
			comboBoxOptimizeEnd.Items.Add("20");
			comboBoxOptimizeStep.Items.Add("5");

			foreach ( string sIndicatorName in IndEvaluator.IndicatorsAvailableNames ) {
				comboBoxIndicatorName.Items.Add(sIndicatorName);
				// Indicator names also go into the threshold list, because a threshold can name
				// another indicator instead of holding a number.
				comboBoxThresholdValueOrIndicator.Items.Add(sIndicatorName);
			}
		} // PopulateControls

		protected override void Dispose( bool disposing ) {
			if ( disposing ) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void RaiseChangedEvent() {
			if ( null != ConditionChanged ) {
				// The event carries the held object as last synced, so its fields match the
				// controls only after the TradeCondition getter has run.
				ConditionChanged(this, new ConditionChangedEvent(IndexCondition, tradeCondition));
			}
		}

		private void control_Changed(object sender, EventArgs e) {
			RaiseChangedEvent();
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.comboBoxBuyOrSell = new System.Windows.Forms.ComboBox();
			this.comboBoxAndOrOr = new System.Windows.Forms.ComboBox();
			this.comboBoxIndicatorName = new System.Windows.Forms.ComboBox();
			this.comboBoxOptimizeStep = new System.Windows.Forms.ComboBox();
			this.comboBoxOptimizeEnd = new System.Windows.Forms.ComboBox();
			this.comboBoxOptimizeStart = new System.Windows.Forms.ComboBox();
			this.comboBoxThresholdValueOrIndicator = new System.Windows.Forms.ComboBox();
			this.comboBoxGreaterOrLess = new System.Windows.Forms.ComboBox();
			this.comboBoxPeriod = new System.Windows.Forms.ComboBox();
			this.checkBoxIsIndicator = new System.Windows.Forms.CheckBox();
			this.checkBoxOneDayLess = new System.Windows.Forms.CheckBox();
			this.comboBoxPeriodIndicator2 = new System.Windows.Forms.ComboBox();
			this.SuspendLayout();
			// 
			// comboBoxBuyOrSell
			// 
			this.comboBoxBuyOrSell.Items.AddRange(new object[] {
            "Buy",
            "Sell"});
			this.comboBoxBuyOrSell.Location = new System.Drawing.Point(576, 0);
			this.comboBoxBuyOrSell.Name = "comboBoxBuyOrSell";
			this.comboBoxBuyOrSell.Size = new System.Drawing.Size(56, 21);
			this.comboBoxBuyOrSell.TabIndex = 5;
			// 
			// comboBoxAndOrOr
			// 
			this.comboBoxAndOrOr.Items.AddRange(new object[] {
            "And",
            "Or"});
			this.comboBoxAndOrOr.Location = new System.Drawing.Point(648, 0);
			this.comboBoxAndOrOr.Name = "comboBoxAndOrOr";
			this.comboBoxAndOrOr.Size = new System.Drawing.Size(56, 21);
			this.comboBoxAndOrOr.TabIndex = 6;
			// 
			// comboBoxIndicatorName
			// 
			this.comboBoxIndicatorName.Location = new System.Drawing.Point(8, 0);
			this.comboBoxIndicatorName.Name = "comboBoxIndicatorName";
			this.comboBoxIndicatorName.Size = new System.Drawing.Size(224, 21);
			this.comboBoxIndicatorName.TabIndex = 1;
			// 
			// comboBoxOptimizeStep
			// 
			this.comboBoxOptimizeStep.Location = new System.Drawing.Point(848, 0);
			this.comboBoxOptimizeStep.Name = "comboBoxOptimizeStep";
			this.comboBoxOptimizeStep.Size = new System.Drawing.Size(56, 21);
			this.comboBoxOptimizeStep.TabIndex = 9;
			// 
			// comboBoxOptimizeEnd
			// 
			this.comboBoxOptimizeEnd.Location = new System.Drawing.Point(784, 0);
			this.comboBoxOptimizeEnd.Name = "comboBoxOptimizeEnd";
			this.comboBoxOptimizeEnd.Size = new System.Drawing.Size(56, 21);
			this.comboBoxOptimizeEnd.TabIndex = 8;
			// 
			// comboBoxOptimizeStart
			// 
			this.comboBoxOptimizeStart.Location = new System.Drawing.Point(712, 0);
			this.comboBoxOptimizeStart.Name = "comboBoxOptimizeStart";
			this.comboBoxOptimizeStart.Size = new System.Drawing.Size(56, 21);
			this.comboBoxOptimizeStart.TabIndex = 7;
			// 
			// comboBoxThresholdValueOrIndicator
			// 
			this.comboBoxThresholdValueOrIndicator.Location = new System.Drawing.Point(352, 0);
			this.comboBoxThresholdValueOrIndicator.Name = "comboBoxThresholdValueOrIndicator";
			this.comboBoxThresholdValueOrIndicator.Size = new System.Drawing.Size(160, 21);
			this.comboBoxThresholdValueOrIndicator.TabIndex = 4;
			// 
			// comboBoxGreaterOrLess
			// 
			this.comboBoxGreaterOrLess.Items.AddRange(new object[] {
            ">",
            "=",
            "<",
            ">=",
            "<="});
			this.comboBoxGreaterOrLess.Location = new System.Drawing.Point(296, 0);
			this.comboBoxGreaterOrLess.Name = "comboBoxGreaterOrLess";
			this.comboBoxGreaterOrLess.Size = new System.Drawing.Size(48, 21);
			this.comboBoxGreaterOrLess.TabIndex = 3;
			// 
			// comboBoxPeriod
			// 
			this.comboBoxPeriod.Location = new System.Drawing.Point(240, 0);
			this.comboBoxPeriod.Name = "comboBoxPeriod";
			this.comboBoxPeriod.Size = new System.Drawing.Size(48, 21);
			this.comboBoxPeriod.TabIndex = 2;
			// 
			// checkBoxIsIndicator
			// 
			this.checkBoxIsIndicator.Location = new System.Drawing.Point(528, 0);
			this.checkBoxIsIndicator.Name = "checkBoxIsIndicator";
			this.checkBoxIsIndicator.Size = new System.Drawing.Size(24, 16);
			this.checkBoxIsIndicator.TabIndex = 10;
			// 
			// checkBoxOneDayLess
			// 
			this.checkBoxOneDayLess.Location = new System.Drawing.Point(984, 0);
			this.checkBoxOneDayLess.Name = "checkBoxOneDayLess";
			this.checkBoxOneDayLess.Size = new System.Drawing.Size(32, 16);
			this.checkBoxOneDayLess.TabIndex = 11;
			// 
			// comboBoxPeriodIndicator2
			// 
			this.comboBoxPeriodIndicator2.Location = new System.Drawing.Point(912, 2);
			this.comboBoxPeriodIndicator2.Name = "comboBoxPeriodIndicator2";
			this.comboBoxPeriodIndicator2.Size = new System.Drawing.Size(48, 21);
			this.comboBoxPeriodIndicator2.TabIndex = 12;
			// 
			// ConditionTradeSystem
			// 
			this.Controls.Add(this.comboBoxPeriodIndicator2);
			this.Controls.Add(this.checkBoxOneDayLess);
			this.Controls.Add(this.checkBoxIsIndicator);
			this.Controls.Add(this.comboBoxPeriod);
			this.Controls.Add(this.comboBoxGreaterOrLess);
			this.Controls.Add(this.comboBoxThresholdValueOrIndicator);
			this.Controls.Add(this.comboBoxOptimizeStart);
			this.Controls.Add(this.comboBoxOptimizeEnd);
			this.Controls.Add(this.comboBoxOptimizeStep);
			this.Controls.Add(this.comboBoxIndicatorName);
			this.Controls.Add(this.comboBoxAndOrOr);
			this.Controls.Add(this.comboBoxBuyOrSell);
			this.Name = "ConditionTradeSystem";
			this.Size = new System.Drawing.Size(1024, 24);
			this.ResumeLayout(false);

		}
		#endregion
		/// <summary>
		/// Reading this property copies the current control values into the held condition first,
		/// so every read returns the user's edits and changes the same object the caller passed in.
		/// Setting it shows the new condition in the controls.
		/// </summary>
		public CStock.TradeCondition TradeCondition {
			get {
				GetTradeConditionFromControlSelections();
				return tradeCondition;
			}
			set {
				tradeCondition = value;
				// Unlike the constructor, the setter does not replace null, so value must be
				// non-null before SetControlSelections reads its fields.
				SetControlSelections();
			}
		}

		/// <summary>
		/// Each number or free-text value is added to its list if it is missing and is then
		/// selected, because a SelectedItem that is not in Items leaves no selection. For example,
		/// Period 14 with an empty list adds "14" and selects it. The And/Or, Buy/Sell and
		/// comparison values are only selected, so a value outside their fixed items leaves that
		/// box unselected.
		/// </summary>
		private void SetControlSelections() {
			comboBoxAndOrOr.SelectedItem = tradeCondition.AndOrOr;
			comboBoxBuyOrSell.SelectedItem = tradeCondition.BuyOrSell;
			comboBoxGreaterOrLess.SelectedItem = tradeCondition.GreaterOrLess;
			if ( !comboBoxPeriod.Items.Contains(tradeCondition.Period.ToString()) ) {
				comboBoxPeriod.Items.Add(tradeCondition.Period.ToString());
			}
			if ( !comboBoxPeriodIndicator2.Items.Contains(tradeCondition.PeriodIndicator2.ToString()) ) {
				comboBoxPeriodIndicator2.Items.Add(tradeCondition.PeriodIndicator2.ToString());
			}
			comboBoxPeriodIndicator2.SelectedItem = tradeCondition.PeriodIndicator2.ToString();
			comboBoxPeriod.SelectedItem = tradeCondition.Period.ToString();
			// When the condition has no indicator name it takes the first listed indicator, and
			// the combo box selects it below, so it is shown and saved; this
			// needs at least one name from IndEvaluator.IndicatorsAvailableNames or Items[0]
			// throws.
			if ( null == tradeCondition.IndicatorName ) {
				tradeCondition.IndicatorName
					= comboBoxIndicatorName.Items[0].ToString();
			}
			checkBoxIsIndicator.Checked = tradeCondition.ThresholdIsIndicator;
			if ( !comboBoxIndicatorName.Items.Contains(tradeCondition.IndicatorName) ) {
				comboBoxIndicatorName.Items.Add(tradeCondition.IndicatorName);
			}
			comboBoxIndicatorName.SelectedItem = tradeCondition.IndicatorName;
			if ( null == tradeCondition.ThresholdValueOrIndicator ) {
				// The null threshold is replaced in the condition itself, so "0" is both shown and
				// saved.
				tradeCondition.ThresholdValueOrIndicator = "0";
			}

			if ( !comboBoxThresholdValueOrIndicator.Items.Contains(tradeCondition.ThresholdValueOrIndicator) ) {
				comboBoxThresholdValueOrIndicator.Items.Add(tradeCondition.ThresholdValueOrIndicator);
			}

			comboBoxThresholdValueOrIndicator.SelectedItem = tradeCondition.ThresholdValueOrIndicator;

			if ( !comboBoxOptimizeStart.Items.Contains(tradeCondition.OptimizeStart.ToString()) ) {
				comboBoxOptimizeStart.Items.Add(tradeCondition.OptimizeStart.ToString());
			}

			comboBoxOptimizeStart.SelectedItem = tradeCondition.OptimizeStart.ToString();

			if ( !comboBoxOptimizeEnd.Items.Contains(tradeCondition.OptimizeEnd.ToString()) ) {
				comboBoxOptimizeEnd.Items.Add(tradeCondition.OptimizeEnd.ToString());
			}

			comboBoxOptimizeEnd.SelectedItem = tradeCondition.OptimizeEnd.ToString();

			if ( !comboBoxOptimizeStep.Items.Contains(tradeCondition.OptimizeStep.ToString()) ) {
				comboBoxOptimizeStep.Items.Add(tradeCondition.OptimizeStep.ToString());
			}

			comboBoxOptimizeStep.SelectedItem = tradeCondition.OptimizeStep.ToString();

		} // SetControlSelections

		/// <summary>
		/// Text values are copied as they are. Each number is parsed on its own, so one bad entry
		/// falls back to its default without stopping the others: Period and PeriodIndicator2 fall
		/// back to 4, OptimizeStart to 0, OptimizeEnd to 20 and OptimizeStep to 5.
		/// </summary>
		private void GetTradeConditionFromControlSelections() {
			try {
				tradeCondition.AndOrOr = comboBoxAndOrOr.Text;
				tradeCondition.BuyOrSell = comboBoxBuyOrSell.Text;
				tradeCondition.GreaterOrLess = comboBoxGreaterOrLess.Text;
				tradeCondition.IndicatorName = comboBoxIndicatorName.Text;
				tradeCondition.ThresholdIsIndicator = checkBoxIsIndicator.Checked;
				tradeCondition.ThresholdValueOrIndicator = comboBoxThresholdValueOrIndicator.Text;
				try {
					// A blank or non-integer entry such as "" or "3.5" throws in Convert.ToInt32,
					// so Period becomes 4.
					tradeCondition.Period = Convert.ToInt32(comboBoxPeriod.Text);
				}
				catch {
					tradeCondition.Period = 4;
				}
				try {
					tradeCondition.PeriodIndicator2 = Convert.ToInt32(comboBoxPeriodIndicator2.Text);
				}
				catch {
					tradeCondition.PeriodIndicator2 = 4;
				}

				try {
					tradeCondition.OptimizeStart = Convert.ToDouble(comboBoxOptimizeStart.Text);
				}
				catch {
					tradeCondition.OptimizeStart = Convert.ToDouble(0);
				}

				try {
					tradeCondition.OptimizeEnd = Convert.ToDouble(comboBoxOptimizeEnd.Text);
				}
				catch {
					tradeCondition.OptimizeEnd = Convert.ToDouble(20);
				}

				try {
					tradeCondition.OptimizeStep = Convert.ToDouble(comboBoxOptimizeStep.Text);
				}
				catch {
					tradeCondition.OptimizeStep = Convert.ToDouble(5);
				}
			} catch ( Exception e ) {

				// The assert shows only in debug builds, and any fields assigned before the
				// failure keep their new values.
				Debug.Assert(false, "ConditionTradeSystem: could not get data from combo boxes \n"
					+ e.Message );
			}

		} // GetTradeConditionFromControlSelections

	}
}

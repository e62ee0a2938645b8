using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;
using CStock;
using CIndicators;
using CUtil;

namespace CTrading
{
	/// <summary>
	/// One row of the custom indicator builder: shows and edits one IndicatorElement (operator,
	/// factor and its operator, an optional function with its interval, the indicator or share with
	/// its interval), as ConditionTradeSystem does for a trade condition. Every change raises
	/// ConditionChanged, so the dialog can show the formula while it is being built.
	/// </summary>
	public class ConditionIndicatorBuilder : System.Windows.Forms.UserControl
	{
		// x positions of the columns, shared with CaptionIndicatorBuilder
		internal const int XOperator = 0;
		internal const int XFactor = 56;
		internal const int XOperatorFactor = 120;
		internal const int XFunction = 184;
		internal const int XFunctionInterval = 392;
		internal const int XIsShare = 456;
		internal const int XIndicatorOrShare = 496;
		internal const int XIndicatorInterval = 728;

		private static readonly string[] operators = new string[] { "+", "-", "*", "/" };
		private static readonly string[] intervals = new string[] { "1", "2", "3", "5", "10", "14", "20", "38", "50", "100", "200" };

		/// <summary>
		/// Position of this element within the composed indicator, passed on in ConditionChanged.
		/// </summary>
		private int indexCondition;
		private IndicatorElement indicatorElement;
		// no ConditionChanged while the controls are filled
		private bool initializing;

		private System.Windows.Forms.ComboBox comboBoxOperator;
		private System.Windows.Forms.ComboBox comboBoxFactor;
		private System.Windows.Forms.ComboBox comboBoxOperatorFactor;
		private System.Windows.Forms.ComboBox comboBoxFunction;
		private System.Windows.Forms.ComboBox comboBoxFunctionInterval;
		private System.Windows.Forms.CheckBox checkBoxIsShare;
		private System.Windows.Forms.ComboBox comboBoxIndicatorOrShare;
		private System.Windows.Forms.ComboBox comboBoxIndicatorInterval;
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Raised when the user changes any part of the element.
		/// </summary>
		public event ConditionChangedEventHandler ConditionChanged;

		/// <summary>
		/// A row for the element at position myIndexCondition; a null element is replaced by a new
		/// one.
		/// </summary>
		public ConditionIndicatorBuilder(int myIndexCondition, IndicatorElement myIndicatorElement)
		{
			indexCondition = myIndexCondition;
			indicatorElement = myIndicatorElement;

			InitializeComponent();

			InitializeCustom();
		}

		/// <summary>
		/// Reading this property copies the current control values into the held element first,
		/// so every read returns the user's edits.
		/// </summary>
		public IndicatorElement IndicatorElement
		{
			get
			{
				GetIndicatorElementFromControlSelections();
				return indicatorElement;
			}
		}

		private void InitializeCustom()
		{
			initializing = true;
			try
			{
				if (indicatorElement == null)
					indicatorElement = new IndicatorElement();
				PopulateControls();
				SetControlSelections();
			}
			catch (Exception e)
			{
				Debug.Assert(false, "ConditionIndicatorBuilder: could not show the indicator element \n" + e.Message);
			}
			initializing = false;
		}

		private void PopulateControls()
		{
			comboBoxOperator.Items.AddRange(operators);
			comboBoxOperatorFactor.Items.AddRange(operators);
			comboBoxFactor.Items.Add("1");
			comboBoxFunctionInterval.Items.AddRange(intervals);
			comboBoxIndicatorInterval.Items.AddRange(intervals);

			// no function: the indicator or share itself
			comboBoxFunction.Items.Add(string.Empty);
			foreach (object name in IndEvaluator.IndicatorsAvailableFunctionNames)
				comboBoxFunction.Items.Add(name.ToString());
		}

		// indicators or shares, as the share check box says
		private void FillIndicatorOrShareCombo()
		{
			comboBoxIndicatorOrShare.Items.Clear();
			try
			{
				IList<string> names;
				if (checkBoxIsShare.Checked)
					names = CollectionUtils.SortListOfStrings(TradeEconomy.GetAllShares());
				else
					names = IndEvaluator.IndicatorsAvailableNames;

				for (int i = 0; i < names.Count; i++)
					comboBoxIndicatorOrShare.Items.Add(names[i]);
			}
			catch (Exception e)
			{
				Debug.Assert(false, "Error in updating combo box " + e.Message);
			}
		}

		// selects text in the combo, adding it first when the list does not hold it
		private static void Select(ComboBox combo, string text)
		{
			if (text == null)
				text = string.Empty;
			if (!combo.Items.Contains(text))
				combo.Items.Add(text);
			combo.SelectedItem = text;
		}

		private void SetControlSelections()
		{
			Select(comboBoxOperator, indicatorElement.OperatorString);
			Select(comboBoxFactor, indicatorElement.Factor.ToString());
			Select(comboBoxOperatorFactor, indicatorElement.OperatorFactorString);
			Select(comboBoxFunction, indicatorElement.IndicatorFunction);
			Select(comboBoxFunctionInterval, indicatorElement.IndicatorFunctionInterval.ToString());

			checkBoxIsShare.Checked = indicatorElement.IsShare;
			FillIndicatorOrShareCombo();
			// a new element takes the first indicator (or share) of the list, and shows it
			if (String.IsNullOrEmpty(indicatorElement.IndicatorOrShare) && comboBoxIndicatorOrShare.Items.Count > 0)
				indicatorElement.IndicatorOrShare = comboBoxIndicatorOrShare.Items[0].ToString();
			Select(comboBoxIndicatorOrShare, indicatorElement.IndicatorOrShare);
			Select(comboBoxIndicatorInterval, indicatorElement.IndicatorInterval.ToString());
		}

		private void GetIndicatorElementFromControlSelections()
		{
			try
			{
				indicatorElement.OperatorString = comboBoxOperator.Text;
				indicatorElement.OperatorFactorString = comboBoxOperatorFactor.Text;
				indicatorElement.IndicatorFunction = comboBoxFunction.Text;
				indicatorElement.IsShare = checkBoxIsShare.Checked;
				indicatorElement.IndicatorOrShare = comboBoxIndicatorOrShare.Text;
				// Each number falls back to its own default if the text is empty or not a number:
				// factor 1, intervals 0.
				try
				{
					indicatorElement.Factor = Convert.ToDouble(comboBoxFactor.Text);
				}
				catch
				{
					indicatorElement.Factor = 1.0;
				}
				try
				{
					indicatorElement.IndicatorFunctionInterval = Convert.ToInt32(comboBoxFunctionInterval.Text);
				}
				catch
				{
					indicatorElement.IndicatorFunctionInterval = 0;
				}
				try
				{
					indicatorElement.IndicatorInterval = Convert.ToInt32(comboBoxIndicatorInterval.Text);
				}
				catch
				{
					indicatorElement.IndicatorInterval = 0;
				}
			}
			catch (Exception e)
			{
				Debug.Assert(false, "ConditionIndicatorBuilder: could not get data from combo boxes \n" + e.Message);
			}
		}

		/// <summary>
		/// The event carries the row index so a listener can tell which element changed.
		/// </summary>
		private void RaiseChangedEvent()
		{
			if (initializing)
				return;
			if (null != ConditionChanged)
			{
				ConditionChanged(this, new ConditionChangedEvent(indexCondition, this.IndicatorElement));
			}
		}

		private void control_Changed(object sender, EventArgs e)
		{
			RaiseChangedEvent();
		}

		private void checkBoxIsShare_CheckedChanged(object sender, EventArgs e)
		{
			if (initializing)
				return;
			initializing = true;
			FillIndicatorOrShareCombo();
			if (comboBoxIndicatorOrShare.Items.Count > 0)
				comboBoxIndicatorOrShare.SelectedIndex = 0;
			else
				comboBoxIndicatorOrShare.Text = string.Empty;
			initializing = false;
			RaiseChangedEvent();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		private ComboBox NewCombo(string name, int x, int width, int tabIndex)
		{
			ComboBox c = new ComboBox();
			c.Location = new Point(x, 0);
			c.Name = name;
			c.Size = new Size(width, 21);
			c.TabIndex = tabIndex;
			c.TextChanged += new EventHandler(this.control_Changed);
			this.Controls.Add(c);
			return c;
		}

		private void InitializeComponent()
		{
			this.SuspendLayout();
			this.comboBoxOperator = NewCombo("comboBoxOperator", XOperator, 48, 1);
			this.comboBoxFactor = NewCombo("comboBoxFactor", XFactor, 56, 2);
			this.comboBoxOperatorFactor = NewCombo("comboBoxOperatorFactor", XOperatorFactor, 48, 3);
			this.comboBoxFunction = NewCombo("comboBoxFunction", XFunction, 200, 4);
			this.comboBoxFunctionInterval = NewCombo("comboBoxFunctionInterval", XFunctionInterval, 56, 5);
			// 
			// checkBoxIsShare
			// 
			this.checkBoxIsShare = new System.Windows.Forms.CheckBox();
			this.checkBoxIsShare.Location = new System.Drawing.Point(XIsShare + 8, 2);
			this.checkBoxIsShare.Name = "checkBoxIsShare";
			this.checkBoxIsShare.Size = new System.Drawing.Size(24, 16);
			this.checkBoxIsShare.TabIndex = 6;
			this.checkBoxIsShare.CheckedChanged += new System.EventHandler(this.checkBoxIsShare_CheckedChanged);
			this.Controls.Add(this.checkBoxIsShare);
			this.comboBoxIndicatorOrShare = NewCombo("comboBoxIndicatorOrShare", XIndicatorOrShare, 224, 7);
			this.comboBoxIndicatorInterval = NewCombo("comboBoxIndicatorInterval", XIndicatorInterval, 56, 8);
			// 
			// ConditionIndicatorBuilder
			// 
			this.Name = "ConditionIndicatorBuilder";
			this.Size = new System.Drawing.Size(992, 24);
			this.ResumeLayout(false);
		}
		#endregion
	}
}

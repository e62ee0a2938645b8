/*
 * Numeric spinner editor for int and decimal settings. It remembers from the last value set
 * whether it holds an int, and returns an int or a decimal to match.
 */
using System;
using System.Windows.Forms;

namespace CSettingsUI
{
    public class NumericUpDownOption : NumericUpDown, IPropertyConverterControl
    {
        private bool isInt;
        public NumericUpDownOption()
        {
        }
        public object Value
        {
            get
            {
                if (isInt)
                {
                    return Convert.ToInt32(base.Value);
                }
                else
                {
                    return base.Value;
                }
            }
            set
            {
                // An int widens the range to Int32 and shows no decimals; any other type gets the
                // full decimal range and two decimal places before conversion to decimal.
                isInt = value.GetType().Equals(typeof(int));
                if (isInt)
                {
                    this.Maximum = Int32.MaxValue;
                    this.Minimum = Int32.MinValue;
                    DecimalPlaces = 0;
                }
                else
                {
                    this.Maximum = Decimal.MaxValue;
                    this.Minimum = Decimal.MinValue;
                    DecimalPlaces = 2;
                }
                base.Value = Convert.ToDecimal(value);
            }
        }
    }
}

/*
 * Check box editor for bool settings: Value returns Checked, and the setter ignores anything that
 * is not a bool, leaving the box unchanged.
 */
using System.Windows.Forms;

namespace CSettingsUI
{
    public class CheckBoxOption : CheckBox, IPropertyConverterControl
    {
        public CheckBoxOption()
            : base()
        {
        }
        public object Value
        {
            get
            {
                return Checked;
            }
            set
            {
                if (value is bool)
                    Checked = (bool)value;
            }
        }
    }
}

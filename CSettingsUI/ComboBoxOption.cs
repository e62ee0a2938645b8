/*
 * Drop-down list editor for non-flag enum settings. The setter binds the list to the enum's values
 * only when the value's type differs from the last one, then selects the value. A null value is
 * ignored, and the getter returns the current selection.
 */
using System;
using System.Windows.Forms;

namespace CSettingsUI
{
    public class ComboBoxOption : ComboBox, IPropertyConverterControl
    {
        public ComboBoxOption()
        {
            DropDownStyle = ComboBoxStyle.DropDownList;
        }
        private Type currentType;
        public object Value
        {
            get
            {
                return SelectedItem;
            }
            set
            {
                if (value != null)
                {
                    if (currentType != value.GetType())
                    {
                        currentType = value.GetType();
                        DataSource = Enum.GetValues(value.GetType());
                    }
                    SelectedItem = value;
                }
            }
        }
    }
}

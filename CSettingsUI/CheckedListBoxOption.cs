/*
 * List of check boxes for [Flags] enum settings. Setting Value reloads the list with the enum's
 * values only when the enum type changes, then checks each member whose bits are all set in the
 * value. Reading Value joins the checked members' names with commas and parses them into the enum
 * type remembered from the last set.
 */
using System;
using System.Text;
using System.Windows.Forms;

namespace CSettingsUI
{
    public class CheckedListBoxOption : CheckedListBox, IPropertyConverterControl
    {
        public CheckedListBoxOption()
            : base()
        {
            this.Width = 200;
        }
        private Type currentType;
        public object Value
        {
            get
            {
                //copy all selected items                
                StringBuilder sb = new StringBuilder(CheckedItems.Count);
                foreach (object o in CheckedItems)
                {
                    if (sb.Length > 0)
                    {
                        sb.Append(",");
                    }
                    sb.Append(o.ToString());
                }
                if (sb.Length == 0)
                {
                    // With nothing checked the result is the enum's default, numeric zero; Value
                    // must have been set once, so that currentType is known.
                    return Activator.CreateInstance(currentType);
                }
                else
                {
                    return Enum.Parse(currentType, sb.ToString());
                }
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
                //set the CheckBox
                for (int i = 0; i < Items.Count; i++)
                    {
                        // Example: for value 5, members 1, 4 and 5 are checked and member 2 is
                        // not; a member equal to 0 is checked too, because x & 0 == 0.
                        SetItemChecked(i, (Convert.ToInt32(Enum.Format(currentType, value, "d")) & (int)Items[i]) == (int)Items[i]);
                    }
                }
            }
        }
    }
}

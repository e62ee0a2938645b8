/*
 * Date picker editor for DateTime settings. It implements the interface's Value explicitly, so the
 * picker's own DateTime Value property stays visible as is, and non-DateTime input is ignored.
 */
using System;
using System.Windows.Forms;
namespace CSettingsUI
{
    public class DateTimePickerOption : DateTimePicker, IPropertyConverterControl
    {
        public DateTimePickerOption()
            : base()
        {
            this.MaxDate = new DateTime(3000, 1, 1);
            this.MinDate = DateTimePicker.MinimumDateTime;
        }
        object IPropertyConverterControl.Value
        {
            get
            {
                return this.Value;
            }
            set
            {
                if (value is DateTime)
                    this.Value = (DateTime)value;
            }
        }
    }
}

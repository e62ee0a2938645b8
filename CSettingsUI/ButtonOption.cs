/*
 * Button-based editor for object-valued settings. Value accepts a non-null instance of a class or
 * interface other than DBNull, stores it and shows a prompt caption; anything else shows the null
 * caption. A click opens a SettingForm on the stored object and takes back whatever its
 * SelectedObject holds afterwards. It then shows that object's ToString as the caption and mirrors
 * it into ValNew, the default property named by the attribute.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;

namespace CSettingsUI
{
    [System.ComponentModel.DefaultProperty("ValNew")] 
    public class ButtonOption : Button, IPropertyConverterControl
    {
        private object val;
        public ButtonOption()
            : base()
        {
            // Bindings are cleared at construction, so the button starts with no data binding
            // attached.
            this.DataBindings.Clear();
        }
        protected override void OnClick(EventArgs e)
        {
            // Until Value has accepted an object, val is null and a click does nothing.
            if (val != null)
            {
                SettingForm sf = new SettingForm();
                sf.SelectedObject = val;
                sf.ShowDialog(this);
                val = sf.SelectedObject;
                base.Text = val.ToString();
                // ValNew only reads and writes val, so this assignment leaves val as it already
                // is.
                ValNew = val;
            }
        }
        public new string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                System.Diagnostics.Debug.WriteLine(base.Text);
                base.Text = value;
            }
        }
        public object ValNew
        {
            get
            {
                return val;
            }
            set
            {
                val = value;
            }
        }
        public object Value
        {
            get
            {
                return val;
            }
            set
            {
                if(value!=null)
                {
                    Type type = value.GetType();
                    // Value types such as int or bool fail this test and fall through to the null
                    // caption.
                    if (type.IsInterface || type.IsClass)
                    {
                        // DBNull is a class but is treated like null here.
                        if (type != typeof(System.DBNull))
                        {
                            this.Text = "Click for changing the value!";
                            val = value;
                            ValNew = value;
                            //set new value to secound property
                            return;
                        }
                    }
                }
                this.Text = "Value = null; Cannot change";
            }
        }
    }
}

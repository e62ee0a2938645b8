using System;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using System.Windows.Forms;

namespace CSettingsUI
{
    /// <summary>
    /// Binds one property of an object to its editor control. The control starts with the
    /// property's value; when the user changes it, the new value is passed to the object's
    /// method "&lt;Property&gt;Validating(newValue)" if it has one:
    /// string.Empty sets the value, other text is shown as the control's error, and null keeps
    /// the old value. Without such a method the value is set directly. ValueChanged is raised
    /// after a value was set.
    /// </summary>
    public class CustomDataBinding
    {
        private object source;
        private PropertyInfo propertyInfo;
        private IPropertyConverterControl control;
        private IPropertyConverterGui gui;
        private bool updating;

        /// <summary>
        /// Raised with this binding as sender after a new value was set on the object.
        /// </summary>
        public event EventHandler ValueChanged;

        public CustomDataBinding(object source, PropertyInfo propertyInfo, IPropertyConverterControl control, IPropertyConverterGui gui)
        {
            this.source = source;
            this.propertyInfo = propertyInfo;
            this.control = control;
            this.gui = gui;

            // A list control fills its items from DataSource only once it has a binding context;
            // it gets its own now, so the value can be selected before the control is placed
            // and placing it later does not re-bind (which would select the first item).
            if (control is ListControl && ((Control)control).BindingContext == null)
                ((Control)control).BindingContext = new BindingContext();

            ReadValue();
            Subscribe();
        }

        /// <summary>
        /// The bound object.
        /// </summary>
        public object Source
        {
            get { return source; }
        }

        /// <summary>
        /// The bound property.
        /// </summary>
        public PropertyInfo PropertyInfo
        {
            get { return propertyInfo; }
        }

        /// <summary>
        /// Shows the property's current value in the control.
        /// </summary>
        public void ReadValue()
        {
            if (!propertyInfo.CanRead)
                return;
            object val = propertyInfo.GetValue(source, null);
            updating = true;
            try
            {
                if (val != null)
                    control.Value = val;
            }
            catch (Exception e)
            {
                System.Diagnostics.Debug.WriteLine("CustomDataBinding: cannot show " + propertyInfo.Name + ": " + e.Message);
            }
            finally
            {
                updating = false;
            }
        }

        private void Subscribe()
        {
            EventHandler handler = new EventHandler(OnControlChanged);
            if (control is ColorPickerOption)
                ((ColorPickerOption)control).ValueChanged += handler;
            else if (control is CheckedListBox)
                ((CheckedListBox)control).ItemCheck += new ItemCheckEventHandler(OnItemCheck);
            else if (control is CheckBox)
                ((CheckBox)control).CheckedChanged += handler;
            else if (control is ComboBox)
                ((ComboBox)control).SelectedIndexChanged += handler;
            else if (control is NumericUpDown)
                ((NumericUpDown)control).ValueChanged += handler;
            else if (control is DateTimePicker)
                ((DateTimePicker)control).ValueChanged += handler;
            else if (control is TextBox)
                ((TextBox)control).TextChanged += handler;
            else if (control is Control)
                ((Control)control).Validated += handler;
        }

        private void OnItemCheck(object sender, ItemCheckEventArgs e)
        {
            if (updating)
                return;
            // ItemCheck comes before the check state changes: read the value once it has.
            Control c = control as Control;
            if (c != null && c.IsHandleCreated)
                c.BeginInvoke(new MethodInvoker(delegate { OnControlChanged(c, EventArgs.Empty); }));
        }

        private void OnControlChanged(object sender, EventArgs e)
        {
            if (updating)
                return;

            object newValue;
            try
            {
                newValue = ConvertValue(control.Value, propertyInfo.PropertyType);
            }
            catch (InvalidCastException)
            {
                // No conversion (e.g. the text of an object edited in place): keep the value.
                return;
            }
            catch (Exception ex)
            {
                gui.SetError(control, ex.Message);
                return;
            }
            if (newValue == null && propertyInfo.PropertyType.IsValueType)
                return;

            string message = Validate(newValue);
            if (message == null)
                return;
            if (message.Length > 0)
            {
                gui.SetError(control, message);
                return;
            }

            try
            {
                if (propertyInfo.CanWrite)
                    propertyInfo.SetValue(source, newValue, null);
            }
            catch (TargetInvocationException ex)
            {
                gui.SetError(control, ex.InnerException != null ? ex.InnerException.Message : ex.Message);
                return;
            }
            gui.SetError(control, string.Empty);
            if (ValueChanged != null)
                ValueChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Calls &lt;Property&gt;Validating(newValue) of the source: its answer, or string.Empty
        /// when there is no such method taking the value.
        /// </summary>
        private string Validate(object newValue)
        {
            MethodInfo mi = source.GetType().GetMethod(propertyInfo.Name + "Validating",
                BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
            if (mi == null)
                return string.Empty;
            ParameterInfo[] pars = mi.GetParameters();
            if (pars.Length != 1)
                return string.Empty;
            object arg;
            try
            {
                arg = ConvertValue(newValue, pars[0].ParameterType);
            }
            catch
            {
                return string.Empty;
            }
            try
            {
                return mi.Invoke(source, new object[] { arg }) as string;
            }
            catch (TargetInvocationException ex)
            {
                return ex.InnerException != null ? ex.InnerException.Message : ex.Message;
            }
        }

        /// <summary>
        /// Converts what a control hands back (text, decimal, enum member, ...) to the type
        /// asked for. Throws FormatException/OverflowException/ArgumentException when the text
        /// cannot be read, InvalidCastException when no conversion exists.
        /// </summary>
        private static object ConvertValue(object value, Type type)
        {
            if (value == null || type.IsInstanceOfType(value))
                return value;
            if (type.IsEnum)
            {
                if (value is string)
                    return Enum.Parse(type, (string)value);
                return Enum.ToObject(type, Convert.ToInt64(value));
            }
            if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(type))
                return Convert.ChangeType(value, type, CultureInfo.CurrentCulture);
            TypeConverter tc = TypeDescriptor.GetConverter(type);
            if (tc != null && tc.CanConvertFrom(value.GetType()))
                return tc.ConvertFrom(null, CultureInfo.CurrentCulture, value);
            throw new InvalidCastException("Cannot convert " + value.GetType().Name + " to " + type.Name);
        }
    }
}

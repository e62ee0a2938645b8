using System;
using System.Reflection;
using System.Windows.Forms;

namespace CSettingsUI
{
    /// <summary>
    /// The form a PropertyConverter lays the options out on: one group per category, one editor
    /// control per property, and a place to show validation errors.
    /// </summary>
    public interface IPropertyConverterGui
    {
        /// <summary>
        /// Creates (or finds) the container for a category; null leaves the category out.
        /// </summary>
        Control CreateGroup(string group);

        /// <summary>
        /// Creates the editor for a property; null skips the property.
        /// </summary>
        IPropertyConverterControl CreateControl(PropertyInfo propertyInfo);

        /// <summary>
        /// Shows message as the control's error; an empty message clears it.
        /// </summary>
        void SetError(IPropertyConverterControl control, string message);
    }
}

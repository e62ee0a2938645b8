using System;

namespace CSettingsUI
{
    /// <summary>
    /// An editor control of the settings UI: it shows and hands back one property value.
    /// </summary>
    public interface IPropertyConverterControl
    {
        /// <summary>
        /// The value shown by the control; set from the property, read when the user changed it.
        /// </summary>
        object Value { get; set; }
    }
}

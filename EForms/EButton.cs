using System;
using System.Windows.Forms;

namespace EForms
{
    /// <summary>
    /// Button of the program's panels. The designer code gives it a fully transparent back
    /// colour, which a control accepts only with SupportsTransparentBackColor set.
    /// </summary>
    public class EButton : Button
    {
        /// <summary>
        /// Creates the button.
        /// </summary>
        public EButton()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
        }
    }
}

using System;
using System.Windows.Forms;

namespace EForms
{
    /// <summary>
    /// Base form of the program's windows (the main window derives from it). It paints its
    /// background in the application's background colour.
    /// </summary>
    public class EForm : Form
    {
        /// <summary>
        /// Creates the form with the application background colour.
        /// </summary>
        public EForm()
        {
            this.BackColor = Themes.Colors.ApplicationBackground;
        }
    }
}

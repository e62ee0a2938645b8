using System;
using System.Windows.Forms;

namespace EForms
{
    /// <summary>
    /// Owner-drawn status bar panel; EForms.StatusBar draws its text.
    /// </summary>
    public class StatusBarPanel : System.Windows.Forms.StatusBarPanel
    {
        /// <summary>
        /// Creates the panel with the OwnerDraw style.
        /// </summary>
        public StatusBarPanel()
        {
            this.Style = StatusBarPanelStyle.OwnerDraw;
        }
    }
}

using System;

namespace EForms
{
    /// <summary>
    /// Context menu whose items are EForms.MenuItem entries, which draw themselves.
    /// </summary>
    public class ContextMenu : System.Windows.Forms.ContextMenu
    {
        /// <summary>
        /// Creates an empty context menu.
        /// </summary>
        public ContextMenu()
        {
        }
    }
}

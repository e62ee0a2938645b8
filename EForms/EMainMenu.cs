using System;

namespace EForms
{
    /// <summary>
    /// Main menu of a form; its items are EForms.MenuItem entries, which draw themselves.
    /// </summary>
    public class EMainMenu : System.Windows.Forms.MainMenu
    {
        /// <summary>
        /// Creates an empty main menu.
        /// </summary>
        public EMainMenu()
        {
        }
    }
}

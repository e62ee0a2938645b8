using System.Drawing;

namespace EForms.Themes
{
    /// <summary>
    /// Colours shared by the program's windows.
    /// </summary>
    public static class Colors
    {
        /// <summary>
        /// Background of the forms and of the property grid's help and line areas
        /// (the classic control grey, 212/208/200, used by the program's buttons as well).
        /// </summary>
        public static Color ApplicationBackground
        {
            get { return Color.FromArgb(212, 208, 200); }
        }
    }
}

using System;
using System.Drawing;
using System.Globalization;
using System.Resources;

namespace EForms.Properties
{
    /// <summary>
    /// Images of the EForms dialogs. The pictures are blank placeholders (transparent bitmaps
    /// of the size the dialogs use); the names are those the dialogs ask for.
    /// </summary>
    internal class Resources
    {
        private static ResourceManager resourceMan;

        /// <summary>
        /// Resource manager that answers GetObject with the placeholder image of that name
        /// ("Error", "Information", "Warning", "Question", "Collapse", "Expand", "IconCopy16").
        /// </summary>
        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new PlaceholderImageResourceManager();
                return resourceMan;
            }
        }

        /// <summary>
        /// Arrow shown on "More Details" while the details are open.
        /// </summary>
        internal static Bitmap Collapse
        {
            get { return (Bitmap)ResourceManager.GetObject("Collapse"); }
        }

        /// <summary>
        /// Arrow shown on "More Details" while the details are closed.
        /// </summary>
        internal static Bitmap Expand
        {
            get { return (Bitmap)ResourceManager.GetObject("Expand"); }
        }

        /// <summary>
        /// Picture of the copy-to-clipboard button.
        /// </summary>
        internal static Bitmap IconCopy16
        {
            get { return (Bitmap)ResourceManager.GetObject("IconCopy16"); }
        }

        /// <summary>
        /// Picture of an error box.
        /// </summary>
        internal static Bitmap Error
        {
            get { return (Bitmap)ResourceManager.GetObject("Error"); }
        }

        /// <summary>
        /// Hands out a new blank bitmap per known name: 16x16 for the small pictures, 48x48 for
        /// the box icons; null for unknown names, as a ResourceManager does.
        /// </summary>
        private class PlaceholderImageResourceManager : ResourceManager
        {
            public override object GetObject(string name)
            {
                return GetObject(name, CultureInfo.CurrentUICulture);
            }

            public override object GetObject(string name, CultureInfo culture)
            {
                switch (name)
                {
                    case "Collapse":
                    case "Expand":
                    case "IconCopy16":
                        return new Bitmap(16, 16);
                    case "Error":
                    case "Information":
                    case "Warning":
                    case "Question":
                        return new Bitmap(48, 48);
                    default:
                        return null;
                }
            }

            public override string GetString(string name, CultureInfo culture)
            {
                return null;
            }

            public override string GetString(string name)
            {
                return null;
            }
        }
    }
}

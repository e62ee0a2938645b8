using System;
using System.Drawing;
using System.Windows.Forms;

namespace Quarovan.Controls
{
    /// <summary>
    /// Optional features of a MessageBoxEx: own icon, a checkbox, a count-down progress bar
    /// (the box closes with the default button when it runs out), font, colours, centring on
    /// the owner and opacity. Members left at their defaults change nothing: null objects,
    /// Color.Empty, CenterOwner false and an Opacity outside 0..1.
    /// </summary>
    public class MessageBoxExtras
    {
        private Icon icon = null;
        private ProgressBar progressBar = null;
        private CheckBox checkBox = null;
        private Font font = null;
        private Color backColor = Color.Empty;
        private Color foreColor = Color.Empty;
        private bool centerOwner = false;
        private double opacity = -1d;

        /// <summary>
        /// Creates extras that change nothing until a member is set.
        /// </summary>
        public MessageBoxExtras()
        {
        }

        /// <summary>
        /// Icon shown instead of the standard message box icon.
        /// </summary>
        public Icon Icon
        {
            get { return icon; }
            set { icon = value; }
        }

        /// <summary>
        /// Progress bar counting down the box's lifetime in milliseconds (its Maximum).
        /// </summary>
        public ProgressBar ProgressBar
        {
            get { return progressBar; }
            set { progressBar = value; }
        }

        /// <summary>
        /// Checkbox shown above the buttons, e.g. "Do not ask again"; read its Checked after Show.
        /// </summary>
        public CheckBox CheckBox
        {
            get { return checkBox; }
            set { checkBox = value; }
        }

        /// <summary>
        /// Font of the text and the buttons.
        /// </summary>
        public Font Font
        {
            get { return font; }
            set { font = value; }
        }

        /// <summary>
        /// Background colour of the box and its buttons; Color.Empty keeps the default.
        /// </summary>
        public Color BackColor
        {
            get { return backColor; }
            set { backColor = value; }
        }

        /// <summary>
        /// Text colour of the box and its buttons; Color.Empty keeps the default.
        /// </summary>
        public Color ForeColor
        {
            get { return foreColor; }
            set { foreColor = value; }
        }

        /// <summary>
        /// Centres the box on its owner window instead of the screen.
        /// </summary>
        public bool CenterOwner
        {
            get { return centerOwner; }
            set { centerOwner = value; }
        }

        /// <summary>
        /// Opacity of the box from 0.0 to 1.0; the default -1 leaves the form's opacity alone.
        /// </summary>
        public double Opacity
        {
            get { return opacity; }
            set { opacity = value; }
        }
    }
}

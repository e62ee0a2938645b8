using System;
using System.Drawing;
using System.Windows.Forms;

namespace CSettingsUI
{
    /// <summary>
    /// Editor of a Color property: a button painted in the colour; a click opens the colour
    /// dialog and a chosen colour becomes the value.
    /// </summary>
    public class ColorPickerOption : Button, IPropertyConverterControl
    {
        private Color color = Color.Empty;

        /// <summary>
        /// Raised when the user picked another colour.
        /// </summary>
        public event EventHandler ValueChanged;

        public ColorPickerOption()
            : base()
        {
            this.Width = 100;
        }

        /// <summary>
        /// Opens the colour dialog with the current colour.
        /// </summary>
        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            using (ColorDialog dialog = new ColorDialog())
            {
                dialog.Color = color;
                dialog.FullOpen = true;
                if (dialog.ShowDialog(this) == DialogResult.OK && dialog.Color != color)
                {
                    SetColor(dialog.Color);
                    if (ValueChanged != null)
                        ValueChanged(this, EventArgs.Empty);
                }
            }
        }

        private void SetColor(Color c)
        {
            color = c;
            // The button shows the colour and its name; a transparent colour cannot be a back
            // colour and leaves the default face.
            if (c.A == 255)
            {
                this.BackColor = c;
                this.ForeColor = (c.GetBrightness() < 0.5f) ? Color.White : Color.Black;
            }
            else
            {
                this.ResetBackColor();
                this.ResetForeColor();
            }
            base.Text = c.IsEmpty ? string.Empty : (c.IsNamedColor ? c.Name : "#" + c.ToArgb().ToString("X8"));
        }

        /// <summary>
        /// The colour; values that are not a Color are ignored.
        /// </summary>
        public object Value
        {
            get
            {
                return color;
            }
            set
            {
                if (value is Color)
                    SetColor((Color)value);
            }
        }
    }
}

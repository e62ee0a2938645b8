using System;
using System.Drawing;
using System.Windows.Forms;

namespace EForms
{
    /// <summary>
    /// Status bar whose panels are owner-drawn: the bar itself draws each panel's text, aligned
    /// as the panel's Alignment says, so the clocks and status texts show.
    /// </summary>
    public class StatusBar : System.Windows.Forms.StatusBar
    {
        /// <summary>
        /// Creates the status bar.
        /// </summary>
        public StatusBar()
        {
        }

        /// <summary>
        /// Draws the text of an owner-drawn panel, then raises DrawItem.
        /// </summary>
        protected override void OnDrawItem(StatusBarDrawItemEventArgs sbdevent)
        {
            Graphics g = sbdevent.Graphics;
            Rectangle bounds = sbdevent.Bounds;
            System.Windows.Forms.StatusBarPanel panel = sbdevent.Panel;

            Color back = sbdevent.BackColor.IsEmpty ? this.BackColor : sbdevent.BackColor;
            Color fore = sbdevent.ForeColor.IsEmpty ? this.ForeColor : sbdevent.ForeColor;
            using (Brush backBrush = new SolidBrush(back))
            {
                g.FillRectangle(backBrush, bounds);
            }

            string text = panel == null ? null : panel.Text;
            if (!string.IsNullOrEmpty(text))
            {
                using (StringFormat sf = new StringFormat())
                using (Brush foreBrush = new SolidBrush(fore))
                {
                    sf.LineAlignment = StringAlignment.Center;
                    sf.Trimming = StringTrimming.EllipsisCharacter;
                    sf.FormatFlags |= StringFormatFlags.NoWrap;
                    switch (panel.Alignment)
                    {
                        case HorizontalAlignment.Center:
                            sf.Alignment = StringAlignment.Center;
                            break;
                        case HorizontalAlignment.Right:
                            sf.Alignment = StringAlignment.Far;
                            break;
                        default:
                            sf.Alignment = StringAlignment.Near;
                            break;
                    }
                    Font font = sbdevent.Font != null ? sbdevent.Font : this.Font;
                    RectangleF r = new RectangleF(bounds.X + 2, bounds.Y, Math.Max(0, bounds.Width - 4), bounds.Height);
                    g.DrawString(text, font, foreBrush, r, sf);
                }
            }

            base.OnDrawItem(sbdevent);
        }
    }
}

/*
 * Stacks a container's visible child controls in one column in Controls order and paints each
 * child's Name as a label to its left. The constructor hooks the container's Layout and Paint
 * events. Layout measures the labels, stores the label column width in currentLabelLength and
 * positions the children, and Paint reads that stored width to draw the labels.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace CSettingsUI
{
    public class FlowManager
    {
        private Control control;
        private int currentLabelLength;
        private int spacing = 5;
        private int margin = 5;
        private int maximumLabelWidth = 200;
        public FlowManager(Control ctl)
        {            
            control = ctl;
            control.Paint += Control_Paint;
            control.Layout += Control_Layout;
        }
        public int MaximumLabelWidth { 
            get 
            {
                return maximumLabelWidth;
            }
            set
            {
                maximumLabelWidth = value;
            }
        }       
        public int Margin { 
            get 
            {
                return margin;
            }
            set
            {
                margin = value;
            }
        }
        public Font Font
        {
            get
            {
                return control.Font;
            }
        }
        private void Control_Paint(object sender, PaintEventArgs e)
        {
            // Text is measured on a separate Graphics that is disposed in finally, while drawing
            // goes to the event's Graphics.
            Graphics grp = control.CreateGraphics();
            try 
            {
                Brush brush = new SolidBrush(control.ForeColor);            
                foreach (Control c in control.Controls)
                {
                    if (!c.Visible) continue;
                    // Names wider than maximumLabelWidth plus spacing are wrapped into a box of
                    // the label column width and outlined in orange; shorter ones are drawn on one
                    // line at the child's top plus spacing.
                    if ((int)grp.MeasureString(c.Name, Font).Width > maximumLabelWidth + spacing)
                    {
                        RectangleF r = new RectangleF(new PointF(margin, c.Top + spacing),
                            new SizeF(currentLabelLength, c.ClientRectangle.Height));
                        Rectangle rr = new Rectangle(new Point(margin, c.Top + spacing),
                            new Size(currentLabelLength, c.ClientRectangle.Height));
                        e.Graphics.DrawString(c.Name, Font, brush, rr, StringFormat.GenericDefault);
                        e.Graphics.DrawRectangle(Pens.Orange, rr);
                    }
                    else
                    {
                        e.Graphics.DrawString(c.Name, Font, brush, margin, c.Top + spacing);
                    }
                }

            }
            finally{
                if(grp != null) grp.Dispose();
            }
        }
        private void Control_Layout(object sender, LayoutEventArgs e)
        {
            if (control.Controls.Count <= 0) return;
            control.SuspendLayout();
            int labelLength = margin;
            Graphics grp = control.CreateGraphics();
            foreach (Control c in control.Controls)
            {
                if (c.Visible)
                {
                    int len = (int)grp.MeasureString(c.Name, Font).Width + margin;
                    // Names at least maximumLabelWidth + spacing wide are left out of the column
                    // width. Example with margin 5, spacing 5 and limit 200: names measuring 80
                    // and 300 give len 85 and 305, so labelLength becomes 85.
                    labelLength = Math.Max(len >= maximumLabelWidth + spacing ? labelLength : len, labelLength);
                }
            }
            grp.Dispose();
            // When no visible name counted, the column falls back to maximumLabelWidth.
            if (labelLength == margin)
            {
                labelLength = maximumLabelWidth;
            }
            // Continuing the example, currentLabelLength is 80 for painting, and children start at
            // x = 90.
            currentLabelLength = labelLength - spacing;
            labelLength += spacing;
            int currentPosition = margin;
            int maxWidth = maximumLabelWidth;
            foreach (Control c in control.Controls)
            {

                if (!c.Visible) continue;
                c.Top = currentPosition;
                currentPosition = c.Bottom + spacing;
                maxWidth = Math.Max(c.Width, maxWidth);
                if ((c.Anchor & AnchorStyles.Left) != 0)
                {
                    if ((c.Anchor & AnchorStyles.Right) != 0)
                    {
                        c.Width = control.ClientSize.Width - (labelLength + margin);
                    }
                    c.Left = labelLength;
                }
                else
                    c.Left = Math.Max(control.ClientSize.Width - c.Width + margin, labelLength);
            }
            foreach (Control c in control.Controls)
            {
                if ((c.Anchor & (AnchorStyles.Left | AnchorStyles.Right)) == (AnchorStyles.Left | AnchorStyles.Right)) continue;
                // This pass covers hidden children too. Each child not anchored on both sides is
                // capped at the widest visible child (at least maximumLabelWidth) and at the room
                // right of its Left.
                c.Width = Math.Min(maxWidth, control.ClientSize.Width - c.Left);
            }
            control.ResumeLayout();
        }

    }
}

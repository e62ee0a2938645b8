using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace EForms
{
    /// <summary>
    /// Owner-drawn menu item: it measures and draws its own text, its shortcut text, its check
    /// mark and an optional icon. Items of a main menu bar are drawn without the icon column.
    /// </summary>
    public class MenuItem : System.Windows.Forms.MenuItem
    {
        private const int iconColumnWidth = 22;
        private const int shortcutGap = 24;
        private const int submenuArrowWidth = 12;
        private const int separatorHeight = 8;

        private Icon icon;
        private string shortcutText = string.Empty;

        /// <summary>
        /// Creates an item that draws itself (OwnerDraw is set).
        /// </summary>
        public MenuItem()
            : base()
        {
            this.OwnerDraw = true;
            // Mono asks an item for its size only when a MeasureItem handler is attached.
            this.MeasureItem += new MeasureItemEventHandler(MeasureSelf);
        }

        /// <summary>
        /// Icon drawn in the icon column left of the text; null draws none.
        /// </summary>
        [DefaultValue(null)]
        public Icon Icon
        {
            get { return icon; }
            set { icon = value; }
        }

        /// <summary>
        /// Text shown right-aligned beside the item text. When empty, the item's Shortcut (if
        /// ShowShortcut is set) is shown instead.
        /// </summary>
        [DefaultValue("")]
        public string ShortcutText
        {
            get { return shortcutText; }
            set { shortcutText = value == null ? string.Empty : value; }
        }

        /// <summary>
        /// The shortcut text as drawn: ShortcutText, else the Shortcut keys, else empty.
        /// </summary>
        protected string DisplayedShortcutText
        {
            get
            {
                if (!string.IsNullOrEmpty(shortcutText))
                    return shortcutText;
                if (this.ShowShortcut && this.Shortcut != Shortcut.None)
                    return TypeDescriptor.GetConverter(typeof(Keys)).ConvertToString((Keys)this.Shortcut);
                return string.Empty;
            }
        }

        /// <summary>
        /// True for an item standing directly on a main menu bar.
        /// </summary>
        protected bool IsTopLevel
        {
            get { return this.Parent is System.Windows.Forms.MainMenu; }
        }

        /// <summary>
        /// True for a separator ("-").
        /// </summary>
        protected bool IsSeparator
        {
            get { return this.Text == "-"; }
        }

        /// <summary>
        /// Font used for measuring and drawing.
        /// </summary>
        protected static Font MenuFont
        {
            get { return SystemInformation.MenuFont; }
        }

        private static StringFormat CreateFormat(StringAlignment alignment)
        {
            StringFormat sf = new StringFormat();
            sf.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
            sf.LineAlignment = StringAlignment.Center;
            sf.Alignment = alignment;
            sf.FormatFlags |= StringFormatFlags.NoWrap;
            return sf;
        }

        /// <summary>
        /// Measures the item: icon column, text, gap and shortcut text, submenu arrow; a separator
        /// is a thin line.
        /// </summary>
        private void MeasureSelf(object sender, MeasureItemEventArgs e)
        {
            if (IsSeparator)
            {
                e.ItemHeight = separatorHeight;
                e.ItemWidth = iconColumnWidth;
                return;
            }

            using (StringFormat sf = CreateFormat(StringAlignment.Near))
            {
                string text = this.Text == null ? string.Empty : this.Text;
                SizeF textSize = e.Graphics.MeasureString(text, MenuFont, PointF.Empty, sf);
                int width = (int)Math.Ceiling(textSize.Width);
                int height = Math.Max((int)Math.Ceiling(textSize.Height), MenuFont.Height) + 4;

                if (IsTopLevel)
                {
                    e.ItemWidth = width + 4;
                    e.ItemHeight = height;
                    return;
                }

                string shortcut = DisplayedShortcutText;
                if (shortcut.Length > 0)
                {
                    SizeF shortcutSize = e.Graphics.MeasureString(shortcut, MenuFont, PointF.Empty, sf);
                    width += shortcutGap + (int)Math.Ceiling(shortcutSize.Width);
                }
                e.ItemWidth = iconColumnWidth + width + submenuArrowWidth;
                e.ItemHeight = Math.Max(height, 20);
            }
        }

        /// <summary>
        /// Draws background (highlighted when selected), icon or check mark, text and shortcut
        /// text; disabled items are drawn grey. A hidden item (Mono asks it too) draws nothing.
        /// </summary>
        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            if (!this.Visible)
                return;
            base.OnDrawItem(e);

            Graphics g = e.Graphics;
            Rectangle bounds = e.Bounds;
            bool selected = (e.State & DrawItemState.Selected) == DrawItemState.Selected
                || (e.State & DrawItemState.HotLight) == DrawItemState.HotLight;
            bool disabled = !this.Enabled
                || (e.State & DrawItemState.Disabled) == DrawItemState.Disabled
                || (e.State & DrawItemState.Grayed) == DrawItemState.Grayed;

            Color back = (selected && !disabled) ? SystemColors.Highlight : SystemColors.Menu;
            using (Brush backBrush = new SolidBrush(back))
            {
                g.FillRectangle(backBrush, bounds);
            }

            if (IsSeparator)
            {
                int y = bounds.Top + bounds.Height / 2;
                g.DrawLine(SystemPens.ControlDark, bounds.Left + iconColumnWidth, y, bounds.Right - 2, y);
                g.DrawLine(SystemPens.ControlLightLight, bounds.Left + iconColumnWidth, y + 1, bounds.Right - 2, y + 1);
                return;
            }

            Color fore;
            if (disabled)
                fore = SystemColors.GrayText;
            else if (selected)
                fore = SystemColors.HighlightText;
            else
                fore = SystemColors.MenuText;

            string text = this.Text == null ? string.Empty : this.Text;
            using (Brush foreBrush = new SolidBrush(fore))
            using (StringFormat sfNear = CreateFormat(StringAlignment.Near))
            using (StringFormat sfFar = CreateFormat(StringAlignment.Far))
            {
                if (IsTopLevel)
                {
                    sfNear.Alignment = StringAlignment.Center;
                    g.DrawString(text, MenuFont, foreBrush, bounds, sfNear);
                    return;
                }

                Rectangle iconRect = new Rectangle(bounds.Left + 3, bounds.Top + (bounds.Height - 16) / 2, 16, 16);
                if (icon != null)
                {
                    g.DrawIcon(icon, iconRect);
                }
                else if (this.Checked)
                {
                    if (this.RadioCheck)
                    {
                        g.FillEllipse(foreBrush, iconRect.Left + 5, iconRect.Top + 5, 6, 6);
                    }
                    else
                    {
                        using (Pen pen = new Pen(fore, 2))
                        {
                            g.DrawLines(pen, new Point[] {
                                new Point(iconRect.Left + 3, iconRect.Top + 8),
                                new Point(iconRect.Left + 6, iconRect.Top + 11),
                                new Point(iconRect.Left + 12, iconRect.Top + 4) });
                        }
                    }
                }

                Rectangle textRect = new Rectangle(bounds.Left + iconColumnWidth, bounds.Top,
                    Math.Max(0, bounds.Width - iconColumnWidth - submenuArrowWidth), bounds.Height);
                g.DrawString(text, MenuFont, foreBrush, textRect, sfNear);

                string shortcut = DisplayedShortcutText;
                if (shortcut.Length > 0)
                {
                    g.DrawString(shortcut, MenuFont, foreBrush, textRect, sfFar);
                }
            }
        }
    }
}

/*
 * Captures a Windows Forms control as a bitmap and paints bitmaps onto controls.
 * GetBitmapFromControl renders the first direct child whose type is named FormattedRichTextBox
 * through EM_FORMATRANGE. If asked, it then moves the control off-screen, captures the whole
 * control with WM_PRINT, restores its placement and overlays the rich text image. FormatRange and
 * FormatRangeDone run as a pair so the rich edit control releases its cached format data.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using CUtil.Win32;
using CUtil;

namespace EForms
{
    public class GraphicsHelper
    {
        #region Public interface
        public GraphicsHelper(Control control)
        {
        }

        /// <summary>
        /// Returns null for a zero or negative size. When isVisible is false, the control is first
        /// shown far off-screen, either inside controlHolder or under its own parent.
        /// </summary>
        public static Bitmap GetBitmapFromControl(Control controlHolder, Control c, bool isVisible)
        {
            Bitmap b = null;
            Point location = Point.Empty;
            foreach (Control cc in c.Controls)
            {
                // The match is by type name, and the break stops after the first such child.
                if (cc.GetType().Name == "FormattedRichTextBox")
                {
                    location = cc.Location;
                    b = new Bitmap(cc.Width, cc.Height);
                    Graphics g = Graphics.FromImage(b);
                    // Converts pixels to hundredths of an inch: a 300 px wide box at 96 DPI gives
                    // 300*100/96 = 312.
                    Rectangle bounds = new Rectangle(0, 0, (int)(cc.Width * 100 / g.DpiX), (int)(cc.Height * 100 / g.DpiY));
                    PrintPageEventArgs printPage = new PrintPageEventArgs(g, bounds, bounds, null);
                    // The range 0 to -1 selects the whole text and draws it into b.
                    FormatRange(cc.Handle, false, printPage, 0, -1);
                    FormatRangeDone(cc.Handle);
                    break;
                }
            }
            Point offset = Point.Empty;
            bool keptParent = false;
            if (!isVisible)
            {
                // A parentless control is attached to controlHolder and removed afterwards.
                // Otherwise its location is saved and keptParent makes the restore step hide it
                // and put it back.
                if (c.Parent == null && controlHolder != null)
                {
                    c.Location = new Point(-10000, -10000);
                    controlHolder.Controls.Add(c);
                }
                else
                {
                    offset = c.Location;
                    keptParent = true;
                    c.Location = new Point(-10000, -10000);
                    c.Visible = true;
                }
            }
            if (c.Width <= 0 || c.Height <= 0)
            {
                return null;    //No bitmap because of an invalid size
            }

            Bitmap bitmap = new Bitmap(c.Size.Width, c.Size.Height);
            Graphics graph = Graphics.FromImage(bitmap);
            System.IntPtr thehdc = c.Handle;
            System.IntPtr hdc = graph.GetHdc();
            // The bitmap's device context is passed as wParam, so the control paints itself into
            // the bitmap.
            User32.SendMessage(thehdc, WindowsMessages.WM_PRINT, hdc, (System.IntPtr)22);
            graph.ReleaseHdc(hdc);

            if (keptParent)
            {
                c.Visible = false;
                c.Location = offset;
            }
            else
            {
                if (controlHolder != null && controlHolder.Controls.Contains(c))
                {
                    controlHolder.Controls.Remove(c);
                }
            }

            // Draws the rich text image at that child's location, on top of the captured control.
            if (bitmap != null && b != null)
            {
                Graphics graphics = Graphics.FromImage(bitmap);
                graphics.DrawImage(b, location);
            }
            return bitmap;
        }

        private static int HundredthInchToTwips(int n)
        {
            // One inch is 1440 twips, so one hundredth is 14.4: 312 becomes 4492 after truncation.
            return (int)(n * 14.4);
        }
        private static int FormatRange(IntPtr handle, bool measureOnly, PrintPageEventArgs e, int charFrom, int charTo)
        {
            User32.CHARRANGE c;
            c.cpMin = charFrom;
            c.cpMax = charTo;

            User32.RECT rc;
            rc.top = HundredthInchToTwips(e.MarginBounds.Top);
            rc.bottom = HundredthInchToTwips(e.MarginBounds.Bottom);
            rc.left = HundredthInchToTwips(e.MarginBounds.Left);
            rc.right = HundredthInchToTwips(e.MarginBounds.Right);

            User32.RECT rectPage;
            rectPage.top = HundredthInchToTwips(e.PageBounds.Top);
            rectPage.bottom = HundredthInchToTwips(e.PageBounds.Bottom);
            rectPage.left = HundredthInchToTwips(e.PageBounds.Left);
            rectPage.right = HundredthInchToTwips(e.PageBounds.Right);

            IntPtr hdc = e.Graphics.GetHdc();

            User32.FORMATRANGE fr;
            fr.chrg = c;
            fr.hdc = hdc;
            fr.hdcTarget = hdc;
            fr.rc = rc;
            fr.rcPage = rectPage;

            // A nonzero wParam renders the text; zero only measures it.
            IntPtr wparam = new IntPtr(measureOnly ? 0 : 1);
            // The structure is copied to unmanaged memory for the message and freed right after.
            // The result is the index of the first character that did not fit.
            IntPtr lparam = Marshal.AllocCoTaskMem(Marshal.SizeOf(fr));
            Marshal.StructureToPtr(fr, lparam, false);

            IntPtr res = User32.SendMessage(handle, User32.EM_FORMATRANGE, wparam, lparam);

            Marshal.FreeCoTaskMem(lparam);
            e.Graphics.ReleaseHdc(hdc);

            return res.ToInt32();
        }

        private static void FormatRangeDone(IntPtr handle)
        {
            // A null lParam tells the rich edit control to free its cached formatting data.
            IntPtr wparam = new IntPtr(0);
            IntPtr lparam = new IntPtr(0);
            User32.SendMessage(handle, User32.EM_FORMATRANGE, wparam, lparam);
        }
        public static Bitmap GetBitmapFromControl(Control controlHolder, Control c)
        {
            return GetBitmapFromControl(controlHolder, c, false);
        }
        public static void SetBitmapToControl(Control c, Bitmap b, int x, int y)
        {
            Graphics g = c.CreateGraphics();
            g.DrawImage(b, x, y, b.Size.Width, b.Size.Height);
        }
        public static void SetBitmapToControl(Control c, Bitmap b)
        {
            SetBitmapToControl(c, b, 0, 0);
        }

        public static void FitBitmapToForm(Form f, Bitmap b)
        {
            FitBitmapToControl(f, b);
        }

        public static void FitBitmapToControl(Control c, Bitmap b)
        {
            // Stretches the bitmap over the control's full width and height, ignoring its aspect
            // ratio.
            Graphics g = c.CreateGraphics();
            Rectangle r = new Rectangle(0, 0, c.Width, c.Height);

            g.DrawImage(b, r);

            g.Dispose();
            g = null;
        }
        #endregion

    }
}

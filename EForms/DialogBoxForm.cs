/*
 * A Windows Forms dialog that shows an icon, a read-only message, an optional collapsible details
 * area, a row of buttons built from a MessageBoxButtons value, and a copy-to-clipboard button. The
 * Message setter normalizes line endings and estimates wrapped rows. It then sizes the message box
 * and the form and moves the details group just below it. MoreDetails shows that group only when
 * text is given, and ExpandDetails toggles its height by 100 px while flipping m_isExpanded.
 * OnResize reads that flag to expand the details on maximize. SetButtons rebuilds the button
 * panel, and each button it adds carries a DialogResult that OnButtonClick assigns before closing.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace EForms {
    internal class DialogBoxForm : Form {
        /// <summary>
        /// Kept only so the clipboard text can start with the icon's enum name.
        /// </summary>
        private DialogBox.Icon m_icon;
        private PictureBox ctlPicture;
        private GroupBox grpMoreDetails;
        private Button btnOk;
        private TextBox txtMoreDetails;
        private TextBox txtMessage;
        private LinkLabel lblMoreDetails;
        private Panel pnlButtons;
        private Button btnCopy;
        private ToolTip toolTip;
        /// <summary>
        /// True while the details group is stretched open; it flips only at the end of
        /// ExpandDetails.
        /// </summary>
        private bool m_isExpanded = false;
        private IContainer components = null;

        public DialogBoxForm() {
            InitializeComponent();

            // Lets Tab reach the link, so its PreviewKeyDown handler can toggle the details from
            // the keyboard.
            lblMoreDetails.TabStop = true;
        }

        public string Message {
            get { return txtMessage.Text; }
            set {
                // Bare "\n" becomes "\r\n", and the "\r\r" left from input that already had "\r\n"
                // collapses back, so "a\r\nb" ends as "a\r\nb".
                if (!string.IsNullOrEmpty(value))
                    txtMessage.Text = value.Replace("\n", "\r\n").Replace("\r\r", "\r").Trim();
                // Each explicit line counts as its pixel width divided by (box width + 15), plus
                // 1; a 600 px line in a 278 px box gives 600 / 293 = 2, plus 1, so 3 rows.
                int number_of_lines;
                do {
                    number_of_lines = 0;
                    foreach (string line in txtMessage.Lines)
                        number_of_lines += GetPixelWidth(line, txtMessage.Font, Handle) / (txtMessage.Width + 15) + 1;
                    // Short messages of fewer than 6 explicit lines that would wrap past 10 rows
                    // widen the form 15 px per pass, which lowers the wrap estimate.
                    if (number_of_lines > 10 && txtMessage.Lines.Length < 6)
                        Width = Width + 15;
                } while (number_of_lines > 10 && txtMessage.Lines.Length < 6);
                // Uses the height of one measured row of text times the estimated row
                // count.
                txtMessage.Height = (int)Graphics.FromHwnd(Handle).MeasureString("X", txtMessage.Font).Height * number_of_lines;
                // Adds 123 px for the margins, the collapsed details row and the buttons; 3 rows
                // of 13 px give 39 + 123 = 162.
                Height = txtMessage.Height + 123;
                // Keeps the details group 6 px below the resized message box.
                grpMoreDetails.Location = new Point(grpMoreDetails.Location.X, (txtMessage.Location.Y + txtMessage.Height + 6));
            }
        }

        public string MoreDetails {
            get { return txtMoreDetails.Text; }
            set {
                // Only shows or hides the group; the expanded state is left as it was.
                MoreShown = !string.IsNullOrEmpty(value);
                if (!string.IsNullOrEmpty(value))
                    txtMoreDetails.Text = value.Replace("\n", "\r\n").Replace("\r\r", "\r").Trim();
            }
        }

        /// <summary>
        /// Space or Enter on the focused link acts like a click.
        /// </summary>
        void ExpandDetails(object sender, PreviewKeyDownEventArgs e) {
            if (e.KeyCode == Keys.Space || e.KeyCode == Keys.Return)
                this.ExpandDetails(sender, EventArgs.Empty);
        }

        void ExpandDetails(object sender, EventArgs e) {
            // The 100 px goes onto both Height and MinimumSize, so the user can't shrink the form
            // over the open group. Collapsing lowers MinimumSize before Height, since the form
            // can't go below its minimum.
            int change = 100;
            if (!m_isExpanded) {
                Height += change;
                MinimumSize += new Size(0, change);
                // Stretches the details group down to 29 px above the client bottom.
                grpMoreDetails.Size = new Size(grpMoreDetails.Width, this.ClientSize.Height - grpMoreDetails.Height - grpMoreDetails.Location.Y - 29);
                // With a bottom anchor, the open group grows with later resizes; collapsing
                // restores the top, left and right anchors.
                grpMoreDetails.Anchor |= AnchorStyles.Bottom;
                lblMoreDetails.Image = Properties.Resources.Collapse;
            }
            else {
                // Collapsing is ignored while maximized.
                if (this.WindowState == FormWindowState.Maximized)
                    return;
                lblMoreDetails.Image = Properties.Resources.Expand;
                grpMoreDetails.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
                // 13 px leaves only the link row showing.
                grpMoreDetails.Size = new Size(grpMoreDetails.Width, 13);
                MinimumSize -= new Size(0, change);
                Height -= change;
            }
            m_isExpanded = !m_isExpanded;
        }

        void OnButtonClick(object sender, EventArgs e) {
            // The sender's Tag must hold a DialogResult; AddButton stores one in every button it
            // creates.
            DialogResult = (DialogResult)((Control)sender).Tag;
            Close();
        }

        public void SetImage(DialogBox.Icon image) {
            m_icon = image;
            ctlPicture.Image = (Image)Properties.Resources.ResourceManager.GetObject(image.ToString());
        }

        /// <summary>
        /// The getter reports expansion, while the setter only controls visibility.
        /// </summary>
        public bool MoreShown {
            get { return m_isExpanded; }
            set {
                grpMoreDetails.Visible = value;
            }
        }

        public void SetButtons(MessageBoxButtons buttons) {
            pnlButtons.Controls.Clear();
            // A value such as "YesNoCancel" splits into "Yes No Cancel"; buttons are added right
            // to left.
            string[] button_names = ConvertToDisplayName(buttons.ToString()).Split(' ');
            for (int i = button_names.Length - 1; i >= 0; i--)
                AddButton(button_names[i]);
        }

        void AddButton(string name) {
            Button btn = new Button();
            // The leading ampersand makes the first letter the keyboard mnemonic.
            btn.Text = "&" + name;
            // Button names must match DialogResult members, ignoring case.
            btn.Tag = Enum.Parse(typeof(DialogResult), name, true);
            btn.Click += new EventHandler(OnButtonClick);
            // Each new button goes one slot further left: with a 370 px panel and 75 px buttons, x
            // is 289, then 208.
            int left = pnlButtons.Width - (pnlButtons.Controls.Count + 1) * (btn.Width + 6);
            btn.Location = new Point(left, 0);
            // Decreasing tab order puts the leftmost button first.
            btn.TabIndex = 99 - pnlButtons.Controls.Count;

            // The last added, leftmost button stays the accept button; the first added, rightmost
            // one is the cancel button.
            AcceptButton = btn;
            if (pnlButtons.Controls.Count == 0)
                CancelButton = btn;

            pnlButtons.Controls.Add(btn);
        }

        public static string ConvertToDisplayName(string name) {
            string upper = name.ToUpper();
            // The first character is forced to uppercase. For "AbortRetryIgnore", 'R' and 'I'
            // follow lowercase letters, giving "Abort Retry Ignore". For "OK", 'K' follows an
            // uppercase letter and ends the name, so the result stays "OK".
            StringBuilder sb = new StringBuilder(upper[0].ToString());
            for (int i = 1; i < name.Length; i++) {
                // A space goes before an uppercase letter that follows a non-uppercase one or
                // precedes a non-uppercase one; the name must be non-empty.
                if (name[i] == upper[i] && (name[i - 1] != upper[i - 1] || (i + 1 < name.Length && name[i + 1] != upper[i + 1])))
                    sb.Append(' ');
                sb.Append(name[i]);
            }
            return sb.ToString();
        }

        public static int GetPixelWidth(string text, Font font, IntPtr handle) {
            // Pads the measured width by 4 px.
            return (int)Graphics.FromHwnd(handle).MeasureString(text, font).Width + 4;
        }

        protected override void OnResize(EventArgs e) {
            base.OnResize(e);
            // Maximizing while the details are visible but collapsed opens them automatically.
            if (this.WindowState == FormWindowState.Maximized && !m_isExpanded && grpMoreDetails.Visible) {
                // Read before ExpandDetails changes Height.
                Size old_size = this.RestoreBounds.Size;
                ExpandDetails(this, e);
                Size = old_size;
            }
        }

        protected override void OnMove(EventArgs e) {
            base.OnMove(e);
            // Relative to the screen origin, so maximizing fills the owner's bounds.
            if (Owner != null)
                MaximizedBounds = new Rectangle(Owner.Location - new Size(Screen.FromControl(this).Bounds.Location),
                    Owner.Size);
        }

        private void btnCopy_Click(object sender, EventArgs e) {
            // Yields text such as "Error Box info:", followed by indented caption, message and
            // details lines.
            string clipboard_text = string.Format("{0} Box info:\r\n  Caption: {1}\r\n  Message: {2}\r\n  More Details: {3}",
                m_icon.ToString(), this.Text, txtMessage.Text, txtMoreDetails.Text);
            Clipboard.SetText(clipboard_text);
        }

        protected override void Dispose(bool disposing) {
            // The container owns the tooltip.
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out the collapsed state: a 13 px details group under the message and a bottom-right
        /// button panel. The panel holds a default OK button until SetButtons clears it.
        /// </summary>
        private void InitializeComponent() {
            this.components = new Container();
            this.grpMoreDetails = new GroupBox();
            this.txtMoreDetails = new TextBox();
            this.btnOk = new Button();
            this.txtMessage = new TextBox();
            this.pnlButtons = new Panel();
            this.btnCopy = new Button();
            this.ctlPicture = new PictureBox();
            this.lblMoreDetails = new LinkLabel();
            this.toolTip = new ToolTip(this.components);
            this.grpMoreDetails.SuspendLayout();
            this.pnlButtons.SuspendLayout();
            ((ISupportInitialize)(this.ctlPicture)).BeginInit();
            this.SuspendLayout();
            // 
            // grpMoreDetails
            // 
            this.grpMoreDetails.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.grpMoreDetails.Controls.Add(this.lblMoreDetails);
            this.grpMoreDetails.Controls.Add(this.txtMoreDetails);
            this.grpMoreDetails.Location = new Point(110, 61);
            this.grpMoreDetails.Name = "grpMoreDetails";
            this.grpMoreDetails.Size = new Size(281, 13);
            this.grpMoreDetails.TabIndex = 3;
            this.grpMoreDetails.TabStop = false;
            // 
            // txtMoreDetails
            // 
            this.txtMoreDetails.BorderStyle = BorderStyle.None;
            this.txtMoreDetails.Dock = DockStyle.Fill;
            this.txtMoreDetails.Location = new Point(3, 16);
            this.txtMoreDetails.Multiline = true;
            this.txtMoreDetails.Name = "txtMoreDetails";
            this.txtMoreDetails.ReadOnly = true;
            this.txtMoreDetails.ScrollBars = ScrollBars.Vertical;
            this.txtMoreDetails.Size = new Size(275, 0);
            this.txtMoreDetails.TabIndex = 1;
            // 
            // btnOk
            // 
            this.btnOk.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnOk.DialogResult = DialogResult.Cancel;
            this.btnOk.Location = new Point(295, 0);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new Size(75, 23);
            this.btnOk.TabIndex = 0;
            this.btnOk.Text = "&OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new EventHandler(this.OnButtonClick);
            // 
            // txtMessage
            // 
            this.txtMessage.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtMessage.BorderStyle = BorderStyle.None;
            this.txtMessage.Location = new Point(110, 12);
            this.txtMessage.Multiline = true;
            this.txtMessage.Name = "txtMessage";
            this.txtMessage.ReadOnly = true;
            this.txtMessage.Size = new Size(278, 43);
            this.txtMessage.TabIndex = 2;
            this.txtMessage.Text = "Message";
            // 
            // pnlButtons
            // 
            this.pnlButtons.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.pnlButtons.BackColor = Color.Transparent;
            this.pnlButtons.Controls.Add(this.btnOk);
            this.pnlButtons.Location = new Point(21, 94);
            this.pnlButtons.Name = "pnlButtons";
            this.pnlButtons.Size = new Size(370, 24);
            this.pnlButtons.TabIndex = 0;
            // 
            // btnCopy
            // 
            this.btnCopy.Image = Properties.Resources.IconCopy16;
            this.btnCopy.Location = new Point(-1, -1);
            this.btnCopy.Name = "btnCopy";
            this.btnCopy.Size = new Size(23, 23);
            this.btnCopy.TabIndex = 1;
            this.toolTip.SetToolTip(this.btnCopy, "Copy the error message into the clipboard");
            this.btnCopy.UseVisualStyleBackColor = true;
            this.btnCopy.Click += new EventHandler(this.btnCopy_Click);
            // 
            // ctlPicture
            // 
            this.ctlPicture.BackColor = Color.Transparent;
            this.ctlPicture.Image = Properties.Resources.Error;
            this.ctlPicture.Location = new Point(12, 12);
            this.ctlPicture.Name = "ctlPicture";
            this.ctlPicture.Size = new Size(92, 92);
            this.ctlPicture.SizeMode = PictureBoxSizeMode.Zoom;
            this.ctlPicture.TabIndex = 0;
            this.ctlPicture.TabStop = false;
            // 
            // lblMoreDetails
            // 
            this.lblMoreDetails.Cursor = Cursors.Hand;
            this.lblMoreDetails.ForeColor = SystemColors.Control;
            this.lblMoreDetails.Image = Properties.Resources.Expand;
            this.lblMoreDetails.ImageAlign = ContentAlignment.MiddleLeft;
            this.lblMoreDetails.LinkColor = SystemColors.Highlight;
            this.lblMoreDetails.Location = new Point(6, -1);
            this.lblMoreDetails.Name = "lblMoreDetails";
            this.lblMoreDetails.Size = new Size(82, 17);
            this.lblMoreDetails.TabIndex = 0;
            this.lblMoreDetails.TabStop = true;
            this.lblMoreDetails.Text = "More Details";
            this.lblMoreDetails.TextAlign = ContentAlignment.TopRight;
            this.lblMoreDetails.VisitedLinkColor = SystemColors.Highlight;
            this.lblMoreDetails.PreviewKeyDown += new PreviewKeyDownEventHandler(this.ExpandDetails);
            this.lblMoreDetails.Click += new EventHandler(this.ExpandDetails);
            // 
            // DialogBoxForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(403, 130);
            this.Controls.Add(this.btnCopy);
            this.Controls.Add(this.ctlPicture);
            this.Controls.Add(this.pnlButtons);
            this.Controls.Add(this.txtMessage);
            this.Controls.Add(this.grpMoreDetails);
            this.MinimumSize = new Size(411, 164);
            this.Name = "DialogBoxForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Error";
            this.grpMoreDetails.ResumeLayout(false);
            this.grpMoreDetails.PerformLayout();
            this.pnlButtons.ResumeLayout(false);
            ((ISupportInitialize)(this.ctlPicture)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}

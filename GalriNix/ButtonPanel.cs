using System.Drawing;
using System.Windows.Forms;

namespace GalriNix
{
	/// <summary>
	/// The panel at the bottom of the program's small windows: buttons of 75 x 23 pixels at its
	/// right, the first the window's accept button, the last its cancel button; one control fills
	/// the rest of the window.
	/// </summary>
	internal static class ButtonPanel
	{
		/// <summary>
		/// Sets up a button of the panel at x.
		/// </summary>
		internal static void InitButton(Button button, string name, string text, DialogResult result, int x)
		{
			button.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			button.DialogResult = result;
			button.Location = new Point(x, 8);
			button.Name = name;
			button.Size = new Size(75, 23);
			button.Text = text;
		}

		/// <summary>
		/// Puts the buttons on the panel, docks it under the filling control and gives the form
		/// its size, name and title.
		/// </summary>
		internal static void LayOut(Form form, Control fill, Panel panel, Size clientSize, string name, string text, params Button[] buttons)
		{
			panel.Controls.AddRange(buttons);
			panel.Dock = DockStyle.Bottom;
			panel.Size = new Size(clientSize.Width, 40);
			form.AcceptButton = buttons[0];
			form.CancelButton = buttons[buttons.Length - 1];
			form.ClientSize = clientSize;
			form.Controls.Add(fill);
			form.Controls.Add(panel);
			form.Name = name;
			form.StartPosition = FormStartPosition.CenterParent;
			form.Text = text;
		}
	}
}

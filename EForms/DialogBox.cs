using System;
using System.Windows.Forms;

namespace EForms
{
	/// <summary>
	/// Static class used to display a dialog box with detail to the user
	/// </summary>
	public static class DialogBox
	{
		/// <summary>
		/// Whether to use standard message boxes instead of DialogBoxForm
		/// </summary>
		public static bool UseStandardDialogs = false;

		/// <summary>
		/// Displays a dialog box
		/// </summary>
		/// <param name="message">The message to display</param>
		/// <param name="moreDetails">More detail on the message</param>
		/// <param name="caption">The caption text of the dialog</param>
		/// <param name="icon">The icon type to display</param>
		/// <param name="buttons">The buttons to display</param>
		public static DialogResult Display(IWin32Window owner, string message, string moreDetails, string caption, Icon icon, MessageBoxButtons buttons)
		{
			// Assigned inside the delegate; because Invoke is synchronous, it is set before the
			// return below reads it.
			DialogResult result = DialogResult.None;

			// Invoke runs the dialog on the thread that owns the control's handle and blocks until
			// it closes. A null owner or a non-Control window is shown on the calling thread
			// instead. Invoke throws if the control's handle has not been created yet.
			if (owner is Control)
				((Control)owner).Invoke((MethodInvoker)delegate
				{
					result = DisplayDialog(owner, message, moreDetails, caption, icon, buttons);
				});
			else
				result = DisplayDialog(owner, message, moreDetails, caption, icon, buttons);

			return result;
		}

		private static DialogResult DisplayDialog(IWin32Window owner, string message, string moreDetails, string caption, Icon icon, MessageBoxButtons buttons)
		{
			// MessageBox has no details section, so the standard branch appends moreDetails under
			// a "More Details:" heading. It skips this when moreDetails is null, empty or equal to
			// the message.
			if (!UseStandardDialogs)
			{
				// Create a new blank dialog box form
				DialogBoxForm dialog = new DialogBoxForm();

				// Populate the text fields
				dialog.Text = caption;
				dialog.Message = message;
				dialog.MoreDetails = moreDetails;
				// When the details just repeat the message, as when a caller passes the same text
				// twice, MoreShown is set to false for them.
				if (message == moreDetails)
					dialog.MoreShown = false;

				// Set up the dialog
				dialog.SetImage(icon);
				// SetImage and SetButtons run after the text fields are set and before ShowDialog,
				// so the form is fully populated when it opens.
				dialog.SetButtons(buttons);

				// Show the dialog
				return dialog.ShowDialog(owner);
			}
			else
			{
				// Append the more details to the message if there are any
				if (moreDetails != message && !string.IsNullOrEmpty(moreDetails))
					message = message + "\r\n\r\nMore Details:\r\n" + moreDetails;

				// Show a standard message box
				return MessageBox.Show(owner, message, caption, buttons, GetIcon(icon));
			}
		}

		/// <summary>
		/// Gets the correct icon for the dialog box
		/// </summary>
		/// <param name="icon">The type of icon</param>
		/// <returns></returns>
		private static MessageBoxIcon GetIcon(Icon icon)
		{
			// Values outside the four named members, such as an int cast to Icon, fall to the
			// default and show no icon.
			switch (icon)
			{
				case Icon.Error:
					return MessageBoxIcon.Error;
				case Icon.Information:
					return MessageBoxIcon.Information;
				case Icon.Question:
					return MessageBoxIcon.Question;
				case Icon.Warning:
					return MessageBoxIcon.Warning;
				default:
					return MessageBoxIcon.None;
			}
		}

		#region Overloads
		/// <summary>
		/// Displays a dialog box
		/// </summary>
		/// <param name="message">The message to display</param>
		/// <param name="moreDetails">More detail on the message</param>
		/// <param name="caption">The caption text of the dialog</param>
		/// <param name="icon">The icon type to display</param>
		/// <param name="buttons">The buttons to display</param>
		public static DialogResult Display(string message, string moreDetails, string caption, Icon icon, MessageBoxButtons buttons)
		{
			// A null owner bypasses the Invoke path, so this must be called on a thread that can
			// show UI.
			return Display(null, message, moreDetails, caption, icon, buttons);
		}

		/// <summary>
		/// Displays a dialog box
		/// </summary>
		/// <param name="message">The message to display</param>
		/// <param name="moreDetails">More detail on the message</param>
		/// <param name="caption">The caption text of the dialog</param>
		/// <param name="icon">The icon type to display</param>
		public static DialogResult Display(IWin32Window owner, string message, string moreDetails, string caption, Icon icon)
		{
			return Display(owner, message, moreDetails, caption, icon, MessageBoxButtons.OK);
		}

		/// <summary>
		/// Displays a dialog box
		/// </summary>
		/// <param name="message">The message to display</param>
		/// <param name="moreDetails">More detail on the message</param>
		/// <param name="caption">The caption text of the dialog</param>
		/// <param name="icon">The icon type to display</param>
		public static DialogResult Display(string message, string moreDetails, string caption, Icon icon)
		{
			return Display(message, moreDetails, caption, icon, MessageBoxButtons.OK);
		}

		#region Error

		public static DialogResult DisplayError(IWin32Window owner, string message, string moreDetails, string caption, MessageBoxButtons buttons)
		{
			return Display(owner, message, moreDetails, caption, Icon.Error, buttons);
		}

		public static DialogResult DisplayError(string message, string moreDetails, string caption, MessageBoxButtons buttons)
		{
			return Display(message, moreDetails, caption, Icon.Error, buttons);
		}

		public static DialogResult DisplayError(IWin32Window owner, string message, string moreDetails, string caption)
		{
			return DisplayError(owner, message, moreDetails, caption, MessageBoxButtons.OK);
		}

		public static DialogResult DisplayError(string message, string moreDetails, string caption)
		{
			return DisplayError(message, moreDetails, caption, MessageBoxButtons.OK);
		}

		public static DialogResult DisplayError(IWin32Window owner, string message, string moreDetails)
		{
			return DisplayError(owner, message, moreDetails, "Error");
		}

		public static DialogResult DisplayError(string message, string moreDetails)
		{
			return DisplayError(message, moreDetails, "Error");
		}

		public static DialogResult DisplayError(IWin32Window owner, Exception ex, string caption)
		{
			// StackTrace is null for an exception that was never thrown. The standard branch then
			// shows only the message. A null ex throws here before any dialog appears.
			return DisplayError(owner, ex.Message, ex.StackTrace, caption);
		}

		public static DialogResult DisplayError(Exception ex, string caption)
		{
			return DisplayError(null, ex, caption);
		}

		public static DialogResult DisplayError(IWin32Window owner, Exception ex)
		{
			return DisplayError(owner, ex, "Error");
		}

		public static DialogResult DisplayError(Exception ex)
		{
			return DisplayError(null, ex);
		}

		#endregion

		#region Information

		public static DialogResult DisplayInformation(IWin32Window owner, string message, string moreDetails, string caption, MessageBoxButtons buttons)
		{
			return Display(owner, message, moreDetails, caption, Icon.Information, buttons);
		}

		public static DialogResult DisplayInformation(string message, string moreDetails, string caption, MessageBoxButtons buttons)
		{
			return Display(message, moreDetails, caption, Icon.Information, buttons);
		}

		public static DialogResult DisplayInformation(IWin32Window owner, string message, string moreDetails, string caption)
		{
			return DisplayInformation(owner, message, moreDetails, caption, MessageBoxButtons.OK);
		}

		public static DialogResult DisplayInformation(string message, string moreDetails, string caption)
		{
			return DisplayInformation(message, moreDetails, caption, MessageBoxButtons.OK);
		}

		public static DialogResult DisplayInformation(IWin32Window owner, string message, string moreDetails)
		{
			return DisplayInformation(owner, message, moreDetails, "Information");
		}

		public static DialogResult DisplayInformation(string message, string moreDetails)
		{
			return DisplayInformation(message, moreDetails, "Information");
		}

		#endregion

		#region Question

		public static DialogResult DisplayQuestion(IWin32Window owner, string message, string moreDetails, string caption, MessageBoxButtons buttons)
		{
			return Display(owner, message, moreDetails, caption, Icon.Question, buttons);
		}

		public static DialogResult DisplayQuestion(string message, string moreDetails, string caption, MessageBoxButtons buttons)
		{
			return Display(message, moreDetails, caption, Icon.Question, buttons);
		}

		public static DialogResult DisplayQuestion(IWin32Window owner, string message, string moreDetails, string caption)
		{
			// Questions default to Yes/No, while the error and information overloads default to
			// OK.
			return DisplayQuestion(owner, message, moreDetails, caption, MessageBoxButtons.YesNo);
		}

		public static DialogResult DisplayQuestion(string message, string moreDetails, string caption)
		{
			return DisplayQuestion(message, moreDetails, caption, MessageBoxButtons.YesNo);
		}

		public static DialogResult DisplayQuestion(IWin32Window owner, string message, string moreDetails)
		{
			// The question overloads without a caption use an empty title rather than a word like
			// "Error" or "Information".
			return DisplayQuestion(owner, message, moreDetails, "");
		}

		public static DialogResult DisplayQuestion(string message, string moreDetails)
		{
			return DisplayQuestion(message, moreDetails, "");
		}

		#endregion

		#region Save

		public static DialogResult DisplaySave(IWin32Window owner, string moreDetails)
		{
			// YesNoCancel means the caller can get Yes, No or Cancel back and must handle all
			// three.
			return Display(owner, "Save changes before exiting?", moreDetails, "Save Changes", Icon.Question, MessageBoxButtons.YesNoCancel);
		}

		public static DialogResult DisplaySave(string moreDetails)
		{
			return DisplaySave(null, moreDetails);
		}

		public static DialogResult DisplaySave(IWin32Window owner)
		{
			// A null moreDetails is passed on unchanged. The standard branch then appends nothing.
			return DisplaySave(owner, null);
		}

		public static DialogResult DisplaySave()
		{
			return DisplaySave(null, null);
		}

		#endregion

		#endregion

		#region Enums
		/// <summary>
		/// Icon types to display on the dialog box
		/// </summary>
		public enum Icon
		{
			/// <summary>
			/// Error icon
			/// </summary>
			Error,
			/// <summary>
			/// Information icon
			/// </summary>
			Information,
			/// <summary>
			/// Warning icon
			/// </summary>
			Warning,
			/// <summary>
			/// Question icon
			/// </summary>
			Question,
		}
		#endregion
	}
}

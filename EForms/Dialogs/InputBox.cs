/*
 * Static helpers that show a modal InputBoxForm with a prompt, title and default text and return
 * its ReturnValue.
 */
using System.Drawing;
using System.Windows.Forms;
using EForms.Dialogs;


namespace EForms.Dialogs
{
	/// <summary>
	/// Summary description for InputBox.
	/// </summary>
	public class InputBox
	{
		public static string Show(string Prompt, string Title)
		{
			return Show(Prompt, Title, "", -1, -1);
		}

		public static string Show(string Prompt, string Title, string DefaultResponse)
		{
			return Show(Prompt, Title, DefaultResponse, -1, -1);
		}

		public static string Show(string Prompt, string Title, string DefaultResponse, int XPos, int YPos)
		{
			InputBoxForm fInput = new InputBoxForm();
			fInput.Title = Title;
			fInput.Prompt = Prompt;
			fInput.DefaultResponse = DefaultResponse;
			// The start location is set only when both coordinates are zero or more; the -1 passed
			// by the shorter overloads keeps the form's default position.
			if (!((XPos < 0) || (YPos < 0)))
				fInput.StartLocation = new Point(XPos, YPos);
			fInput.ShowDialog();
			return fInput.ReturnValue; ;
		}
	}
}

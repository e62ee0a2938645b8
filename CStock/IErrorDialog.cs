using System.Windows.Forms;

namespace CStock
{
	/// <summary>
	/// Summary description for IErrorDialog.
	/// </summary>
	public interface IErrorDialog
	{
		#region Properties

		/// <summary>
		/// Get or set the error adn also details messages using 
		/// property Details
		/// </summary>
		string ErrorMessage
		{
			// Use the Details property to set extra detail text.
			get;set;
		}
		
		
		/// <summary>
		/// If Details is not empty the expanding button is visible.
		/// </summary>
		string Details
		{
			// An empty Details value hides the expanding button.
			get; set;
		}
		#endregion
	}
}

using System;
using System.Text;

namespace CUtil
{
	/// <summary>
	/// Generates random passwords; also used to make random IDs (letters and digits only unless
	/// special characters are asked for).
	/// </summary>
	public class PasswordGenerator
	{
		private const string lettersAndDigits = "ABCDEFGHJKLMNPQRSTUVWXYZabcdefghijkmnopqrstuvwxyz23456789";
		private const string specialCharacters = "!#$%&*+-=?@";
		private static Random random = new Random();
		private static object lockObject = new object();

		private bool useSpecialCharacters;
		private const int length = 8;

		/// <summary>
		/// Creates the generator.
		/// </summary>
		/// <param name="myUseSpecialCharacters">true: the passwords may hold special characters</param>
		public PasswordGenerator(bool myUseSpecialCharacters)
		{
			this.useSpecialCharacters = myUseSpecialCharacters;
		}

		/// <summary>
		/// Generates a new random password
		/// </summary>
		public string Generate()
		{
			string chars = lettersAndDigits;
			if (this.useSpecialCharacters)
				chars += specialCharacters;

			StringBuilder sb = new StringBuilder(length);
			lock (lockObject)
			{
				for (int i = 0; i < length; i++)
				{
					sb.Append(chars[random.Next(chars.Length)]);
				}
			}
			return sb.ToString();
		}
	}
}

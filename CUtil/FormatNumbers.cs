using System;

namespace CUtil
{
	/// <summary>
	/// Summary description for FormatNumbers.
	/// </summary>
	public class FormatNumbers
	{
		/// <summary>
		/// Use this method if you are concerned that the last digit
		/// will be rounded after a floating point assignment to a double
		/// ... like if you don't want 7.54 to get rounded to 7.55
		/// ... 1.001 get's truncated to 1 Rather than rounded to 1.literal
		/// converts -0, also
		/// This actually does what I have always wanted rounding to do...
		/// </summary>
		/// <param name="fIn"></param>
		/// <returns></returns>
		public static double TruncateFloatWithDigits(double fIn, int numberOfDigits)
		{
			// Zero returns early, so -0 is returned unchanged.
			if (fIn == 0)
				return fIn;
			// Formatting with a fixed culture ensures the decimal separator is '.', which the
			// Split below relies on.
			string inVal = fIn.ToString(Conversions.CultureAmerican);

			try
			{
				string[] stuff = inVal.Split(new Char[] { '.' }, 100);
				// Whole numbers, and values printed in exponent form without a dot such as
				// "1E+20", are returned unchanged. Example: 7.549 with 2 digits gives "7" + "." +
				// "54" = 7.54.
				if (stuff.GetLength(0) < 2)
					return fIn;
				string afterDot = stuff[1];
				string exponent = "";
				int ePos = afterDot.IndexOfAny(new Char[] { 'E', 'e' });
				if (ePos >= 0)
				{
					exponent = afterDot.Substring(ePos);
					afterDot = afterDot.Remove(ePos);
				}
				if (afterDot.Length > numberOfDigits)
					afterDot = afterDot.Remove(numberOfDigits);
				string stringOut = stuff[0] + "." + afterDot + exponent;

				double outVal = Convert.ToDouble(stringOut, Conversions.CultureAmerican);
				return outVal;
			}
			catch (Exception ex)
			{
				System.Diagnostics.Debug.Assert(false, "Error truncating value " + inVal + "; " + ex.Message);
				return fIn;
			}
		}

		public static string FormatStringWithTwoDigits(double fIn)
		{
			// "N" uses the current culture, with group separators and two decimals; 1234.567 gives
			// "1,234.57".
			string temp = fIn.ToString("N");
			return temp;
		}

		// I think this method will really round though
		public static double FormatFloatWithTwoDigits(double fIn)
		{
			string temp = fIn.ToString("N");
			// The string is rounded, not truncated, and parsed back with the current culture, so
			// 1234.567 comes back as 1234.57.
			double fOut = Convert.ToDouble(temp);
			return fOut;
		}

		public static double FormatDoubleWithTwoDigits(double dIn)
		{
			string temp = dIn.ToString("N");
			double dOut = Convert.ToDouble(temp);
			return dOut;
		}
	}
}

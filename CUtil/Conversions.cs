using System.Globalization;

namespace CUtil
{
	/// <summary>
	/// The cultures used to parse and format numbers and dates.
	/// </summary>
	public class Conversions
	{
		private static CultureInfo cultureAmerican = new CultureInfo("en-US", false);
		private static CultureInfo cultureGerman = new CultureInfo("de-DE", false);

		/// <summary>
		/// American culture (en-US): decimal point, month/day/year
		/// </summary>
		public static CultureInfo CultureAmerican
		{
			get { return cultureAmerican; }
		}

		/// <summary>
		/// German culture (de-DE): decimal comma, day.month.year
		/// </summary>
		public static CultureInfo CultureGerman
		{
			get { return cultureGerman; }
		}

		/// <summary>
		/// Culture of the current thread
		/// </summary>
		public static CultureInfo CultureCurrent
		{
			get { return CultureInfo.CurrentCulture; }
		}
	}
}

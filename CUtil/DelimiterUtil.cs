namespace CUtil
{
	/// <summary>
	/// DelimiterUtil.
	/// </summary>
	public class DelimiterUtil
	{
		// I tried "" for the CRLF, but the Windows forms controls need
		// the CRLF  to dispay multi-line string properly
		// "\n" is for e.g. reporting on the screen
		// "\r\n" is for e.g. file writing
		// "\t" is for e.g. file writing and screen also

		// We could throw these in a structure and the structure colud have
		// an array index property that returns the different delimiters
		// Nah...that might slow things down
		public const string CRLFFile = "\r\n";
		/// <summary>
		/// Screen text uses a bare LF while files get CR LF. Controls that need CR LF for line
		/// breaks should use CRLFFile.
		/// </summary>
		public const string CRLFScreen = "\n";
		public const string TABFile = "\t";
		public const string TABScreen = "\t";
		public const string PATHDelimiterWindows = "\\";

		public DelimiterUtil()
		{
		}
	}
}

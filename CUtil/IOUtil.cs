using System;

namespace CUtil
{
	/// <summary>
	/// Helpers for file and directory names. The program writes paths with backslashes; both
	/// backslash and slash are taken as separators here.
	/// </summary>
	public class IOUtil
	{
		private static readonly char[] separators = new char[] { '\\', '/' };

		private static string TrimEndSeparators(string path)
		{
			if (path == null)
				return String.Empty;
			return path.TrimEnd(separators);
		}

		/// <summary>
		/// Last directory of a path, e.g. "C:\Data\Default\Portfolios" gives "Portfolios"; this is
		/// the part stored relative to the application path.
		/// </summary>
		public static string GetRelativeDirectory(string path)
		{
			string p = TrimEndSeparators(path);
			int pos = p.LastIndexOfAny(separators);
			if (pos < 0)
				return p;
			return p.Substring(pos + 1);
		}

		/// <summary>
		/// Name of an indicator without its interval, e.g. "MA_16" gives "MA".
		/// </summary>
		public static string GetNameBaseFromNameWithInterval(string nameWithInterval)
		{
			if (nameWithInterval == null)
				return String.Empty;
			int pos = nameWithInterval.LastIndexOf('_');
			if (pos < 0)
				return nameWithInterval;
			return nameWithInterval.Substring(0, pos);
		}

		/// <summary>
		/// Interval of an indicator name, e.g. "MA_16" gives 16. Throws if the name holds no
		/// interval.
		/// </summary>
		public static int GetIntervalFromNameWithInterval(string nameWithInterval)
		{
			int pos = nameWithInterval.LastIndexOf('_');
			return Convert.ToInt32(nameWithInterval.Substring(pos + 1), System.Globalization.CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// Splits a symbol with region, e.g. "BAYN.DE" into "BAYN" and "DE". Without a region the
		/// region is empty.
		/// </summary>
		public static void SplitSymbolAndRegion(string symbolWithRegion, out string symbol, out string region)
		{
			symbol = symbolWithRegion == null ? String.Empty : symbolWithRegion;
			region = String.Empty;
			int pos = symbol.LastIndexOf('.');
			if (pos >= 0)
			{
				region = symbol.Substring(pos + 1);
				symbol = symbol.Substring(0, pos);
			}
		}

		/// <summary>
		/// File name without directory and extension, e.g. "C:\Data\MSFT.xml" gives "MSFT".
		/// </summary>
		public static string ExtractNameFromFileName(string fileName)
		{
			return ExtractNameWithoutExtensionFromFileName(fileName);
		}

		/// <summary>
		/// File name without directory and extension, e.g. "C:\Data\MSFT.xml" gives "MSFT".
		/// </summary>
		public static string ExtractNameWithoutExtensionFromFileName(string fileName)
		{
			string name = ExtractShortFileName(fileName);
			int pos = name.LastIndexOf('.');
			if (pos > 0)
				name = name.Substring(0, pos);
			return name;
		}

		/// <summary>
		/// Name of a file name without directory, without its extension, e.g. "MSFT.xml" gives "MSFT".
		/// </summary>
		public static string ExtractNameFromShortFileName(string shortFileName)
		{
			return ExtractNameWithoutExtensionFromFileName(shortFileName);
		}

		/// <summary>
		/// Removes the last two directories of a path, e.g. "C:\bin\Data\Default" gives "C:\bin\"
		/// (with the separator: the program context adds "Data\&lt;ID&gt;" to it).
		/// </summary>
		public static string CutLastTwoDirectories(string path)
		{
			string p = TrimEndSeparators(path);
			for (int i = 0; i < 2; i++)
			{
				int pos = p.LastIndexOfAny(separators);
				if (pos < 0)
					return String.Empty;
				p = p.Substring(0, pos);
			}
			return path.Substring(0, p.Length + 1);
		}

		/// <summary>
		/// Directory of a file name, e.g. "C:\Data\MSFT.xml" gives "C:\Data".
		/// </summary>
		public static string ExtractFullPathFromFileName(string fileName)
		{
			if (fileName == null)
				return String.Empty;
			int pos = fileName.LastIndexOfAny(separators);
			if (pos < 0)
				return String.Empty;
			return fileName.Substring(0, pos);
		}

		/// <summary>
		/// Splits a file name into the name (with extension, without directory) and the directory,
		/// e.g. "C:\Data\Economy.xls" gives "Economy.xls" and "C:\Data".
		/// </summary>
		/// <param name="fileName">full file name</param>
		/// <param name="name">the file name without directory, with its extension</param>
		/// <param name="directory">the directory</param>
		public static void ExtractDirectoryAndNameFromFileName(string fileName, ref string name, ref string directory)
		{
			name = ExtractShortFileName(fileName);
			directory = ExtractFullPathFromFileName(fileName);
		}

		/// <summary>
		/// The part of a text at the given position between underscores, e.g. ("A_B_C", 1) gives
		/// "B"; empty if there is no such part.
		/// </summary>
		public static string ExtractBetween_(string text, int index)
		{
			if (text == null)
				return String.Empty;
			string[] parts = text.Split('_');
			if (index < 0 || index >= parts.Length)
				return String.Empty;
			return parts[index];
		}

		private static string ExtractShortFileName(string fileName)
		{
			if (fileName == null)
				return String.Empty;
			int pos = fileName.LastIndexOfAny(separators);
			if (pos < 0)
				return fileName;
			return fileName.Substring(pos + 1);
		}
	}
}

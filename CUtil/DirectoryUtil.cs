using System;
using System.Collections;
using System.Diagnostics;
using System.IO;

namespace CUtil
{
	/// <summary>
	/// Directory helpers
	/// </summary>
	public class DirectoryUtil
	{
		/// <summary>
		/// Names (without directory, with extension) of the XML files in a directory; empty if the
		/// directory does not exist.
		/// </summary>
		public static ArrayList GetXMLFiles(string path)
		{
			ArrayList ret = new ArrayList();
			try
			{
				if (String.IsNullOrEmpty(path) || !Directory.Exists(path))
					return ret;
				DirectoryInfo di = new DirectoryInfo(path);
				FileInfo[] files = di.GetFiles("*.xml");
				Array.Sort(files, delegate(FileInfo a, FileInfo b) { return String.Compare(a.Name, b.Name, StringComparison.Ordinal); });
				foreach (FileInfo fi in files)
				{
					ret.Add(fi.Name);
				}
			}
			catch (Exception ex)
			{
				Debug.Assert(false, "Error reading XML files of directory " + path, ex.Message);
			}
			return ret;
		}

		/// <summary>
		/// Creates the directory (and its parents) if missing.
		/// </summary>
		public static bool CreateDirectory(string path)
		{
			try
			{
				if (String.IsNullOrEmpty(path))
					return false;
				if (!Directory.Exists(path))
					Directory.CreateDirectory(path);
				return true;
			}
			catch (Exception ex)
			{
				Debug.Assert(false, "Error creating directory " + path, ex.Message);
				return false;
			}
		}
	}
}

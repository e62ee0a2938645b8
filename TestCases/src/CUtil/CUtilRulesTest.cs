using System;
using System.IO;
using System.Runtime.CompilerServices;
using CUtil;
using NUnit.Framework;

namespace TestCases.CUtilTests
{
	/// <summary>
	/// Rules of the utilities: the checked copy of a newer file, the WKN table and the XML logger.
	/// </summary>
	[TestFixture]
	public class CUtilRulesTest
	{
		[Test] public void CheckedCopy_ReplacesAnOlderLongerFile()
		{
			string dir = Path.Combine(Path.GetTempPath(), "galrinix_copy_" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			string from = Path.Combine(dir, "from.txt"), to = Path.Combine(dir, "to.txt");
			File.WriteAllText(to, "an older and longer text");
			File.SetLastWriteTime(to, DateTime.Now.AddDays(-1));
			File.WriteAllText(from, "newer");
			Assert.IsTrue(new FileCopy().CopyCheckedFile(from, to));
			Assert.AreEqual("newer", File.ReadAllText(to));
			Directory.Delete(dir, true);
		}

		[Test] public void SymbolTable_WKNForSymbol()
		{
			Assert.AreEqual("623100", new SymbolTable_WKN().GetWKNForSymbol("IFX"));
		}

		/// <summary>A copy of a logger that is collected leaves the original's file open.</summary>
		[Test] public void Logger_CopyCollected()
		{
			string file = Path.Combine(Path.GetTempPath(), "galrinix_log_" + Guid.NewGuid().ToString("N") + ".xml");
			Logger log = new Logger(file, "Log");
			DropCopy(log);
			GC.Collect();
			GC.WaitForPendingFinalizers();
			log.Log(DebugLevelSet.All, "after the copy");
			log.Close();
			StringAssert.Contains("after the copy", File.ReadAllText(file));
			File.Delete(file);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		static void DropCopy(Logger log)
		{
			new Logger(log);
		}
	}
}

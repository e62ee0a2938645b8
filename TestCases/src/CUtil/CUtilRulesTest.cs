using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using CUtil;
using NUnit.Framework;

namespace TestCases.CUtilTests
{
	/// <summary>
	/// Rules of the utilities: the checked copy of a newer file, the WKN table and the logger.
	/// </summary>
	[TestFixture]
	public class CUtilRulesTest
	{
		/// <summary>A newer file replaces an older, longer one; a second copy is skipped and leaves both files free.</summary>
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
			Assert.IsFalse(new FileCopy().CopyCheckedFile(from, to), "the copy is as new: skipped");
			File.Open(to, FileMode.Open, FileAccess.ReadWrite, FileShare.None).Close();
			File.Open(from, FileMode.Open, FileAccess.ReadWrite, FileShare.None).Close();
			Directory.Delete(dir, true);
		}

		/// <summary>A checked copy to a file in a missing folder fails instead of throwing.</summary>
		[Test] public void CheckedCopy_FailedOpen()
		{
			string dir = Path.Combine(Path.GetTempPath(), "galrinix_copy_" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			string from = Path.Combine(dir, "from.txt"), to = Path.Combine(dir, "missing", "to.txt");
			File.WriteAllText(from, "newer");
			FileDetails fromDetails = new FileDetails(from), toDetails = new FileDetails(to);
			Assert.IsTrue(toDetails.Error);
			FileCopy copy = new FileCopy();
			Assert.IsFalse(copy.CopyCheckedFile(fromDetails, toDetails));
			Assert.IsTrue(copy.Error);
			Assert.IsFalse(copy.CopyFile(fromDetails, toDetails));
			Assert.IsFalse(new FileCopy().CopyCheckedFile(from, to));
			fromDetails.Dispose();
			Directory.Delete(dir, true);
		}

		/// <summary>FileDetails whose open failed, or never ran, dispose without an error.</summary>
		[Test] public void FileDetails_DisposeWithoutStream()
		{
			string missing = Path.Combine(Path.GetTempPath(), "galrinix_" + Guid.NewGuid().ToString("N"), "to.txt");
			new FileDetails(missing).Dispose();
			new FileDetails().Dispose();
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

		/// <summary>
		/// Errors and warnings reach the event log through either Log overload (Mono keeps the
		/// log in files under MONO_EVENTLOG_TYPE's folder).
		/// </summary>
		[Test] public void Logger_EventLogGetsErrors()
		{
			string dir = Path.Combine(Path.GetTempPath(), "galrinix_events_" + Guid.NewGuid().ToString("N"));
			Environment.SetEnvironmentVariable("MONO_EVENTLOG_TYPE", "local:" + dir);
			try
			{
				Logger log = new Logger("GalriNixTest", false);
				log.Log(DebugLevelSet.Errors, "an error");
				log.Log(DebugLevelSet.WarningsAndErrors, "a warning", "Warning");
				log.Close();
				List<string> entries = new List<string>();
				using (EventLog eventLog = new EventLog("GalriNixTest"))
					foreach (EventLogEntry entry in eventLog.Entries)
						entries.Add(entry.EntryType + " " + entry.Message.Trim());
				CollectionAssert.AreEquivalent(new[] { "Error an error", "Warning a warning" }, entries);
			}
			finally
			{
				Environment.SetEnvironmentVariable("MONO_EVENTLOG_TYPE", null);
				if (Directory.Exists(dir))
					Directory.Delete(dir, true);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		static void DropCopy(Logger log)
		{
			new Logger(log);
		}
	}
}

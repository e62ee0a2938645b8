using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;

namespace CStock
{
	/// <summary>
	/// Technical log of the program: one text file a day (Log_yyyyMMdd.txt) in the folder given,
	/// appended to. Lines carry the time, the milliseconds since the last time span entry or the
	/// time since a named start (WriteCurrentTime).
	/// </summary>
	public class LogFile : IDisposable
	{
		private StreamWriter writer;
		private string fileName;
		private DateTime timeLast;
		private Dictionary<string, DateTime> namedTimes;
		private bool disposed = false;

		/// <summary>
		/// Opens (or creates) the log file of today in the folder given.
		/// </summary>
		public LogFile(string dir)
		{
			this.timeLast = DateTime.Now;
			this.namedTimes = new Dictionary<string, DateTime>();
			try
			{
				if (!Directory.Exists(dir))
					Directory.CreateDirectory(dir);
				this.fileName = Path.Combine(dir, "Log_" + DateTime.Now.ToString("yyyyMMdd") + ".txt");
				FileStream fs = new FileStream(this.fileName, FileMode.Append, FileAccess.Write, FileShare.ReadWrite);
				this.writer = new StreamWriter(fs);
				this.writer.AutoFlush = true;
			}
			catch (Exception ex)
			{
				// without log file the program goes on; the entries go to the debug output only
				Debug.WriteLine("Could not open log file in " + dir + " : " + ex.Message);
				this.writer = null;
			}
		}

		/// <summary>
		/// Full name of the log file
		/// </summary>
		public string FileName
		{
			get { return this.fileName; }
		}

		private void WriteLine(string line)
		{
			Debug.WriteLine(line);
			if (this.writer == null)
				return;
			try
			{
				lock (this)
				{
					this.writer.WriteLine(line);
				}
			}
			catch (Exception ex)
			{
				Debug.WriteLine("Error writing log file : " + ex.Message);
			}
		}

		/// <summary>
		/// Writes the text with date and time.
		/// </summary>
		public void WriteTimeLog(string text)
		{
			WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " " + text);
		}

		/// <summary>
		/// Writes the text with the milliseconds passed since the last time span entry.
		/// </summary>
		public void WriteTimeSpanLog(string text)
		{
			DateTime now = DateTime.Now;
			double ms = (now - this.timeLast).TotalMilliseconds;
			this.timeLast = now;
			WriteLine(ms.ToString("0") + " ms : " + text);
		}

		/// <summary>
		/// Writes the current time under the name given; GetTimeSpanMilliseconds(name) gives the
		/// time passed since.
		/// </summary>
		public void WriteCurrentTime(string name)
		{
			DateTime now = DateTime.Now;
			this.namedTimes[name] = now;
			WriteLine(now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " start : " + name);
		}

		/// <summary>
		/// Milliseconds since WriteCurrentTime(name); -1 when the name was not written.
		/// </summary>
		public double GetTimeSpanMilliseconds(string name)
		{
			DateTime start;
			if (!this.namedTimes.TryGetValue(name, out start))
				return -1;
			double ms = (DateTime.Now - start).TotalMilliseconds;
			WriteLine(ms.ToString("0") + " ms since : " + name);
			return ms;
		}

		/// <summary>
		/// Closes the log file.
		/// </summary>
		public void Close()
		{
			if (this.writer != null)
			{
				try
				{
					this.writer.Close();
				}
				catch (Exception ex)
				{
					Debug.WriteLine("Error closing log file : " + ex.Message);
				}
				this.writer = null;
			}
		}

		/// <summary>
		/// Closes the log file.
		/// </summary>
		public void Dispose()
		{
			if (!this.disposed)
			{
				Close();
				this.disposed = true;
			}
			GC.SuppressFinalize(this);
		}
	}
}

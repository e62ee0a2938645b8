using System;
using System.Diagnostics;

namespace CUtil
{
	/// <summary>
	/// Writes messages to an event log of the system, named after the log; where the system
	/// offers no event log, the messages go to the trace output.
	/// </summary>
	public class SimpleEventLog
	{
		private EventLog eventLog;
		private string logName;

		/// <summary>
		/// Opens (and creates if missing) the event log with the given name.
		/// </summary>
		/// <param name="eventLogName">name of the log, also used as its source</param>
		/// <param name="clearEventLog">true: the entries of the log are cleared</param>
		public SimpleEventLog(string eventLogName, bool clearEventLog)
		{
			this.logName = eventLogName;
			try
			{
				if (!EventLog.SourceExists(eventLogName))
					EventLog.CreateEventSource(eventLogName, eventLogName);
				this.eventLog = new EventLog(eventLogName);
				this.eventLog.Source = eventLogName;
				if (clearEventLog)
					this.eventLog.Clear();
			}
			catch (Exception ex)
			{
				this.eventLog = null;
				Trace.WriteLine("Event log " + eventLogName + " not available: " + ex.Message);
			}
		}

		/// <summary>
		/// Writes an information entry
		/// </summary>
		public void WriteInformation(string message)
		{
			Write(message, EventLogEntryType.Information);
		}

		/// <summary>
		/// Writes an error entry
		/// </summary>
		public void WriteError(string message)
		{
			Write(message, EventLogEntryType.Error);
		}

		/// <summary>
		/// Writes a warning entry
		/// </summary>
		public void WriteWarning(string message)
		{
			Write(message, EventLogEntryType.Warning);
		}

		/// <summary>
		/// Closes the event log
		/// </summary>
		public void Close()
		{
			if (this.eventLog != null)
			{
				this.eventLog.Close();
				this.eventLog = null;
			}
		}

		private void Write(string message, EventLogEntryType type)
		{
			if (this.eventLog != null)
			{
				try
				{
					this.eventLog.WriteEntry(message, type);
					return;
				}
				catch (Exception ex)
				{
					Trace.WriteLine("Error writing to event log " + this.logName + ": " + ex.Message);
				}
			}
			Trace.WriteLine(this.logName + " " + type.ToString() + ": " + message);
		}
	}
}

/*
 * Writes error and warning messages to the Windows Application event log under the stored product
 * name, and wraps a native log-file pointer that can be handed out or given a maximum log count.
 * The event-log writes and the pointer read share one lock object. Disposal, whether through
 * Dispose or the finalizer, calls ReleaseLogFile; Dispose also suppresses finalization so the
 * release is not repeated.
 */
using System;
using Common;
using System.Diagnostics;

namespace Administrator.Support
{
	public unsafe partial class CClientLogFileImpl : IAgentLogFile, IDisposable
	{
		protected object m_syncRoot;
		
		unsafe protected CLogFileClientImpl* m_pFile;
		protected string m_strProductName;

		~CClientLogFileImpl()
		{
			Dispose(false);
		}

		public virtual void LogException(Exception ex)
		{
			LogException(ex, "");
		}

		public virtual void SystemEventLogError(String strErrorMessage)
		{
			lock (m_syncRoot)
			{
				try
				{
					string strProductName = m_strProductName;
					// Creating a missing source first lets WriteEntry succeed; any failure is only
					// sent to debug output and never rethrown.
					if (! EventLog.SourceExists(strProductName))
					{
						EventLog.CreateEventSource(strProductName,"Application");
					}
					EventLog.WriteEntry(strProductName, strErrorMessage,EventLogEntryType.Error);
				}
				catch (Exception e)
				{
					Debug.WriteLine(e.Message);
				}
			}
		}

		public virtual void SystemEventLogWarning(String strErrorMessage)
		{
			lock (m_syncRoot)
			{
				try
				{
					string strProductName = m_strProductName;
					if (! EventLog.SourceExists(strProductName))
					{
						EventLog.CreateEventSource(strProductName,"Application");
					}
					EventLog.WriteEntry(strProductName, strErrorMessage, EventLogEntryType.Warning);
				}
				catch (Exception e)
				{
					Debug.WriteLine(e.Message);
				}
			}
		}
		public unsafe void SetMaxLogsCount(long nMaxLogsCount)
		{
			// A null pointer makes this a no-op; the long count is cast to int, so larger values
			// are truncated.
			if (m_pFile != null)
			{
				NativeMethods.SetMaxLogsCountAdmin(m_pFile, (int)(nMaxLogsCount));
			}
		}

		public virtual C2Common.EnumC2LogFileLevel LogLevel
		{
			get
			{
				// Always reports the enum's default value.
				return default(C2Common.EnumC2LogFileLevel);
			}
		}

		public unsafe virtual ILogFileShared* GetAdLogFile()
		{
			lock (m_syncRoot)
			{
				// The lock covers only this read; the pointer is not guarded once returned.
				return (ILogFileShared*)m_pFile;
			}
		}

		#region IDisposable Members

		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				ReleaseLogFile();
			}
			else
			{
				ReleaseLogFile();
			}
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
		#endregion
	}
}

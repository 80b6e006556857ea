/*
 * Wraps one directory serviceConnectionPoint entry and copies its DNS name, keywords and binding
 * strings into local fields when it is built. Callers edit those values through the properties and
 * then call CommitChanges, which writes them back and commits the entry. Until then the directory
 * is unchanged. Dispose releases the wrapped entry.
 */
namespace ER.Configuration
{
	using System;
	using System.Collections.Generic;
	using System.DirectoryServices;

	internal class ServiceConnectionPoint : IDisposable
	{
		private DirectoryEntry m_directoryEntry;
		private List<string> m_keywords = new List<string>();
		private string m_serviceDNSName;
		private List<string> m_serviceBindingInformation = new List<string>();

		/// <summary>
		/// Reads the attributes only once, so later changes in the directory are not seen. A
		/// missing DNS name leaves the field null.
		/// </summary>
		public ServiceConnectionPoint(DirectoryEntry scp)
		{
			m_directoryEntry = scp;

			if (m_directoryEntry.Properties["serviceDNSName"].Value != null)
			{
				m_serviceDNSName = m_directoryEntry.Properties["serviceDNSName"].Value.ToString();
			}

			if (m_directoryEntry.Properties["keywords"] != null)
			{
				foreach (string value in m_directoryEntry.Properties["keywords"])
				{
					m_keywords.Add(value);
				}
			}

			if (m_directoryEntry.Properties["serviceBindingInformation"] != null)
			{
				foreach (string value in m_directoryEntry.Properties["serviceBindingInformation"])
				{
					m_serviceBindingInformation.Add(value);
				}
			}
		}

		/// <summary>
		/// Returns the live list, so callers add to it in place before committing.
		/// </summary>
		public List<string> Keywords
		{
			get { return m_keywords; }
		}

		public string ServiceDNSName
		{
			get { return m_serviceDNSName; }
			set { m_serviceDNSName = value; }
		}

		public List<string> ServiceBindingInformation
		{
			get { return m_serviceBindingInformation; }
		}

		/// <summary>
		/// The DNS name is written only when it is non-empty. Keywords and binding information are
		/// both cleared and rewritten from their lists. Empty strings are skipped in both.
		/// </summary>
		public bool CommitChanges()
		{
			if (!string.IsNullOrEmpty(m_serviceDNSName))
			{
				m_directoryEntry.Properties["serviceDNSName"].Value = m_serviceDNSName;
			}

			// Clearing before re-adding makes the stored values match the list exactly, so a value
			// removed from the list is also removed from the entry.
			PropertyValueCollection keywords = m_directoryEntry.Properties["keywords"];
			keywords.Clear();
			foreach (string f in m_keywords)
			{
				if (f != string.Empty)
					keywords.Add(f);
			}

			PropertyValueCollection serviceConnectionPointPtoperties = m_directoryEntry.Properties["serviceBindingInformation"];
			serviceConnectionPointPtoperties.Clear();
			foreach (string f in m_serviceBindingInformation)
			{
				if (f != string.Empty)
					serviceConnectionPointPtoperties.Add(f);
			}

			// A commit failure is rethrown as an exception that names the entry path and keeps the
			// original as its inner exception.
			try
			{
				m_directoryEntry.CommitChanges();
			}
			catch (Exception e)
			{
				string strPath = "";
				if (m_directoryEntry != null)
					strPath = m_directoryEntry.Path;
				throw new Exception(string.Format("Failed to commit service connection point changes on object '{0}'. {1}", strPath, e.Message), e);
			}

			// Success returns true and every failure throws, so false is never returned.
			return true;
		}

		public override string ToString()
		{
			var sb = new System.Text.StringBuilder();
			sb.Append("Service Connection Point. ");
			sb.AppendFormat("DNS-Name: {0};", m_serviceDNSName);
			if (m_keywords != null)
				sb.AppendFormat(" Keywords: {0};", string.Join(",", m_keywords.ToArray()));
			if (m_serviceBindingInformation != null)
				sb.AppendFormat(" Binding info: {0};", string.Join(",", m_serviceBindingInformation.ToArray()));
			return sb.ToString();
		}

		/// <summary>
		/// Errors raised while disposing are swallowed.
		/// </summary>
		public void Dispose()
		{
			try
			{
				if (m_directoryEntry != null)
					m_directoryEntry.Dispose();
			}
			catch
			{
			}
		}
    }
}

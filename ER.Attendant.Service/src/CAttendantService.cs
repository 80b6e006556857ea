/*
 * Runs as a Windows service that hosts a single ServerAttendant object over WCF and advertises
 * each of its endpoints through CEnginesTopology. The constructor sets the event log source and
 * the service name from CProductConfig. OnStart adds TLS 1.1 and 1.2 to the process-wide
 * protocols, opens the ServiceHost and publishes every endpoint address. OnStop closes the host.
 * Failures while starting or stopping are written to the Application event log and are not
 * rethrown, so OnStart returns normally even when the host did not open.
 */
using ER.Configuration;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Net;
using System.ServiceModel;
using System.ServiceProcess;

namespace ER.Attendant.Service
{
    public class CAttendantService : ServiceBase
    {
        /// <summary>
        /// The one instance that serves every call. ServerAttendant declares
        /// InstanceContextMode.Single, which WCF requires when an object rather than a type is
        /// passed to ServiceHost.
        /// </summary>
        private ServerAttendant m_attendant;
        /// <summary>
        /// Stays null until StartServiceHost gets past the ServiceHost constructor, which is why
        /// StopServiceHost checks it before closing.
        /// </summary>
        private ServiceHost m_hostAttendant;

        private IContainer components;
        private EventLog m_eventLog;

        public CAttendantService()
        {
            // Must come first because it creates m_eventLog; the next line would throw
            // NullReferenceException without it.
            InitializeComponent();
            m_eventLog.Source = CProductConfig.ServiceNameAttendant;
            // ProjectInstaller takes the same CProductConfig value, so the name the installer
            // registers matches the name the running service reports.
            ServiceName = CProductConfig.ServiceNameAttendant;

            try
            {
                // Checking or creating an event source can fail without sufficient rights. Any
                // such error is ignored, so the constructor does not fail here.
                if (!EventLog.SourceExists(m_eventLog.Source))
                    EventLog.CreateEventSource(m_eventLog.Source, m_eventLog.Log);
            }
            catch { }
        }

        protected override void OnStart(String[] args)
        {
            m_eventLog.WriteEntry("Attendant service starting.");
            StartServiceHost();
        }

        protected override void OnStop()
        {
            m_eventLog.WriteEntry("Attendant service stopping.");
            StopServiceHost();
        }

        public void StartServiceHost()
        {
            m_eventLog.WriteEntry("Starting services.");
            // The |= keeps any protocols already enabled and adds the two new ones. Because
            // ServicePointManager is process-wide, this also affects later HTTP requests in the
            // process, such as the script download in CEnvironmentInfoReader.
            try
            {
                // If .Net Framework defined new more secure ciphers then enable them in this service
                // Currently only new versions of Exchange 2010 configured to use modern ciphers support them by default 
                ServicePointManager.SecurityProtocol |=
                    SecurityProtocolType.Tls11 |
                    SecurityProtocolType.Tls12;
            }
            catch (Exception e)
            {
                m_eventLog.WriteEntry(
                    String.Format("Error setting ServicePoint Manager Security Protocols. {0}", e.ToString()),
                    EventLogEntryType.Error);
            }
            // Logs the result in two forms. For example, Tls (192) plus Tls11 (768) and Tls12
            // (3072) is logged as 4032.
            m_eventLog.WriteEntry(string.Format(
                "Attendant ServicePoint Manager Security Protocols set. enum: {0}; int: {1}", 
                ServicePointManager.SecurityProtocol, (int)ServicePointManager.SecurityProtocol));

            try
            {
                m_eventLog.WriteEntry("Starting attendant service.");
                m_attendant = new ServerAttendant();
                // No endpoints are added in code, so the host uses the endpoints it reads from
                // configuration.
                m_hostAttendant = new ServiceHost(m_attendant);

                // Open comes before publishing, so addresses are advertised only for a host that
                // opened. If Open throws, nothing is published and the catch below logs the error.
                m_hostAttendant.Open();

                var machine = new ServiceMachineDesc();
                var topology = new CEnginesTopology(CServiceDescription.DescriptionAttendat, null);

                foreach (var address in m_hostAttendant.Description.Endpoints)
                {
                    String strService = address.ListenUri.ToString();
                    strService = strService.Replace("localhost", machine.DnsName);

                    m_eventLog.WriteEntry(
                        String.Format("Publishing attendant service '{0}', service guid: '{1}', machine: '{2}'"
                        , strService, topology.ServiceDescription.ServiceGuid, machine.DnsName));

                    // A throw here ends the loop, so later endpoints stay unpublished.
                    topology.PublishServer(machine, strService);
                    m_eventLog.WriteEntry(
                        String.Format("Published attendant service '{0}' service guid: '{1}'.", strService,
                        topology.ServiceDescription.ServiceGuid));
                }
                m_eventLog.WriteEntry("Attendant service started.");
            }
            catch (Exception e)
            {
                // Logs the full exception text with its stack trace; StopServiceHost logs only the
                // message.
                m_eventLog.WriteEntry(String.Format("Error starting attendant service. {0}",
                    e.ToString()), EventLogEntryType.Error);
            }
        }

        public void StopServiceHost()
        {
            try
            {
                if (m_hostAttendant != null)
                    m_hostAttendant.Close();
            }
            catch (Exception e)
            {
                m_eventLog.WriteEntry(String.Format("Error stopping attendant service. {0}",
                    e.Message), EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Called from Program for the -uninstall switch, without starting the service. It removes
        /// this machine's published entry, and any failure is logged without exception detail.
        /// </summary>
        internal void UninstallService()
        {
            try
            {
                m_eventLog.WriteEntry("Starting to unregister service in AD.", EventLogEntryType.Information);
                var machine = new ServiceMachineDesc();
                var topology = new CEnginesTopology(CServiceDescription.DescriptionAttendat, null);
                topology.UnpublishServer(machine);
                m_eventLog.WriteEntry("Service successfully unregistered in AD.", EventLogEntryType.Information);
            }
            catch (Exception)
            {
                m_eventLog.WriteEntry("Error unregistering service in AD.", EventLogEntryType.Error);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Binds the event log to the Application log. The BeginInit/EndInit pair wraps the
        /// property assignment.
        /// </summary>
        private void InitializeComponent()
        {
            m_eventLog = new EventLog();
            ((System.ComponentModel.ISupportInitialize) (m_eventLog)).BeginInit();
            m_eventLog.Log = "Application";
            ((System.ComponentModel.ISupportInitialize) (m_eventLog)).EndInit();
        }
    }
}

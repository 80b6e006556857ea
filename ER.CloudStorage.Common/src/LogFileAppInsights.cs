/*
 * Routes the program's logging calls to Application Insights telemetry. The IC2LogFile-style
 * methods funnel into TrackTrace or TrackException with an empty operation name, formatting
 * messages through CreateMessageBody. TrackTrace drops Verbose traces unless the configured level
 * is Verbose, handing their text to SkippedTracesSink instead. Trace and exception tracking send
 * nothing without an instrumentation key and report their own failures to System.Diagnostics.Trace
 * rather than throwing. Every item is stamped by one shared SequencePropertyInitializer before it
 * goes out through the instance's single TelemetryClient.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using C2Common;
using C2Common.Extensions;
using C2Common.LogFile;
using Microsoft.ApplicationInsights;
using Microsoft.ApplicationInsights.DataContracts;
using Microsoft.ApplicationInsights.Extensibility;

namespace ER.CloudStorage.Common
{
    public class LogFileAppInsights : ILogFileAppInsights
    {
        /// <summary>
        /// Receives the text of each Verbose trace that TrackTrace filters out; TrackTrace calls it
        /// with a null check, so setting it to null is allowed.
        /// </summary>
        public Action<string> SkippedTracesSink { get; set; }

        #region Constructors
        /// <summary>
        /// Leaves the telemetry client, sequence initializer and log level unset; only the public
        /// constructor, which chains here, assigns them.
        /// </summary>
        protected LogFileAppInsights()
        {
            SkippedTracesSink = x => { };
        }

        public LogFileAppInsights(string strInstrumentationKey, EnumC2LogFileLevel logLevel) : this()
        {
            m_telemetryClient = new TelemetryClient();
            m_logLevel = logLevel;
            m_sequenceInitializer = new SequencePropertyInitializer();

            // With a null or empty key the client keeps the key it started with; if that is blank,
            // TrackTrace and TrackException send nothing.
            if (!string.IsNullOrEmpty(strInstrumentationKey))
            {
                m_telemetryClient.InstrumentationKey = strInstrumentationKey;
            }
        }

        #endregion

        #region Public methods

        #region IC2LogfFile members
        public bool LogErrorMessage(string strMessage)
        {
            // Returns true whether or not the trace was sent, since TrackTrace reports failures
            // only to System.Diagnostics.Trace.
            TrackTrace(string.Empty, SeverityLevel.Error, strMessage);

            return true;
        }

        public void LogErrorMessageV(string strFormat, params object[] aParams)
        {
            TrackTrace(string.Empty, SeverityLevel.Error, CreateMessageBody(strFormat, aParams));
        }
        public void LogException(Exception ex)
        {
            TrackException(string.Empty, ex, string.Empty);
        }
        public void LogException(Exception ex, string strAdditionalInfo)
        {
            TrackException(string.Empty, ex, strAdditionalInfo);
        }
        public void LogInfoMessage(string strMessage)
        {
            TrackTrace(string.Empty, SeverityLevel.Information, strMessage);
        }
        /// <summary>
        /// ConvertLoggingLevel maps only Verbose to Verbose, so this message is skipped when the
        /// configured level is not Verbose.
        /// </summary>
        public void LogInfoMessage(string strInfo, EnumC2LogFileLevel level)
        {
            TrackTrace(string.Empty, ConvertLoggingLevel(level), strInfo);
        }
        public void LogInfoMessageV(string strFormat, params object[] aParams)
        {
            TrackTrace(string.Empty, SeverityLevel.Information, CreateMessageBody(strFormat, aParams));
        }
        public void LogInfoMessageV(EnumC2LogFileLevel level, string strFormat, params object[] aParams)
        {
            TrackTrace(string.Empty, ConvertLoggingLevel(level), CreateMessageBody(strFormat, aParams));
        }
        /// <summary>
        /// The level argument is ignored; multi-line text always goes at Information severity.
        /// </summary>
        public void LogInfoMulitiline(string strInfo, EnumC2LogFileLevel level)
        {
            TrackTrace(string.Empty, SeverityLevel.Information, strInfo);
        }
        /// <summary>
        /// Keeps no state to reset and always reports success.
        /// </summary>
        public bool ResetIfNecessary()
        {
            return true;
        }
        public void SystemEventLogError(string strErrorMessage)
        {
            this.LogErrorMessage(strErrorMessage);
        }
        /// <summary>
        /// Warnings go through LogErrorMessage, so they arrive at Error severity.
        /// </summary>
        public void SystemEventLogWarning(string strErrorMessage)
        {
            this.LogErrorMessage(strErrorMessage);
        }

        #endregion

        /// <summary>
        /// Unlike TrackTrace and TrackException, this sends without checking the instrumentation
        /// key and has no try block, so any exception while building or sending reaches the caller.
        /// </summary>
        public void TrackEvent(string strName, IDictionary<string, string> properties = null, IDictionary<string, double> metrics = null)
        {
            var telemetry = new EventTelemetry(strName);
            AddPropertiesToTelemetry(telemetry, properties);
            AddMetricsToTelemetry(telemetry, metrics);
            m_sequenceInitializer.Initialize(telemetry);
            m_telemetryClient.TrackEvent(telemetry);
        }

        public void TrackTrace(string strOperation, SeverityLevel severityLevel, string strMessage, IDictionary<string, string> properties = null)
        {
            try
            {
                // Filtering comes before the key check, so skipped messages reach
                // SkippedTracesSink even when nothing can be sent. Example: with m_logLevel at
                // Information a Verbose trace returns here; at Verbose it continues.
                if (severityLevel == SeverityLevel.Verbose && m_logLevel != EnumC2LogFileLevel.Verbose)
                {
                    SkippedTracesSink?.Invoke(strMessage);
                    return;
                }

                if (string.IsNullOrWhiteSpace(m_telemetryClient.InstrumentationKey))
                {
                    return;
                }

                var telemetry = new TraceTelemetry(strMessage, severityLevel);
                if (properties != null)
                {
                    foreach (var property in properties)
                    {
                        telemetry.Properties.Add(property.Key, property.Value);
                    }
                }

                // The IC2LogFile wrappers pass an empty operation, so their traces all share an
                // empty name and id.
                telemetry.Context.Operation.Name = strOperation;
                telemetry.Context.Operation.Id = strOperation;
                m_sequenceInitializer.Initialize(telemetry);
                m_telemetryClient.TrackTrace(telemetry);
            }
            catch (Exception exc)
            {
                // Any failure while filtering, building or sending is written to the diagnostic
                // trace and swallowed, so logging does not throw into the caller.
                System.Diagnostics.Trace.TraceError("Error writing to log file. Message: '{0}'. Error: '{1}'", strMessage, exc.Message);
            }
        }

        public void TrackException(string strOperation, Exception ex, string strAdditionalInfo, IDictionary<string, string> properties = null)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(m_telemetryClient.InstrumentationKey))
                {
                    return;
                }

                var telemetry = new ExceptionTelemetry(ex);

                if (!string.IsNullOrWhiteSpace(strAdditionalInfo))
                {
                    AddInformationToTelemetryProperties(strAdditionalInfo, telemetry);
                }

                AddPropertiesToTelemetry(telemetry, properties);

                telemetry.Context.Operation.Name = strOperation;
                telemetry.Context.Operation.Id = strOperation;
                m_sequenceInitializer.Initialize(telemetry);
                m_telemetryClient.TrackException(telemetry);
            }
            catch (Exception exc)
            {
                System.Diagnostics.Trace.TraceError("Error writing exception to log file. Error: '{0}'", exc.Message);
            }
        }

        /// <summary>
        /// Blocks the calling thread for a fixed second after each flush request, with no check
        /// that sending finished.
        /// </summary>
        public void Flush()
        {
            m_telemetryClient.Flush();
            // Flushing is not a blocking operation...
            Thread.Sleep(1000);
        }

        #endregion

        #region ILogFileAppInsights implementation
        /// <summary>
        /// No log files are kept on disk, so this returns the shared null manager and LogsDirPath
        /// is empty.
        /// </summary>
        public IC2LogFileManager LogFileManager
        {
            get { return NullLogFileManager.Instance; }
        }

        public EnumC2LogFileLevel LogLevel
        {
            get { return m_logLevel; }
        }

        public string LogsDirPath
        {
            get { return string.Empty; }
        }

        EnumC2LogFileLevel IC2LogFile2.LogLevel
        {
            get { return m_logLevel; }
        }
        #endregion

        #region Private helpers
        /// <summary>
        /// Used by TrackEvent and TrackException; a null dictionary adds nothing.
        /// </summary>
        private void AddPropertiesToTelemetry(ISupportProperties telemetry, IDictionary<string, string> properties)
        {
            if (properties != null)
            {
                foreach (var property in properties)
                {
                    telemetry.Properties.Add(property.Key, property.Value);
                }
            }
        }

        private void AddMetricsToTelemetry(EventTelemetry telemetry, IDictionary<string, double> metrics)
        {
            if (metrics != null)
            {
                foreach (var metric in metrics)
                {
                    telemetry.Metrics.Add(metric.Key, metric.Value);
                }
            }
        }

        private void AddInformationToTelemetryProperties(string strAdditionalInfo, ExceptionTelemetry telemetry)
        {
            // Text of up to 1024 characters goes under the single key AdditionalInfo; a
            // 1025-character text takes the split path, storing the pieces from Partition(1024) in
            // order as AdditionalInfo-0, AdditionalInfo-1 and so on.
            if (strAdditionalInfo.Length <= 1024)
            {
                telemetry.Properties.Add("AdditionalInfo", strAdditionalInfo);
                return;
            }

            var strings = strAdditionalInfo.Partition(1024).Select(x => new string(x.ToArray())).ToArray();
            for (int i = 0; i < strings.Length; ++i)
            {
                telemetry.Properties.Add($"AdditionalInfo-{i}", strings[i]);
            }
        }

        /// <summary>
        /// Formats only when at least one argument is given, so braces without arguments pass
        /// through untouched. Example: ("Count {0}", 5) gives "Count 5", ("{x}") with no arguments
        /// returns "{x}", and ("{1}", 5) fails, is reported to the diagnostic trace and comes back
        /// unformatted.
        /// </summary>
        private string CreateMessageBody(string strMessage, params object[] aParams)
        {
            try
            {
                string strResult = strMessage;
                if (aParams != null && aParams.Length > 0)
                {
                    strResult = string.Format(strMessage, aParams);
                }

                return strResult;
            }
            catch (Exception exc)
            {
                System.Diagnostics.Trace.TraceError("Error formatting log message. Message: '{0}'. Error: '{1}'", strMessage, exc.Message);
            }

            return strMessage;
        }

        /// <summary>
        /// Every level other than Verbose becomes Information, so this path never yields Warning or
        /// Error severity.
        /// </summary>
        private SeverityLevel ConvertLoggingLevel(EnumC2LogFileLevel level)
        {
            return level == EnumC2LogFileLevel.Verbose ? SeverityLevel.Verbose : SeverityLevel.Information;
        }
        #endregion

        #region Private members
        private readonly TelemetryClient m_telemetryClient;
        private readonly SequencePropertyInitializer m_sequenceInitializer;
        /// <summary>
        /// Set once at construction; besides being reported by LogLevel, it only decides whether
        /// Verbose traces are sent or skipped.
        /// </summary>
        private readonly EnumC2LogFileLevel m_logLevel;
        #endregion
    }
}

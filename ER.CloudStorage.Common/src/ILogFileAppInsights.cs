/*
 * Extends the three IC2LogFile interfaces with calls that send traces, exceptions and events
 * carrying optional string properties, events also carrying numeric metrics, plus a Flush for
 * buffered telemetry.
 */
using C2Common.LogFile;
using Microsoft.ApplicationInsights.DataContracts;
using System;
using System.Collections.Generic;

namespace ER.CloudStorage.Common
{
    public interface ILogFileAppInsights : IC2LogFile3, IC2LogFile2, IC2LogFile
    {
        void TrackTrace(string strOperation, SeverityLevel severityLevel, string strMessage, IDictionary<string, string> properties = null);
        void TrackException(string strOperation, Exception ex, string strAdditionalInfo, IDictionary<string, string> properties = null);
        void TrackEvent(string strName, IDictionary<string, string> properties = null, IDictionary<string, double> metrics = null);
        void Flush();
    }
}

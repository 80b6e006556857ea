/*
 * Trace records for one action and for one condition. Each collects text into lists that are
 * serialized with the processing trace. The two collection classes give those lists a data
 * contract in the same namespace.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Common.Trace
{
    /// <summary>
    /// The trace of one action: its name, what it logged and whether it succeeded.
    /// </summary>
    [DataContract(Namespace = "http://www.calnelia.com")]
    public class CTraceItemAction
    {
        public CTraceItemAction(string strName)
        {
            Name = strName;
        }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public bool Succeeded { get; set; }

        /// <summary>
        /// DataContractSerializer runs neither constructors nor initializers, so after
        /// deserialization these lists hold whatever the data carried.
        /// </summary>
        [DataMember]
        public List<string> Messages { get; set; } = new List<string>();

        [DataMember]
        public List<string> Errors { get; set; } = new List<string>();

        public void LogInfoMessage(string strMessage)
        {
            Messages.Add(strMessage);
        }

        /// <summary>
        /// The message goes into Messages whatever level is passed.
        /// </summary>
        public void LogInfoMessage(string strMessage, C2Common.LogFile.EnumC2LogFileLevel level)
        {
            Messages.Add(strMessage);
        }

        /// <summary>
        /// string.Format throws FormatException when strFormat refers to more arguments than are
        /// supplied.
        /// </summary>
        public void LogInfoMessageV(string strFormat, params object[] args)
        {
            Messages.Add(string.Format(strFormat, args));
        }

        public void LogErrorMessage(string strMessage)
        {
            Errors.Add(strMessage);
        }

        /// <summary>
        /// Only the exception's message is kept; its type and stack are not recorded.
        /// </summary>
        public void LogException(Exception ex)
        {
            Errors.Add(ex.Message);
        }

        public void LogException(Exception ex, string strAdditionalInfo)
        {
            // For example, "Saving failed" with an exception whose message is "Disk full" records
            // "Saving failed Disk full".
            Errors.Add(strAdditionalInfo + " " + ex.Message);
        }
    }

    /// <summary>
    /// CollectionDataContract makes the serializer write this list as a collection contract in the
    /// shared namespace.
    /// </summary>
    [CollectionDataContract(Namespace = "http://www.calnelia.com")]
    public class CTraceItemActionCollection : List<CTraceItemAction>
    {
    }

    /// <summary>
    /// The trace of one condition: what was tested, how, against which value, and the outcome.
    /// </summary>
    [DataContract(Namespace = "http://www.calnelia.com")]
    public class CTraceItemCondition
    {
        public CTraceItemCondition(string strName, string strOperator, string strValue)
            : this(strName, strOperator, strValue, null)
        {
        }

        public CTraceItemCondition(string strName, string strOperator, string strValue, IEnumerable<string> values)
        {
            Name = strName;
            Operator = strOperator;
            Value = strValue;
            // The values are copied into a new list, so later changes to the caller's sequence do
            // not alter the trace; null gives an empty list.
            Values = values == null ? new List<string>() : new List<string>(values);
        }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Operator { get; set; }

        [DataMember]
        public string Value { get; set; }

        [DataMember]
        public List<string> Values { get; set; }

        [DataMember]
        public bool Result { get; set; }

        [DataMember]
        public List<string> Messages { get; set; } = new List<string>();

        public void LogInfoMessageV(string strFormat, params object[] args)
        {
            Messages.Add(string.Format(strFormat, args));
        }

        /// <summary>
        /// Each call overwrites Result, so the last reported outcome is the one serialized.
        /// </summary>
        public void ReportResult(bool bResult)
        {
            Result = bResult;
        }
    }

    [CollectionDataContract(Namespace = "http://www.calnelia.com")]
    public class CTraceItemConditionCollection : List<CTraceItemCondition>
    {
    }
}

// Stands in for PowerShell's System.Management.Automation types that ER.Attendant.Service and AgentInstaller call.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Management.Automation.Runspaces;

namespace System.Management.Automation
{
    /// <summary>
    /// One command with its parameters, run in a runspace; its non-terminating errors go to
    /// Streams.Error.
    /// </summary>
    public sealed class PowerShell : IDisposable
    {
        private string m_strCommand;
        private Dictionary<string, string> m_parameters = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        private PowerShell()
        {
            Streams = new PSDataStreams();
        }

        public static PowerShell Create()
        {
            return new PowerShell();
        }

        public Runspace Runspace { get; set; }

        public PSDataStreams Streams { get; private set; }

        public PowerShell AddCommand(string cmdlet, bool useLocalScope)
        {
            m_strCommand = cmdlet;
            return this;
        }

        public PowerShell AddParameter(string parameterName, object value)
        {
            m_parameters[parameterName] = Convert.ToString(value);
            return this;
        }

        public Collection<PSObject> Invoke()
        {
            var output = new List<object>();
            ExchangeShell.Run(m_strCommand, m_parameters, Runspace.HasExchangeSnapIn, output, Streams.Error);
            return PSObject.Wrap(output);
        }

        public void Dispose()
        {
        }
    }

    /// <summary>
    /// The error stream of a PowerShell instance.
    /// </summary>
    public sealed class PSDataStreams
    {
        public PSDataStreams()
        {
            Error = new PSDataCollection<ErrorRecord>();
        }

        public PSDataCollection<ErrorRecord> Error { get; private set; }
    }

    /// <summary>
    /// A stream's records; ReadAll takes them out.
    /// </summary>
    public class PSDataCollection<T> : Collection<T>
    {
        public Collection<T> ReadAll()
        {
            var all = new Collection<T>(new List<T>(this));
            Clear();
            return all;
        }
    }

    /// <summary>
    /// A non-terminating error.
    /// </summary>
    public class ErrorRecord
    {
        public ErrorRecord(Exception exception)
        {
            Exception = exception;
        }

        public Exception Exception { get; private set; }
    }

    /// <summary>
    /// One output object.
    /// </summary>
    public class PSObject
    {
        public PSObject(object obj)
        {
            BaseObject = obj;
        }

        public object BaseObject { get; private set; }

        public override string ToString()
        {
            return BaseObject.ToString();
        }

        internal static Collection<PSObject> Wrap(IEnumerable<object> objects)
        {
            var result = new Collection<PSObject>();
            foreach (object obj in objects)
                result.Add(new PSObject(obj));
            return result;
        }
    }

    /// <summary>
    /// A terminating error.
    /// </summary>
    public class RuntimeException : Exception
    {
        public RuntimeException(string message)
            : base(message)
        {
        }
    }

    /// <summary>
    /// A snap-in that can't be loaded.
    /// </summary>
    public class PSSnapInException : RuntimeException
    {
        public PSSnapInException()
            : base("The snap-in failed to load.")
        {
        }

        public PSSnapInException(string message)
            : base(message)
        {
        }
    }
}

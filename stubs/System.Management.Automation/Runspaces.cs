// Stands in for PowerShell's System.Management.Automation.Runspaces types that ER.Attendant.Service and AgentInstaller call.
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace System.Management.Automation.Runspaces
{
    /// <summary>
    /// The snap-ins a runspace loads. Only the Exchange management shell's can be added, and only
    /// where Exchange is installed (its state file exists).
    /// </summary>
    public class RunspaceConfiguration
    {
        internal bool HasExchangeSnapIn { get; private set; }

        public static RunspaceConfiguration Create()
        {
            return new RunspaceConfiguration();
        }

        public void AddPSSnapIn(string name, out PSSnapInException warning)
        {
            warning = null;
            if (!ExchangeShell.IsSnapIn(name) || !ExchangeShell.IsInstalled)
                throw new PSSnapInException(String.Format("The Windows PowerShell snap-in '{0}' is not installed on this computer.", name));
            HasExchangeSnapIn = true;
        }
    }

    /// <summary>
    /// Makes runspaces.
    /// </summary>
    public static class RunspaceFactory
    {
        public static Runspace CreateRunspace(RunspaceConfiguration runspaceConfiguration)
        {
            return new Runspace(runspaceConfiguration.HasExchangeSnapIn);
        }
    }

    /// <summary>
    /// Runs commands with the cmdlets of its snap-ins.
    /// </summary>
    public class Runspace
    {
        internal Runspace(bool hasExchangeSnapIn)
        {
            HasExchangeSnapIn = hasExchangeSnapIn;
        }

        internal bool HasExchangeSnapIn { get; private set; }

        public void Open()
        {
        }

        public void Close()
        {
        }

        public Pipeline CreatePipeline()
        {
            return new Pipeline(this);
        }
    }

    /// <summary>
    /// Command lines run in turn, each taking the output so far; its errors are dropped.
    /// </summary>
    public class Pipeline
    {
        private Runspace m_runspace;

        internal Pipeline(Runspace runspace)
        {
            m_runspace = runspace;
            Commands = new CommandCollection();
        }

        public CommandCollection Commands { get; private set; }

        public Collection<PSObject> Invoke()
        {
            var output = new List<object>();
            foreach (string line in Commands)
                ExchangeShell.RunLine(line, m_runspace.HasExchangeSnapIn, output, new Collection<ErrorRecord>());
            return PSObject.Wrap(output);
        }
    }

    /// <summary>
    /// A pipeline's command lines; a script adds its lines.
    /// </summary>
    public class CommandCollection : List<string>
    {
        public void AddScript(string scriptContents)
        {
            AddRange(scriptContents.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries));
        }
    }
}

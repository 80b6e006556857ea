using System;
using System.Collections;
using System.Collections.Generic;
using System.Management.Automation;
using System.Management.Automation.Runspaces;
using System.Text;

using AgentInstaller.Common;

namespace AgentInstaller.PowerShellExecutor
{
  /// <summary>
  /// Builds a single command line for RunspaceInvoke, because this server release takes the command
  /// as text.
  /// </summary>
  internal class PSExecutorEX2007 : PSExecutorBase
  {
    private RunspaceInvoke m_runspaceInvoke;

    public PSExecutorEX2007(RunspaceInvoke runspaceInvoke, DelegateLogInfoOrError logInfoOrError)
    {
      this.m_runspaceInvoke = runspaceInvoke;
      this.m_logInfoOrError = logInfoOrError;
    }

    /// <summary>
    /// Executes the command with the given parameters.
    /// </summary>
    /// <param name="strCommand">Name of the command to execute.</param>
    /// <param name="paramsDict">Parameters passed to the command by name.</param>
    /// <param name="bLogAsError">If log errors as error or as info.</param>
    /// <param name="actionBeforeErrors">Action to be performed directly before reporting any errors.</param>
    /// <returns>True if the command reported no errors.</returns>
    public override bool Execute(string strCommand, Dictionary<string, object> paramsDict, bool bLogAsError, Action actionBeforeErrors = null)
    {
      StringBuilder sbCommand = new StringBuilder(strCommand);

      if (paramsDict != null)
      {
        foreach (var pair in paramsDict)
        {
          object val = pair.Value;

          // Booleans are written as -Name:$True or -Name:$False, because a separate "False"
          // argument would not be parsed as a switch value.
          if (val is bool)
            sbCommand.AppendFormat(" -{0}:${1}", pair.Key, pair.Value.ToString());
          else if (val is string)
            sbCommand.AppendFormat(" -{0} \"{1}\"", pair.Key, EscapeForDoubleQuotes((string)val));
          else
            sbCommand.AppendFormat(" -{0} {1}", pair.Key, pair.Value);
        }
      }

      IList retVal;
      // Here retVal receives the error records; an empty or null list means the command succeeded.
      m_runspaceInvoke.Invoke(sbCommand.ToString(), null, out retVal);

      if (retVal != null && retVal.Count > 0)
      {
        if (actionBeforeErrors != null)
          actionBeforeErrors();

        ReportErrors(retVal, bLogAsError);
        return false;
      }

      return true;
    }

    private static string EscapeForDoubleQuotes(string value)
    {
      // Escapes backtick first so the backticks added for $, " and the typographic quotes are not
      // doubled again; PowerShell also ends a double-quoted string at the curly quotes, so they
      // need escaping too.
      return value.Replace("`", "``").Replace("$", "`$").Replace("\"", "`\"")
        .Replace("\u201C", "`\u201C").Replace("\u201D", "`\u201D").Replace("\u201E", "`\u201E");
    }

    protected void ReportErrors(IList listErrors, bool bLogAsError)
    {
      if (listErrors == null)
        return;

      foreach (object err in listErrors)
      {
        // Assumes every entry wraps an ErrorRecord; any other object makes errRecord null and
        // throws on the next line.
        ErrorRecord errRecord = ((PSObject)err).BaseObject as ErrorRecord;
        ErrorDetails errDetails = errRecord.ErrorDetails;

        string msg = null;
        if (errDetails != null)
          msg = errDetails.Message;
        // ErrorDetails.Message is preferred, and the exception message is used only when that is
        // missing or empty.
        if (string.IsNullOrEmpty(msg) && errRecord.Exception != null)
          msg = errRecord.Exception.Message;

        if (!string.IsNullOrEmpty(msg))
          ReportErrorOrInfo(msg, bLogAsError);
      }
    }
  }

  internal class PSExecutorEX2010AndHigher : PSExecutorBase
  {
    private Runspace m_runspace;

    public PSExecutorEX2010AndHigher(Runspace runspace, DelegateLogInfoOrError logInfoOrError)
    {
      this.m_runspace = runspace;
      this.m_logInfoOrError = logInfoOrError;
    }

    /// <summary>
    /// Executes the command with the given parameters.
    /// </summary>
    /// <param name="strCommand">Name of the command to execute.</param>
    /// <param name="paramsDict">Parameters passed to the command by name.</param>
    /// <param name="bLogAsError">If log errors as error or as info.</param>
    /// <param name="actionBeforeErrors">Action to be performed directly before reporting any errors.</param>
    /// <returns>True if the command reported no errors.</returns>
    public override bool Execute(string strCommand, Dictionary<string, object> paramsDict, bool bLogAsError, Action actionBeforeErrors = null)
    {
      using (PowerShell psExecutor = PowerShell.Create())
      {
        psExecutor.Runspace = m_runspace;
        // The second argument treats the command as local to the script scope.
        psExecutor.AddCommand(strCommand, true);

        if (paramsDict != null)
        {
          foreach (var pair in paramsDict)
            psExecutor.AddParameter(pair.Key, pair.Value);
        }

        psExecutor.Invoke();
        // Only the error stream decides success; the pipeline output is discarded.
        ICollection errors = psExecutor.Streams.Error.ReadAll();

        if (errors != null && errors.Count > 0)
        {
          if (actionBeforeErrors != null)
            actionBeforeErrors();

          foreach (ErrorRecord err in errors)
            ReportErrorOrInfo(err.Exception.Message, bLogAsError);
          
          return false;
        }
      }

      return true;
    }
  }
}

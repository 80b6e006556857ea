/*
 * Runs one PowerShell command with named parameters and reports whether it produced errors.
 */
using System;
using System.Collections.Generic;

namespace AgentInstaller.PowerShellExecutor
{
	internal interface IPSExecutor
	{
		bool Execute(string strCommand, Dictionary<string, Object> paramsDict, bool bLogAsError, Action actionBeforeErrors = null);
    }
}

// Stands in for DTF's custom-action types (Microsoft.Deployment.WindowsInstaller): the attribute that
// marks an entry point, the results an action returns and the message kinds it sends.
using System;

namespace Microsoft.Deployment.WindowsInstaller
{
    /// <summary>
    /// Marks a public static method taking a Session as a custom action; the installer calls it by
    /// Name, or by the method's name when none is given.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class CustomActionAttribute : Attribute
    {
        public CustomActionAttribute()
        {
        }

        public CustomActionAttribute(string strName)
        {
            Name = strName;
        }

        public string Name { get; private set; }
    }

    /// <summary>
    /// What a custom action returns (values as in DTF).
    /// </summary>
    public enum ActionResult
    {
        Success = 0,
        Failure = 2,
        NotExecuted = 4,
        SkipRemainingActions = 5
    }

    /// <summary>
    /// The kinds of message a custom action sends the installer (values as in msi.h).
    /// </summary>
    public enum InstallMessage
    {
        ActionData = 0x09000000
    }
}

using System;

namespace C2Common.Testing
{
    /// <summary>
    /// Marks an interface or class whose [Url] members give web addresses, so tests can find and check them.
    /// </summary>
    [AttributeUsage(AttributeTargets.Interface | AttributeTargets.Class, Inherited = false)]
    public class UrlClassAttribute : Attribute
    {
    }

    /// <summary>
    /// Marks a property that gives a web address.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, Inherited = true)]
    public class UrlAttribute : Attribute
    {
    }
}

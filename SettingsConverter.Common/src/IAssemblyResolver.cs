using System;
using System.Reflection;

namespace SettingsConverter.Common
{
	public interface IAssemblyResolver
	{
		/// <summary>
		/// Signature matches ResolveEventHandler so it can be attached to
		/// AppDomain.AssemblyResolve; return null when the assembly is not handled.
		/// </summary>
		Assembly OnAssemblyResolve(object sender, ResolveEventArgs args);
	}
}

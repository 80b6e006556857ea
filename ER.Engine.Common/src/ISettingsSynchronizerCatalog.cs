/*
 * Exposes a sequence of server strings through one read-only property.
 */
using System.Collections.Generic;

namespace ER.Engine.Common
{
	public interface ISettingsSynchronizerCatalog
	{
		IEnumerable<string> EnumServers { get; }
	}
}

/*
 * Lists the settings-synchronization servers by querying an engine topology that is built again on
 * every read.
 */
using System.Collections.Generic;
using ER.Engine.Common;
using ER.Configuration;

namespace ER.Engine.Private
{
	class CSettingsSynchronizerCatalog : ISettingsSynchronizerCatalog
	{
		public IEnumerable<string> EnumServers
		{
			get 
			{
				var topology = new CEnginesTopology(CServiceDescription.DescriptionEngine);
				return topology.EnumServers("ER.Engine/SettingsSynchronizer/");
			}
		}
	}
}

/*
 * Exposes one read-only Uri for the settings synchronizer.
 */
using System;


namespace ER.Engine
{
	public interface ISettingsSynchronizerConfig
	{
		Uri SettingsSynchronizerUrl
		{
			get;
		}
	}
}

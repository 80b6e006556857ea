/*
 * Base for settings converters: construction registers the given resolver with the current
 * AppDomain, and subclasses supply the conversion and its check.
 */
using System;
using C2Common.LogFile;

namespace SettingsConverter.Common
{
	public abstract class CSettingsConverter : ISettingsConverter
	{
		public CSettingsConverter(IAssemblyResolver assemblyResover)
		{
			AppDomain.CurrentDomain.AssemblyResolve += assemblyResover.OnAssemblyResolve;
		}

		public abstract CConversionResult Proceed(string strSettingsDirPath, CConversionTrace trace, IC2LogFile2 log);
		public abstract bool CanConvert(string strSettingsDirPath);
	}
}

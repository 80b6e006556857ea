/*
 * Base for phrases converters: construction registers the given resolver with the current
 * AppDomain, and subclasses supply the phrases-database conversion and its check.
 */
using System;
using C2Common.LogFile;

namespace SettingsConverter.Common
{
	public abstract class CPhrasesConverter : IPhrasesConverter
	{
		public CPhrasesConverter(IAssemblyResolver assemblyResover)
		{
			AppDomain.CurrentDomain.AssemblyResolve += assemblyResover.OnAssemblyResolve;
		}

		public abstract Settings.Phrases.PhrasesDatabase Proceed(string strSettingsDirPath, CConversionTrace trace, IC2LogFile2 log );
		public abstract bool CanConvert(string strSettingsDirPath);
	}
}

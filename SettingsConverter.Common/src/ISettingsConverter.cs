/*
 * Contract for settings converters: CanConvert tests a path, and Proceed turns it into a
 * CConversionResult.
 */
using System;
using C2Common.LogFile;
using System.Reflection;

namespace SettingsConverter.Common
{
	public interface ISettingsConverter
	{
		CConversionResult Proceed(string strDatFilePath, CConversionTrace trace, IC2LogFile2 log);
		bool CanConvert(string strDatFilePath);
	}
}

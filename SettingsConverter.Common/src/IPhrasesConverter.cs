/*
 * Contract for phrases converters: CanConvert tests a path, and Proceed builds a phrases database
 * from it.
 */
using C2Common.LogFile;

namespace SettingsConverter.Common
{
	public interface IPhrasesConverter
	{
		Settings.Phrases.PhrasesDatabase Proceed(string strDatFilePath, CConversionTrace trace, IC2LogFile2 log);
		bool CanConvert(string strDatFilePath);
	}
}

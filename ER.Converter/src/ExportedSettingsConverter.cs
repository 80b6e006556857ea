using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml;

namespace ER.Converter
{
	/// <summary>
	/// Enum holds versions of exported files
	/// </summary>
	public enum EnumExportedVersion
	{
		Unknown,
		Version2
	}
	/// <summary>
	/// Class used for converting exported settings files
	/// </summary>
	public class ExportedSettingsConverter
	{
		/// <summary>
		/// Methods called to read rules settings from exported xml files
		/// </summary>
		/// <param name="strFilePath">path to file to read</param>
		/// <param name="version">version of the file</param>
		/// <returns>read and converted rules settings</returns>
		public Settings.RulesSettings ReadRulesSettings(string strFilePath,EnumExportedVersion version)
		{
			// Unknown files may be pre-2.7 or 2.7; ReadRulesSettingsPre27 tells them apart by
			// content.
			if (version == EnumExportedVersion.Unknown)
			{	//maybe is pre-2.7 version file
				return ReadRulesSettingsPre27(strFilePath);
			}
			if (version == EnumExportedVersion.Version2)
			{	//maybe is version 2 file
				return ReadRulesSettings27(strFilePath);
			}
			// Reached only for enum values other than the two handled.
			return null;
		}
		/// <summary>
		/// Method used to read and convert rules settings from version 2.7 files
		/// </summary>
		/// <param name="strFilePath">path to file</param>
		/// <returns>read and converted rules settings</returns>
		private Settings.RulesSettings ReadRulesSettings27(string strFilePath)
		{
			var converter = new RulesSettingsConverter();
			//create list of known types for serialization
			IEnumerable<Type> types = converter.GetKnowTypeForConversion(EnumConvertVersion.Ver27);
            // The exported file wraps the rules in an ExportedSettingsDesc, so that type is the
            // root.
            var settingsDeserializer = new DataContractSerializer(typeof(Legacy.ExportedSettingsDesc), types);

			//try to read settings in 2.7 format
            Legacy.ExportedSettingsDesc settings = ReadExportedSettings(strFilePath, settingsDeserializer);
			//convert settings
			return converter.Convert(settings.RulesSettings, EnumConvertVersion.Ver27);
		}
        /// <summary>
        /// Method used to read exported settings file.
        /// </summary>
        /// <param name="strFilePath">file to read</param>
	    /// <param name="deserializer">serializer</param>
        /// <returns>read exported settings</returns>
        private Legacy.ExportedSettingsDesc ReadExportedSettings(string strFilePath, DataContractSerializer deserializer)
        {
            Legacy.ExportedSettingsDesc result;
            using (var sR = new StreamReader(strFilePath))
            {
                XmlReader reader = XmlReader.Create(sR);
                result = deserializer.ReadObject(reader) as Legacy.ExportedSettingsDesc;
            }
            return result;
        }
		/// <summary>
		/// Method used to read and convert rules settings from pre-2.7
		/// </summary>
		/// <param name="strFilePath">path to file</param>
		/// <returns>read and converted rules settings</returns>
		private Settings.RulesSettings ReadRulesSettingsPre27(string strFilePath)
		{
			var converter = new RulesSettingsConverter();
            //create list of known types for serialization
	        IEnumerable<Type> types = converter.GetKnowTypeForConversion(EnumConvertVersion.Ver27);

            // The first read always uses the 2.7 types; the pre-2.7 check needs the deserialized
            // actions to inspect.
            var settingsDeserializer = new DataContractSerializer(typeof(Legacy.ExportedSettingsDesc), types);

            Legacy.ExportedSettingsDesc settings = ReadExportedSettings(strFilePath, settingsDeserializer);

			if (IsVersionPre27(settings.RulesSettings))
			{	//it was pre-2.7 version, set correct serializer
                types = converter.GetKnowTypeForConversion(EnumConvertVersion.Pre27);
                settingsDeserializer = new DataContractSerializer(typeof(Legacy.ExportedSettingsDesc), types);
                // The file is read a second time because the objects from the first read have the
                // 2.7 action type and cannot be converted as pre-2.7.
                settings = ReadExportedSettings(strFilePath, settingsDeserializer);
                return converter.Convert(settings.RulesSettings, EnumConvertVersion.Pre27);
			}
			//convert settings from version 2.7
			return converter.Convert(settings.RulesSettings, EnumConvertVersion.Ver27);
		}
		/// <summary>
		/// Method used to check if settings are from version pre-2.7
		/// Function detects ForwardMessage action without addresses
		/// </summary>
		/// <param name="settings">settings to check</param>
		/// <returns>True if pre-2.7</returns>
		private bool IsVersionPre27(Settings.RulesSettings settings)
		{
			bool bResult = false;
			// A file with no forward-message actions, or no rules, is treated as 2.7.
			foreach (var rule in settings.Rules)
			{
				foreach (var action in rule.Actions)
				{
					if (action is Legacy.Actions.ActionForwardMessage)
					{	//check for recipients
						var actionPre24 = action as Legacy.Actions.ActionForwardMessage;
						// A forward-message action with addresses proves a 2.7 file at once; one
						// without addresses marks pre-2.7 only if no action in the whole file has
						// addresses.
						if (actionPre24.Addresses != null && actionPre24.Addresses.Count > 0)
						{	//has addresses - it is newer version
							return false;
						}
						bResult = true;
					}
				}
			}
			return bResult;
		}
	}
}

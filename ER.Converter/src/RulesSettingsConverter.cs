using System;
using System.Collections.Generic;

namespace ER.Converter
{
    using Legacy = global::Legacy.Actions;
    using LegacyPre27 = global::Legacy.ForwardMessagePre27.Actions;

	/// <summary>
	/// Enum holds versions from which settings are converted
	/// </summary>
	internal enum EnumConvertVersion
	{
		Pre27,
		Ver27
	}
	/// <summary>
	/// Class used for converting Rules Settings objects
	/// </summary>
	internal class RulesSettingsConverter
	{
		/// <summary>
		/// Method used to convert rules from an older version to the current one
		/// </summary>
		/// <param name="settings">settings to convert</param>
		/// <param name="version">version from which the settings will be converted</param>
		/// <returns>converted settings</returns>
		public Settings.RulesSettings Convert(Settings.RulesSettings settings, EnumConvertVersion version)
		{
			switch (version)
			{
				case EnumConvertVersion.Pre27:
					return ConvertPre27(settings);
				case EnumConvertVersion.Ver27:
					return ConvertVer27(settings);
			}
			// Reached only for values not covered above; the settings come back unchanged.
			return settings;
		}
        /// <summary>
        /// Method used to get list of types known by serializer for deserializing act rules settings
        /// </summary>
        /// <param name="convVersion">version from which the known types will be loaded</param>
        public IEnumerable<Type> GetKnowTypeForConversion(EnumConvertVersion convVersion)
        {
            // An unlisted version gives an empty list, so the serializer knows no legacy action
            // types.
            var types = new List<Type>();
            switch (convVersion)
            {
                case EnumConvertVersion.Pre27:
                    types.Add(typeof(LegacyPre27.ActionForwardMessage));
                    // Pre-2.7 files keep the same sender rewrite type as 2.7, so only the
                    // forward-message type differs between the two lists.
                    types.Add(typeof(Legacy.ActionSenderAddressRewrite));
                    break;
                case EnumConvertVersion.Ver27:
                    types.Add(typeof(Legacy.ActionForwardMessage));
                    types.Add(typeof(Legacy.ActionSenderAddressRewrite));
                    break;
            }
            return types;
        }
		/// <summary>
		/// Method used to convert rules from version prior 2.7 to 2.7
		/// </summary>
		/// <param name="settings">settings to convert</param>
		/// <returns>2.7 version of settings</returns>
		private Settings.RulesSettings ConvertPre27(Settings.RulesSettings settings)
		{
			var actConverter = new ActionsConverter();
			foreach (var rule in settings.Rules)
			{
				// A new container is built per rule so actions keep their original order with
				// converted ones in place.
				var actContainer=new ER.Shared.Settings.CRuleActionsContainer();
				foreach (var action in rule.Actions)
				{
					if (action is LegacyPre27.ActionForwardMessage)
					{
						actContainer.Add(actConverter.Convert(action as LegacyPre27.ActionForwardMessage));
                        continue;
                    }
                    else if (action is Legacy.ActionSenderAddressRewrite)
                    {
                        actContainer.Add(actConverter.Convert(action as Legacy.ActionSenderAddressRewrite));
                        continue;
                    }
                    // Actions of other types are carried over unchanged.
                    actContainer.Add(action);
                }
				// The rule is changed in place; the returned object is the same instance that was
				// passed in.
				rule.Actions = actContainer;
			}
			return settings;
		}
        /// <summary>
        /// Method used to convert rules from version 2.7 to 2.10
        /// </summary>
        /// <param name="settings">settings to convert</param>
        /// <returns>2.10 version of settings</returns>
        private Settings.RulesSettings ConvertVer27(Settings.RulesSettings settings)
        {
            var actConverter = new ActionsConverter();
            // Like ConvertPre27, this edits the given settings in place and returns the same
            // instance.
            foreach (var rule in settings.Rules)
            {
                var actContainer = new ER.Shared.Settings.CRuleActionsContainer();
                foreach (var action in rule.Actions)
                {
                    if (action is Legacy.ActionForwardMessage)
                    {
                        actContainer.Add(actConverter.Convert(action as Legacy.ActionForwardMessage));
                        continue;
                    }
                    if (action is Legacy.ActionSenderAddressRewrite)
                    {
                        actContainer.Add(actConverter.Convert(action as Legacy.ActionSenderAddressRewrite));
                        continue;
                    }
                    actContainer.Add(action);
                }
                rule.Actions = actContainer;
            }
            return settings;
        }
	}
}

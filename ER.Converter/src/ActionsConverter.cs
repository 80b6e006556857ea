using System;
using System.Linq;
using ER.Shared.Settings;
using Settings.Actions;

namespace ER.Converter
{
    using Legacy = global::Legacy.Actions;
    using LegacyPre27 = global::Legacy.ForwardMessagePre27.Actions;
    using Settings = global::Settings.Actions;

	/// <summary>
	/// Converter class used for converting legacy Actions objects to their current versions
	/// </summary>
	internal class ActionsConverter
	{
		/// <summary>
		/// Method used to convert action forward message from pre-2.7 to 2.7 version
		/// </summary>
		/// <param name="oldAction">action to convert</param>
		/// <returns>2.7 version of action</returns>
		public IRuleActionDesc Convert(LegacyPre27.ActionForwardMessage oldAction)
		{
			// The pre-2.7 action holds addresses as plain strings, so each one is wrapped in a
			// forward-message address object below.
			var newAction = new Settings.ActionForwardMessage2();
			newAction. SubjectTemplate = oldAction.SubjectTemplate;
			newAction.Addresses = new Settings.CAddressesVectorForwardMessage();
			foreach (string addressStr in oldAction.Addresses)
			{
				var newAddress = new Settings.CAddressForwardMessage(addressStr);
				newAction.Addresses.Add(newAddress);
			}
			return newAction;
        }
        /// <summary>
        /// Method used to convert action forward message from to 2.7 version
        /// </summary>
        /// <param name="oldAction">action to convert</param>
        /// <returns>2.7 version of action</returns>
        public IRuleActionDesc Convert(Legacy.ActionForwardMessage oldAction)
        {
            var newAction = new Settings.ActionForwardMessage2();
            newAction.SubjectTemplate = oldAction.SubjectTemplate;
            // The address collection is reused as it stands rather than rebuilt, so old and new
            // action refer to the same addresses.
            newAction.Addresses = oldAction.Addresses;
            return newAction;
        }
        /// <summary>
        /// Method used to convert action sender address rewrite from to 2.10 version
        /// </summary>
        /// <param name="oldAction">action to convert</param>
        /// <returns>2.10 version of action</returns>
        public IRuleActionDesc Convert(Legacy.ActionSenderAddressRewrite oldAction)
        {
            var newAction = new Settings.ActionSenderAddressRewrite2();
            newAction.UseDefaultAddress = oldAction.UseDefaultAddress;
            // The old single default address becomes a mapped rewrite that leaves the display name
            // unchanged and has an empty extra value.
            newAction.DefaultRewrite = new RewriteMapped(oldAction.DefaultAddress, EnumDisplayNameChange.original, string.Empty);
            newAction.Addresses = new RewriteAddresses2();
            RewriteMapped mapped;
            // Each key keeps its old target address and gets the same display-name behaviour as
            // the default rewrite.
            foreach (var pair in oldAction.Addresses)
            {
                mapped = new RewriteMapped(pair.Value, EnumDisplayNameChange.original, string.Empty);
                newAction.Addresses[pair.Key] = mapped;
            }
            return newAction;
        }
	}
}

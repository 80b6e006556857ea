using System;
using System.Collections.Generic;
using ER.Shared.Settings;
using ER.Shared.Settings.Actions;
using Settings.Actions;
using Settings.Actions.RemoveAttachments;

namespace Settings.Security
{
    /// <summary>
    /// Maps a rule action to the right that allows it.
    /// </summary>
    public static class ActionTypeResolver
    {
        /// <summary>
        /// Keys are exact types, so a subclass of a listed action has no entry and Resolve rejects
        /// it. Every new action type needs a line here.
        /// </summary>
        private static readonly Dictionary<Type, RuleActions> s_rights = new Dictionary<Type, RuleActions>
        {
            { typeof(ActionAddAttachment), RuleActions.AddAttachment },
            { typeof(ActionAddRecipients), RuleActions.AddRecipients },
            { typeof(ActionAutoRespond), RuleActions.AutoRespond },
            { typeof(ActionBlockMessage), RuleActions.BlockMessage },
            { typeof(ActionCompressAttachments), RuleActions.CompressAttachments },
            { typeof(ActionForceEmailFormat), RuleActions.ForceEmailFormat },
            { typeof(ActionForwardMessage2), RuleActions.ForwardMessage },
            { typeof(ActionModifySubject), RuleActions.ModifySubject },
            { typeof(ActionRemoveKeyword), RuleActions.RemoveKeyword },
            { typeof(ActionRemoveContent), RuleActions.RemoveSensitiveContent },
            { typeof(ActionRemoveStationery), RuleActions.RemoveThemesAndStationery },
            { typeof(ActionSenderAddressRewrite2), RuleActions.RewriteSenderAddress },
            { typeof(ActionRemoveAttachments), RuleActions.StripDumpAttachments },
            { typeof(ActionApplyInsertDisclaimer), RuleActions.ApplyInsertDisclaimer },
            { typeof(ActionApplyInsertSignature), RuleActions.ApplyInsertSignature },
            { typeof(ActionApplyFullComposition), RuleActions.ApplyFullComposition },
        };

        public static RuleActions Resolve(IRuleActionDesc action)
        {
            RuleActions right;
            // A null action throws NullReferenceException here before the lookup.
            if (!s_rights.TryGetValue(action.GetType(), out right))
            {
                // Throwing means an unlisted action is never given a right by default.
                throw new NotSupportedException(string.Format("Unknown rule action type \"{0}\"", action.GetType().Name));
            }
            return right;
        }
    }
}

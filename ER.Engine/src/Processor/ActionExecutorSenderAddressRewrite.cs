/*
 * Builds a replacement sender for a message from a sender-rewrite action. The sender is first
 * added to the licensed users container. Its SMTP address is then looked up in the action's
 * address map, and the action's default rewrite is used instead when UseDefaultAddress is set. The
 * returned MailActionSetSender carries the new address and a display name that GetDisplayName
 * picks from the entry's DisplayNameChange mode. Outcomes go to the trace item, whose Succeeded
 * flag is set only on the paths that return a sender; a null return means no rewrite.
 */
using System;
using ER.Engine.MessageModel;
using ER.Engine.Common;

namespace ER.Engine.Processor
{
    internal class ActionExecutorSenderAddressRewrite
    {
        /// <summary>
        /// Context, trace and message are fixed by the constructor and read by Proceed.
        /// </summary>
        private CRulesProcessorContext m_context = null;
        private global::Common.Trace.CTraceItemAction m_trace = null;
        private CMessage m_message = null;

        public ActionExecutorSenderAddressRewrite(CRulesProcessorContext context, CMessage message, global::Common.Trace.CTraceItemAction trace)
        {
            m_context = context;
            m_message = message;
            m_trace = trace;
        }

        public MailActionSetSender Proceed(global::Settings.Actions.ActionSenderAddressRewrite2 action)
        {
            // If licence registration fails, the action stops before any lookup and returns null,
            // leaving Succeeded untouched.
            if(!C2Common.Patterns.CSingletonT<CEngineState>.Instance.LicencedUsersContainer.AddUser(m_message.Sender.Address, m_context.AgentLogFile))
            {
                m_trace.LogErrorMessage( string.Format( "Action cannot be performed. Adding '{0}' to licensed users failed.", m_message.Sender.Address ) );
                return null;
            }

            MailActionSetSender actionSetSender = new MailActionSetSender();

            m_context.AgentLogFile.LogInfoMessage("Attempting to Advanced type rewrite sender address.");
            string displayName = null;

            // A map entry for the sender's SMTP address takes precedence over the default rewrite,
            // even when UseDefaultAddress is true.
            if (action.Addresses.TryGetValue(m_message.Sender.Address.SmtpAddress, out global::Settings.Actions.RewriteMapped rewriteMapped))
            {
                displayName = GetDisplayName(rewriteMapped);

                // The new address gets an empty second argument and Unknown address type and
                // location. Both the DisplayNameChange mode and the resolved name are passed along
                // with it.
                actionSetSender.Sender = new EmailAddress(rewriteMapped.Address, "", global::Common.AD.UserAddress.EnumAddressType.Unknown, global::Common.AD.UserAddress.EnumUserLocation.Unknown, false,
                rewriteMapped.DisplayNameChange, displayName);

                m_trace.LogInfoMessage( $"Sender address '{m_message.Sender.Address.SmtpAddress}' rewrite to: '{rewriteMapped.Address}'. DisplayNameChange: '{rewriteMapped.DisplayNameChange}'. DisplayName(action): '{rewriteMapped.DisplayName}'. DisplayName(final): '{displayName}'");
                m_trace.Succeeded = true;
                return actionSetSender;
            }
            else if (action.UseDefaultAddress)
            {
                m_context.AgentLogFile.LogInfoMessage("Attempting to rewrite default sender address.");

                global::Settings.Actions.RewriteMapped defaultRewrite = action.DefaultRewrite;

                displayName = GetDisplayName(defaultRewrite);

                // action.DefaultRewrite is the same object as defaultRewrite, so the address and
                // the display-name settings come from one entry.
                actionSetSender.Sender = new EmailAddress(action.DefaultRewrite.Address, "", global::Common.AD.UserAddress.EnumAddressType.Unknown, global::Common.AD.UserAddress.EnumUserLocation.Unknown, false, 
                    defaultRewrite.DisplayNameChange, displayName);

                m_trace.LogInfoMessage($"Sender address '{m_message.Sender.Address.SmtpAddress}' rewrite to default address: '{defaultRewrite.Address}'. DisplayNameChange: '{defaultRewrite.DisplayNameChange}'. DisplayName: '{defaultRewrite.DisplayName}'. DisplayName(final): '{displayName}'");
                m_trace.Succeeded = true;
                return actionSetSender;
            }
            else
            {
                // With no map entry and no default, the sender stays unchanged and null is
                // returned.
                m_trace.LogErrorMessage($"Sender address '{m_message.Sender.Address.SmtpAddress}' not found in addresses collection");
                return null;
            }
        }

        /// <summary>
        /// For the original mode and any unlisted mode this returns null, and for empty it returns
        /// an empty string. Custom returns the configured DisplayName, and rewritten looks the name
        /// up.
        /// </summary>
        private string GetDisplayName(global::Settings.Actions.RewriteMapped rewrite)
        {
            switch (rewrite.DisplayNameChange)
            {
                case global::Settings.Actions.EnumDisplayNameChange.rewritten:

                    // A UserFinder lookup of the target address supplies the name; if it fails,
                    // the configured DisplayName is used instead.
                    var userFinder = new UserFinder();
                    if (userFinder.CreateFromEmailAddress(rewrite.Address))
                    {
                        return userFinder.UserDisplayName;
                    }
                    else
                    {
                        return rewrite.DisplayName;
                    }
                case global::Settings.Actions.EnumDisplayNameChange.original:
                    return null;
                case global::Settings.Actions.EnumDisplayNameChange.empty:
                    return string.Empty;
                case global::Settings.Actions.EnumDisplayNameChange.custom:
                    return rewrite.DisplayName;
                default:
                    return null;
            }
        }
    }
}

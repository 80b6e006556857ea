/*
 * Reports whether any rule in a list uses the unsubscribe mechanism. A rule counts if it puts an
 * unsubscribe-link placeholder into a composed message, or if it filters on the user blacklist in
 * its conditions or exceptions.
 */
using ER.Shared.Placeholders;
using ER.Shared.Settings;
using ER.Shared.Settings.Actions;
using ER.Shared.Settings.Disclaimers;

using System.Linq;
using System.Collections.Generic;

using Settings.Filters;


namespace ER.Engine
{
    internal class CRulesUtils
    {
        /// <summary>
        /// Returns true at the first rule that matches: a message-composition action whose HTML,
        /// RTF or plain-text layout holds a PlaceholderUnsubscribeLink, or a
        /// FilterUserBelongsToBlacklist among its conditions or exceptions. An empty list returns
        /// false.
        /// </summary>
        public static bool IsUnsubscribeMechanismUsed(IList<IRule> rules)
        {
            foreach (IRule rule in rules)
            {

                IEnumerable<ActionApplyMessageComposition> actionsMsgComposition = rule.Actions.OfType<ActionApplyMessageComposition>();

                foreach (ActionApplyMessageComposition action in actionsMsgComposition)
                {
                    CompositionLayoutsContainer compositionLayout = action.CompositionLayout;

                    if (compositionLayout.Html.Placeholders.Where(placeholder => placeholder is PlaceholderUnsubscribeLink).FirstOrDefault() != null)
                        return true;

                    if (compositionLayout.Rtf.Placeholders.Where(placeholder => placeholder is PlaceholderUnsubscribeLink).FirstOrDefault() != null)
                        return true;

                    if (compositionLayout.PureText.Placeholders.Where(placeholder => placeholder is PlaceholderUnsubscribeLink).FirstOrDefault() != null)
                        return true;
                }

                // Conditions and exceptions are null-checked before they are searched.
                if (rule.Conditions != null && rule.Conditions.OfType<FilterUserBelongsToBlacklist>().FirstOrDefault() != null)
                    return true;


                if (rule.Exceptions != null && rule.Exceptions.OfType<FilterUserBelongsToBlacklist>().FirstOrDefault() != null)
                    return true;
            }

            return false;
        }

    }
}

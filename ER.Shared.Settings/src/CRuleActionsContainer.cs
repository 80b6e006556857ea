/*
 * List of a rule's actions that passes its dirty indicator to every action able to host one. This
 * happens on Add and whenever the indicator is replaced. The list marks itself dirty on Add and on
 * Remove.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ER.Shared.Settings
{
    /// <summary>
    /// The actions of a rule, in the order they run. Adding or removing one marks the rule dirty,
    /// and the actions share the container's dirty indicator.
    /// </summary>
    [CollectionDataContract(Name = "ActionCollection", Namespace = "http://www.calnelia.com")]
    public class CRuleActionsContainer : List<IRuleActionDesc>
    {
        [System.NonSerialized]
        private Common.CDirtyIndicator m_dirtyIndicator;

        /// <summary>
        /// The 'new' keyword hides List.Add, so a call made through List&lt;T&gt; or IList skips
        /// the sharing and the marking.
        /// </summary>
        public new void Add(IRuleActionDesc action)
        {
            base.Add(action);
            ShareIndicator(action);
            MarkDirty();
        }

        public new bool Remove(IRuleActionDesc action)
        {
            MarkDirty();
            return base.Remove(action);
        }

        public Common.CDirtyIndicator DirtyIndicator
        {
            get { return m_dirtyIndicator; }
            set
            {
                m_dirtyIndicator = value;
                // Actions already in the list take the new indicator too, including those added
                // before one was set.
                ForEach(ShareIndicator);
            }
        }

        private void ShareIndicator(IRuleActionDesc action)
        {
            Common.IDirtyIndicatorHost host = action as Common.IDirtyIndicatorHost;
            // An action that doesn't host an indicator is skipped, and so is every action while
            // the container has no indicator yet.
            if (host != null && m_dirtyIndicator != null)
            {
                host.DirtyIndicator = m_dirtyIndicator;
            }
        }

        private void MarkDirty()
        {
            if (m_dirtyIndicator != null)
            {
                m_dirtyIndicator.IsDirty = true;
            }
        }
    }
}

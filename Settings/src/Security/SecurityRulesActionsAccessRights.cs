/*
 * Data-contract rights for rule actions: create, edit and delete flags plus a RuleActions bit set.
 * Every setter first flags the attached Common.CDirtyIndicator, when there is one, and then stores
 * the value, so the owner can tell that unsaved changes exist. Reads never touch the indicator.
 */
using System.Runtime.Serialization;

namespace Settings.Security
{
    /// <summary>
    /// represents rights for editing rule actions (Block Message, Copy, Forward etc.)
    /// </summary>
    /// <remarks>Personalized rights are not supported, since editing action requires creation/editing/deletion of rule condition</remarks>
    [DataContract(Namespace = "http://www.calnelia.com")]
    public class SecurityRulesActionsAccessRights : Common.IDirtyIndicatorHost
    {
        /// <summary>
        /// All three flags start false and the action set starts at 0, so a fresh instance grants
        /// nothing.
        /// </summary>
        bool m_bCanCreate = false;
        bool m_bCanEdit = false;
        bool m_bCanDelete = false;
        RuleActions m_ruleActions;

        /// <summary>
        /// SecurityRulesEditRights assigns its own indicator here so both objects report into one;
        /// null turns change tracking off.
        /// </summary>
        public Common.CDirtyIndicator DirtyIndicator {get;set;}
        /// <summary>
        /// Leaves DirtyIndicator null, so setters flag nothing until an indicator is assigned.
        /// </summary>
        protected SecurityRulesActionsAccessRights() 
        { 
        }

        public SecurityRulesActionsAccessRights(Common.CDirtyIndicator dirtyIndicator)
        {
            this.DirtyIndicator = dirtyIndicator;
        }

        [DataMember]
        public bool CanCreate 
        {
            get { return m_bCanCreate; }
            // Flags the indicator even when the new value equals the old one.
            set 
            {
                if (DirtyIndicator != null)
                    DirtyIndicator.IsDirty = true;
                m_bCanCreate = value; 
            }
        }

        [DataMember]
        public bool CanEdit 
        {
            get { return m_bCanEdit; }
            set 
            { 
                if (DirtyIndicator != null)
                    DirtyIndicator.IsDirty = true;
                m_bCanEdit = value;
            }
        }

        [DataMember]
        public bool CanDelete 
        {
            get { return m_bCanDelete;}
            set 
            { 
                if (DirtyIndicator != null)
                    DirtyIndicator.IsDirty = true;
                m_bCanDelete = value; 
            }
        }

        [DataMember]
        public RuleActions Actions
        {
            get { return m_ruleActions; }
            set 
            { 
                if (DirtyIndicator != null)
                    DirtyIndicator.IsDirty = true;
                m_ruleActions = value; 
            }
        }

    }
}

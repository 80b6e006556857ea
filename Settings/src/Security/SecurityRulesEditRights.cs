/*
 * Data-contract rights for editing rules: managing existing rules, changing conditions and
 * options, and a nested SecurityRulesActionsAccessRights. This object and its nested action rights
 * share one Common.CDirtyIndicator. Assigning either DirtyIndicator or RulesActionsRights pushes
 * the current indicator into the nested object. Each setter flags the indicator before it stores
 * the value.
 */
using System;
using System.Runtime.Serialization;

namespace Settings.Security
{ 
    [DataContract(Namespace = "http://www.calnelia.com")]
    public class SecurityRulesEditRights : Common.IDirtyIndicatorHost
    {
        bool m_bManageRules = false;
        bool m_bChangeRulesConditions = false;
        bool m_bChangeRulesOptions = false;

        SecurityRulesActionsAccessRights m_rulesActionsAccessRights;

        /// <summary>
        /// Has no DataMember, so the data contract leaves it out. Field initializers do not run
        /// when DataContractSerializer creates an instance, so after deserialization this is null
        /// until it is assigned.
        /// </summary>
        [NonSerialized]Common.CDirtyIndicator m_dirtyIndicator = new Common.CDirtyIndicator();

        public Common.CDirtyIndicator DirtyIndicator 
        {
            get{return m_dirtyIndicator;}
            // Hands the new indicator to the nested action rights so changes there flag the same
            // indicator; null turns tracking off for both.
            set
            {
                m_dirtyIndicator = value;
                if (m_rulesActionsAccessRights != null)
                    m_rulesActionsAccessRights.DirtyIndicator = value;
            }
        }

        [DataMember]
        public bool ManageExistingRules 
        { 
            get{return m_bManageRules;} 
            set
            {
                if(m_dirtyIndicator != null)
                    m_dirtyIndicator.IsDirty = true;
                m_bManageRules = value;
            }
        }

        [DataMember]
        public bool ChangeRulesConditions
        {
            get { return m_bChangeRulesConditions; }
            set
            {
                if (m_dirtyIndicator != null)
                    m_dirtyIndicator.IsDirty = true;
                m_bChangeRulesConditions = value;
            }
        }

        [DataMember]
        public bool ChangeRulesOptions
        {
            get { return m_bChangeRulesOptions;}
            set
            {
                if (m_dirtyIndicator != null)
                    m_dirtyIndicator.IsDirty = true;
                m_bChangeRulesOptions = value; 
            }
        }

        [DataMember]
        public SecurityRulesActionsAccessRights RulesActionsRights
        {
            get { return m_rulesActionsAccessRights; }
            // Flags the current indicator, then gives the new nested object that same indicator,
            // so its own setters report to this object's indicator.
            set 
            {
                if (m_dirtyIndicator != null)
                    m_dirtyIndicator.IsDirty = true;
                m_rulesActionsAccessRights = value;
                m_rulesActionsAccessRights.DirtyIndicator = DirtyIndicator;
            }
        }

        /// <summary>
        /// The field initializer has already created an indicator, so the nested rights share it.
        /// Assigning RulesActionsRights flags that indicator, so the new instance starts dirty.
        /// </summary>
        protected SecurityRulesEditRights()
        {
            RulesActionsRights = new SecurityRulesActionsAccessRights(DirtyIndicator);
        }
        
        /// <summary>
        /// The indicator is set before the nested rights are created, so the RulesActionsRights
        /// setter flags it. With a non-null indicator, a newly built instance therefore starts
        /// dirty.
        /// </summary>
        public SecurityRulesEditRights(Common.CDirtyIndicator dirtyIndicator)
        {
            DirtyIndicator = dirtyIndicator;
            RulesActionsRights = new SecurityRulesActionsAccessRights(dirtyIndicator);
        }
    }


}

using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Settings.Security.Deprecated
{
    //
    // Class RuleAccessRights. Contains security access rights for a rule
    //
    [DataContract(Namespace = "http://www.calnelia.com")]
    public class RuleAccessRights
    {
        //
        // Constructor
        //
        public RuleAccessRights( string id )
        {
            m_id = id;
        }

        //
        // RuleID property
        //
        [DataMember]
        public string RuleID
        {
            get
            {
                return m_id;
            }
            set
            {
                m_id = value;
            }
        }
        private string m_id;

        //
        // Inherit property. Specifies weather accesss rights should be inherited
        //
        [DataMember]
        public bool Inherit
        {
            get
            {
                return m_bInherit;
            }
            set
            {
                m_bInherit = value;
            }
        }
        /// <summary>
        /// All flags start true, so a newly created entry allows everything until it is changed.
        /// </summary>
        private bool m_bInherit = true;

        //
        // Visible property. Specifies weather this rule should be visible for users.
        //
        [DataMember]
        public bool Visible
        {
            get
            {
                return m_bVisible;
            }
            set
            {
                m_bVisible = value;
            }
        }
        private bool m_bVisible = true;

        //
        // CanEdit property. Specifies weather this rule can be edited by user
        //
        [DataMember]
        public bool CanEdit
        {
            get
            {
                return m_bCanEdit;
            }
            set
            {
                m_bCanEdit = value;
            }
        }
        private bool m_bCanEdit = true;

        //
        // CanDelete property. Specifies weather this rule can be deleted by user
        //
        [DataMember]
        public bool CanDelete
        {
            get
            {
                return m_bCanDelete;
            }
            set
            {
                m_bCanDelete = value;
            }
        }
        private bool m_bCanDelete = true;
    }

    //
    // Class RulesAccessControlList. Stores access rights of rules for different security roles
    //
    [CollectionDataContract(Namespace = "http://www.calnelia.com")]
    public class RulesAccessControlList : System.Collections.Generic.IEnumerable<RuleAccessRights>
    {
        //
        // Constructor
        //
        public RulesAccessControlList()
        {
        }

        //
        // Add
        // Method allows to set access rights of a rule
        //
        public void Add(RuleAccessRights rights)
        {
            // A duplicate RuleID throws, because keys are unique and compared without case.
            m_data.Add(rights.RuleID, rights);
        }

        //
        // GetRuleRights
        // Returns object representing access rights to a rule.
        //
        public RuleAccessRights GetRuleRights(string id)
        {
            RuleAccessRights rights = FindRuleRights(id);
            if (null != rights)
                return rights;

            //create new
            rights = new RuleAccessRights(id);
            // Lookup adds an entry as a side effect, so merely reading rights makes the list grow.
            m_data.Add(id, rights);
            return rights;
        }
        RuleAccessRights FindRuleRights(string id)
        {
            RuleAccessRights rights = null;
            m_data.TryGetValue(id, out rights);
            return rights;
        }

        //
        // RemoveOrphanedRights
        // Method removes access control rights to rules that does not exist in the setup
        // RuleLists should be provided to make a test
        //
        public void RemoveOrphanedRights(System.Collections.Generic.IEnumerable<ER.Shared.Settings.IRule> listRules)
        {
            // Matching is case-insensitive to agree with the m_data keys; duplicate IDs in
            // listRules throw.
            Dictionary<string, int> ruleIDs = new Dictionary<string, int>(StringComparer.InvariantCultureIgnoreCase);
            foreach (var rule in listRules)
                ruleIDs.Add(rule.ID, 0);

            //check each rights
            List<string> IDsToRemove = new List<string>();

            // IDs are collected first because removing from a Dictionary while walking its Keys
            // throws.
            foreach (var ruleID in m_data.Keys)
            {
                if (!ruleIDs.ContainsKey(ruleID))
                    IDsToRemove.Add(ruleID);
            }

            foreach (var ruleID in IDsToRemove)
            {
                m_data.Remove(ruleID);
            }
        }

        #region IEnumerable<RuleAccessRights> Members

        //
        // GetEnumerator
        //
        public IEnumerator<RuleAccessRights> GetEnumerator()
        {
            return m_data.Values.GetEnumerator();
        }

        #endregion

        #region IEnumerable Members
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return m_data.Values.GetEnumerator();
        }
        #endregion

        //helper    
        private Dictionary<string, RuleAccessRights> m_data
            = new Dictionary<string, RuleAccessRights>(StringComparer.InvariantCultureIgnoreCase);
    }
}

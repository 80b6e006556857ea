/*
 * Data-contract set of access rights: a security-management flag, default create, visible, edit
 * and delete rights, and per-rule overrides held in a RulesAccessControlList. The three
 * GetEffectiveRight methods share one lookup. Each starts from the matching default and replaces
 * it with the per-rule value only when the list has an entry for the rule ID and that entry does
 * not inherit.
 */
using System.Xml.Serialization;
using System.Runtime.Serialization;
using Common;

namespace Settings.Security.Deprecated
{
    [DataContract(Namespace = "http://www.calnelia.com")]
    public class UserAccessRights
    {
        [DataMember]
        public bool CanManageSecurity {get;set;}
        [DataMember]
        public RulesAccessControlList CustomRulesRights {get;set;}

        /// <summary>
        /// A new instance grants every default right and starts with an empty override list, so
        /// effective rights equal the defaults until entries are added.
        /// </summary>
        public UserAccessRights()
        {
            CustomRulesRights = new RulesAccessControlList();
            DefaultCreate = true;
            DefaultVisible = true;
            DefaultEdit = true;
            DefaultDelete = true;
        }
        
        [DataMember]
        public bool DefaultCreate { get; set; }
        [DataMember]
        public bool DefaultVisible { get; set; }
        [DataMember]
        public bool DefaultEdit { get; set; }
        [DataMember]
        public bool DefaultDelete { get; set; }

        #region GetEffectiveRight..Rule..(..)

        /// <summary>
        /// Example: with DefaultVisible true, an entry for the rule with Inherit false and Visible
        /// false gives false. If that entry has Inherit true, if there is no entry, or if the list
        /// is null, the result is true.
        /// </summary>
        public bool GetEffectiveRightRuleVisible(string strRuleID)
        {
            bool bIsVisible = DefaultVisible;
            RulesAccessControlList customAccess = CustomRulesRights;
            if (customAccess != null)
            {
                RuleAccessRights ruleAccessRights = customAccess.GetRuleRights(strRuleID);                
                if (ruleAccessRights != null)
                {
                    if (!ruleAccessRights.Inherit)
                        bIsVisible = ruleAccessRights.Visible;
                }
            }
            return bIsVisible;
        }

        /// <summary>
        /// Same lookup as GetEffectiveRightRuleVisible, taking CanEdit from a non-inheriting entry
        /// and DefaultEdit otherwise.
        /// </summary>
        public bool GetEffectiveRightRuleEdit(string strRuleID)
        {
            bool bCanEdit = DefaultEdit;
            RulesAccessControlList customAccess = CustomRulesRights;
            if (customAccess != null)
            {
                RuleAccessRights ruleAccessRights = customAccess.GetRuleRights(strRuleID);                
                if (ruleAccessRights != null)
                {
                    if (!ruleAccessRights.Inherit)
                        bCanEdit = ruleAccessRights.CanEdit;
                }
            }
            return bCanEdit;
        }

        /// <summary>
        /// Same lookup again, taking CanDelete from a non-inheriting entry and DefaultDelete
        /// otherwise.
        /// </summary>
        public bool GetEffectiveRightRuleDelete(string strRuleID)
        {
            bool bCanDelete = DefaultDelete;
            RulesAccessControlList customAccess = CustomRulesRights;
            if (customAccess != null)
            {
                RuleAccessRights ruleAccessRights = customAccess.GetRuleRights(strRuleID);                
                if (ruleAccessRights != null)
                {
                    if (!ruleAccessRights.Inherit)
                        bCanDelete = ruleAccessRights.CanDelete;
                }
            }
            return bCanDelete;
        }

        #endregion

    }
}

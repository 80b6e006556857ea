using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Settings.Security
{
    //
    // Class SecurityRoleAccessRights. Contains access rights of a security role
    //
    [DataContract(Namespace = "http://www.calnelia.com")]
    public class SecurityRoleAccessRights : Common.IDirtyIndicatorHost
    {
        //
        // Constructor
        //
        protected SecurityRoleAccessRights()
        {
            //init aside complex properties
            EditRulesDetails = new SecurityRulesEditRights(DirtyIndicator);
            // The parameterless constructor runs before DirtyIndicator is set, so child objects
            // get a null indicator here; the DirtyIndicator setter passes it down later.
            RulesRights = new SecurityRuleAccessRightsList(DirtyIndicator);
        }

        //
        // Constructor
        //
        public SecurityRoleAccessRights(Common.CDirtyIndicator dirtyIndicator)
        {
            // Set before the children are built, so they share this indicator from the start.
            DirtyIndicator = dirtyIndicator;
            //init aside complex properties
            EditRulesDetails = new SecurityRulesEditRights(dirtyIndicator);
            RulesRights = new SecurityRuleAccessRightsList( dirtyIndicator );
        }

        //
        // DirtyIndicator
        //
        public Common.CDirtyIndicator DirtyIndicator
        {
            get { return m_dirtyIndicator; }
            // Passes the indicator down so edits to nested rights also mark the owner dirty.
            set
            {
                m_dirtyIndicator = value;

                if (m_rulesEditRights != null)
                    m_rulesEditRights.DirtyIndicator = value;

                if (m_rulesAccessRights != null)
                    m_rulesAccessRights.DirtyIndicator = value;
            }
        }
        /// <summary>
        /// Not serialized, so after deserialization the indicator is null until the host sets it.
        /// </summary>
        [NonSerialized]private Common.CDirtyIndicator m_dirtyIndicator;

        //
        // AdminRights property. True if ther's a right to modify settings
        //
        [DataMember]
        public bool AdminRights
        {
            get
            {
                return m_rightAdmin;
            }
            set
            {
                // Any assignment marks the object dirty, even when the value does not change.
                if (null != DirtyIndicator)
                    DirtyIndicator.IsDirty = true;

                m_rightAdmin = value;
            }
        }
        private bool m_rightAdmin;

        //
        // ManageAccessRights property. True if ther's a right to modify rules
        // access control list
        //
        [DataMember]
        public bool ManageAccessRights
        {
            get
            {
                return m_rightManageAccessRights;
            }
            set
            {
                if (null != DirtyIndicator)
                    DirtyIndicator.IsDirty = true;

                m_rightManageAccessRights = value;
            }
        }
        private bool m_rightManageAccessRights;

        //
        // ManageTemplateLibrary property.
        // True if current user has right to add new templates to library.
        // If false, user still can add template to library, but library content
        // will have no effect on program actions.
        //
        [DataMember]
        public bool ManageTemplateLibrary
        {
            get
            {
                return m_rightManageTemplateLibrary;
            }
            set
            {
                if (null != DirtyIndicator)
                    DirtyIndicator.IsDirty = true;

                m_rightManageTemplateLibrary = value;
            }
        }
        private bool m_rightManageTemplateLibrary;

        //
        // CreateRules property.
        // True if current user has right to create new rules
        //
        [DataMember]
        public bool CreateRules
        {
            get
            {
                return m_rightCreateRules;
            }

            set
            {
                if (null != DirtyIndicator)
                    DirtyIndicator.IsDirty = true;

                m_rightCreateRules = value;
            }
        }
        private bool m_rightCreateRules;

        //
        // ViewNewRules
        // True if current user has right to view rules created by another user,
        // false if access can be customized rule-by-rule.
        //
        [DataMember]
        public bool ViewNewRules
        {
            get
            {
                return m_rightViewNewRules;
            }

            set
            {
                if (null != DirtyIndicator)
                    DirtyIndicator.IsDirty = true;

                m_rightViewNewRules = value;
            }
        }
        private bool m_rightViewNewRules;

        //
        // EditNewRules
        //
        [DataMember]
        public bool EditNewRules
        {
            get
            {
                return m_rightEditNiewRules;
            }

            set
            {
                if (null != DirtyIndicator)
                    DirtyIndicator.IsDirty = true;

                m_rightEditNiewRules = value;
            }
        }
        private bool m_rightEditNiewRules;

        //
        // EditRulesDetails property.
        // Returns configuration of rights to edit different sections of rule
        //
        [DataMember]
        public SecurityRulesEditRights EditRulesDetails
        {
            get
            {
                return m_rulesEditRights;
            }

            set
            {
                if (null != DirtyIndicator)
                    DirtyIndicator.IsDirty = true;

                m_rulesEditRights = value;
                // A null value throws here, unlike the RulesRights setter which checks for null.
                m_rulesEditRights.DirtyIndicator = DirtyIndicator;
            }
        }
        private SecurityRulesEditRights m_rulesEditRights;

        //
        // DeleteNewRules
        //
        [DataMember]
        public bool DeleteNewRules
        {
            get
            {
                return m_rightDeleteNewRules;
            }

            set
            {
                if (null != DirtyIndicator)
                    DirtyIndicator.IsDirty = true;

                m_rightDeleteNewRules = value;
            }
        }
        private bool m_rightDeleteNewRules;

        //
        // RulesRights property. Returns object representing user rights
        // to edit rights of individual rules
        //
        [DataMember]
        public SecurityRuleAccessRightsList RulesRights
        {
            get
            {
                return m_rulesAccessRights;
            }

            set
            {
                if (null != DirtyIndicator)
                    DirtyIndicator.IsDirty = true;

                m_rulesAccessRights = value;
                if (m_rulesAccessRights != null)
                    m_rulesAccessRights.DirtyIndicator = DirtyIndicator;
            }
        }
        private SecurityRuleAccessRightsList m_rulesAccessRights;

        //
        // DeleteRuleRights
        //
        public void DeleteRuleRights(string strRuleId)
        {
            // Only this role's entry for the rule is removed; after that, the global "new rules"
            // rights apply to the rule.
            RulesRights.Remove( strRuleId );
        }

        //
        // GetEffectiveRightRuleVisible
        //
        public bool GetEffectiveRightRuleVisible( string strRuleId )
        {
            // As in the edit and delete checks, a rule entry overrides ViewNewRules rather than
            // being combined with it.
            SecurityRuleAccessRights roleRights = RulesRights.Find(strRuleId);
            if (null == roleRights)
                return ViewNewRules;		//no rights defined, return gloabal

            return roleRights.IsVisible;
        }

        //
        // GetEffectiveRightRuleEdit
        //
        public bool GetEffectiveRightRuleEdit(string strRuleId)
        {
            SecurityRuleAccessRights roleRights = RulesRights.Find(strRuleId);
            if (null == roleRights)
                return EditNewRules;		//no rights defined, return gloabal

            // A rule entry replaces EditNewRules, as it does in the section checks below.
            return roleRights.CanEdit;
        }

        //
        // GetEffectiveRightRuleDelete
        //
        public bool GetEffectiveRightRuleDelete(string strRuleId)
        {
            SecurityRuleAccessRights roleRights = RulesRights.Find(strRuleId);
            if (null == roleRights)
                return DeleteNewRules;		//no rights defined, return gloabal

            return roleRights.CanDelete;
        }

        //
        // CanEditRulesOverview
        //
        public bool CanEditRulesOverview( string strRuleId )
        {
            SecurityRuleAccessRights roleRights = RulesRights.Find(strRuleId);

            // With no rule entry only EditNewRules counts, and the detail right below is not
            // checked.
            if (null == roleRights)
                return EditNewRules;		//no rights defined, return gloabal

            if (!roleRights.CanEdit)
                return false;				//cannot edit

            return EditRulesDetails.ManageExistingRules;
        }

        //
        // CanEditRulesConditions
        //
        public bool CanEditRulesConditions(string strRuleId)
        {
            SecurityRuleAccessRights roleRights = RulesRights.Find(strRuleId);

            if (null == roleRights)
                return EditNewRules;		//no rights defined, return gloabal

            if (!roleRights.CanEdit)
                return false;				//cannot edit

            return EditRulesDetails.ChangeRulesConditions;
        }

        //
        // CanEditRulesOptions
        //
        public bool CanEditRulesOptions(string strRuleId)
        {
            SecurityRuleAccessRights roleRights = RulesRights.Find(strRuleId);

            if (null == roleRights)
                return EditNewRules;		//no rights defined, return gloabal

            if (!roleRights.CanEdit)
                return false;				//cannot edit

            return EditRulesDetails.ChangeRulesOptions;
        }

        //
        // CanEditRulesActions
        //
        public bool CanEditRulesActions(string strRuleId)
        {
            SecurityRuleAccessRights roleRights = RulesRights.Find(strRuleId);

            if (null == roleRights)
                return EditNewRules;		//no rights defined, return gloabal

            if (!roleRights.CanEdit)
                return false;				//cannot edit

            return EditRulesDetails.RulesActionsRights.CanEdit;
        }

        //
        // CanCreateRulesActions
        //
        public bool CanCreateRulesActions(string strRuleId)
        {
            SecurityRuleAccessRights roleRights = RulesRights.Find(strRuleId);

            if (null == roleRights)
                return EditNewRules;		//no rights defined, return gloabal

            if (!roleRights.CanEdit)
                return false;				//cannot edit

            return EditRulesDetails.RulesActionsRights.CanCreate;
        }

        //
        // CanDeleteRulesActions
        //
        public bool CanDeleteRulesActions(string strRuleId)
        {
            SecurityRuleAccessRights roleRights = RulesRights.Find(strRuleId);

            if (null == roleRights)
                return EditNewRules;		//no rights defined, return gloabal

            if (!roleRights.CanEdit)
                return false;				//cannot edit

            return EditRulesDetails.RulesActionsRights.CanDelete;
        }

        //
        // CanEditRulesAction
        //
        public bool CanEditRulesAction(string strRuleId, RuleActions actionType)
        {
            SecurityRuleAccessRights roleRights = RulesRights.Find(strRuleId);

            if (null == roleRights)
                return EditNewRules;		//no rights defined, return gloabal

            if (!roleRights.CanEdit)
                return false;				//cannot edit

            // Every bit of actionType must be present in the allowed Actions mask.
            return ((EditRulesDetails.RulesActionsRights.CanEdit) &&
                   ((EditRulesDetails.RulesActionsRights.Actions & actionType) == actionType));
        }

        //
        // CanCreateRulesAction
        //
        public bool CanCreateRulesAction(string strRuleId, RuleActions actionType)
        {
            SecurityRuleAccessRights roleRights = RulesRights.Find(strRuleId);

            if (null == roleRights)
                return EditNewRules;		//no rights defined, return gloabal

            if (!roleRights.CanEdit)
                return false;				//cannot edit

            // Creating an action also needs the general action edit right, not only CanCreate.
            return (EditRulesDetails.RulesActionsRights.CanEdit &&
                    EditRulesDetails.RulesActionsRights.CanCreate &&
                    ((EditRulesDetails.RulesActionsRights.Actions & actionType) == actionType));
        }

        //
        // CanDeleteRulesAction
        //
        public bool CanDeleteRulesAction(string strRuleId, RuleActions actionType)
        {
            SecurityRuleAccessRights roleRights = RulesRights.Find(strRuleId);

            if (null == roleRights)
                return EditNewRules;		//no rights defined, return gloabal

            if (!roleRights.CanEdit)
                return false;				//cannot edit

            // Deleting an action also needs the general action edit right, not only CanDelete.
            return (EditRulesDetails.RulesActionsRights.CanEdit &&
                    EditRulesDetails.RulesActionsRights.CanDelete &&
                    ((EditRulesDetails.RulesActionsRights.Actions & actionType) == actionType));
        }
    }
}

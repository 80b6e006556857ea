/*
 * Serializable per-rule permissions consisting of a rule ID plus visible, edit and delete flags.
 * Each setter flags the attached CDirtyIndicator before storing, even when the value does not
 * change, so the owning role sees the edit.
 */
using System;
using System.Runtime.Serialization;
using Common;

namespace Settings.Security
{
    [DataContract(Namespace = "http://www.calnelia.com")]
    public class SecurityRuleAccessRights : IDirtyIndicatorHost
    {
        /// <summary>
        /// The three booleans default to false, so a fresh entry grants no rights.
        /// </summary>
        private String m_strId;
        private Boolean m_bCanEdit;
        private Boolean m_bCanDelete;
        private Boolean m_bIsVisible;

        /// <summary>
        /// The indicator is not a data member; SecurityRuleAccessRightsList.Add attaches it.
        /// Properties set in an object initializer before Add therefore flag nothing, and the Add
        /// call raises the flag instead.
        /// </summary>
        public CDirtyIndicator DirtyIndicator { get; set; }

        [DataMember]
        public String RuleId
        {
            get { return m_strId; }
            set
            {
                // The same flag-then-store pattern repeats in every setter below.
                if (DirtyIndicator != null)
                {
                    DirtyIndicator.IsDirty = true;
                }
                m_strId = value;
            }
        }

        [DataMember]
        public Boolean CanEdit
        {
            get { return m_bCanEdit; }
            set
            {
                if (DirtyIndicator != null)
                {
                    DirtyIndicator.IsDirty = true;
                }
                m_bCanEdit = value;
            }
        }

        [DataMember]
        public Boolean CanDelete
        {
            get { return m_bCanDelete; }
            set
            {
                if (DirtyIndicator != null)
                {
                    DirtyIndicator.IsDirty = true;
                }
                m_bCanDelete = value;
            }
        }

        [DataMember]
        public Boolean IsVisible
        {
            get { return m_bIsVisible; }
            set
            {
                if (DirtyIndicator != null)
                {
                    DirtyIndicator.IsDirty = true;
                }
                m_bIsVisible = value;
            }
        }
    }
}

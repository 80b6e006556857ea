/*
 * Serializable security role made of an ID, name, description, member list and access rights, with
 * one shared CDirtyIndicator that every setter and the child collections flag when something
 * changes. Setting DirtyIndicator, or assigning Members or AccessRights, pushes that same
 * indicator down, so edits anywhere in the role report to one place. AddRuleRights grants per-rule
 * rights: full rights if this role created the rule, otherwise the AccessRights defaults for new
 * rules. CalculateContentHash serializes the role and stores an MD5 digest of that XML in
 * ContentHash.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Xml;
using System.Runtime.Serialization;
using Common;

namespace Settings.Security
{
    [DataContract(Namespace = "http://www.calnelia.com")]
    [KnownType(typeof(SecurityUser))]
    [KnownType(typeof(SecurityGroup))]
    [KnownType(typeof(SecurityExternalUser))]
    public class SecurityRole : ISyncItem
    {
        /// <summary>
        /// These fields stay null until set. The parameterless constructor assigns only ID, so
        /// Members and AccessRights remain null unless the two-argument constructor or their
        /// setters supply them.
        /// </summary>
        private String m_strId = null;
        private String m_strName = null;
        private String m_strDescription = null;
        private SecurityRoleMemberList m_members = null;
        private SecurityRoleAccessRights m_accessRights = null;

        [DataMember(Name="Id")]
        public String ID
        {
            get { return m_strId; }
            set
            {
                // The flag is raised before the value is stored, even when the new value equals
                // the old one. The null check covers roles built by DataContractSerializer, which
                // skips field initializers and so leaves the indicator null.
                if (m_dirtyIndicator != null)
                {
                    m_dirtyIndicator.IsDirty = true;
                }

                m_strId = value;
            }
        }

        [DataMember]
        public String Name
        {
            get { return m_strName; }
            set
            {
                if (m_dirtyIndicator != null)
                {
                    m_dirtyIndicator.IsDirty = true;
                }

                m_strName = value;
            }
        }

        [DataMember]
        public String Description
        {
            get { return m_strDescription; }
            set
            {
                if (m_dirtyIndicator != null)
                {
                    m_dirtyIndicator.IsDirty = true;
                }

                m_strDescription = value;
            }
        }

        [DataMember]
        public SecurityRoleMemberList Members
        {
            get { return m_members; }
            set
            {
                if (m_dirtyIndicator != null)
                {
                    m_dirtyIndicator.IsDirty = true;
                }

                m_members = value;
                // Hands the role's indicator to the new list, so Add and Remove on it flag this
                // role.
                m_members.DirtyIndicator = DirtyIndicator;
            }
        }

        [DataMember]
        public SecurityRoleAccessRights AccessRights
        {
            get { return m_accessRights; }
            set
            {
                if (m_dirtyIndicator != null)
                {
                    m_dirtyIndicator.IsDirty = true;
                }

                m_accessRights = value;
                m_accessRights.DirtyIndicator = DirtyIndicator;
            }
        }
        /// <summary>
        /// Replacing the indicator cascades it to Members and AccessRights when they exist, keeping
        /// one indicator for the whole role. Setting it does not itself mark anything dirty.
        /// </summary>
        public CDirtyIndicator DirtyIndicator
        {
            get { return m_dirtyIndicator; }
            set
            {
                m_dirtyIndicator = value;
                if (m_members != null)
                {
                    m_members.DirtyIndicator = value;
                }
                if (m_accessRights != null)
                {
                    m_accessRights.DirtyIndicator = value;
                }
            }
        }

        [DataMember]
        public String ContentHash
        {
            get { return m_strContentHash; }
            // Unlike the other setters, this one does not flag the indicator, so storing a hash
            // does not count as a change.
            set
            {
                m_strContentHash = value;
            }
        }

        private String m_strContentHash = String.Empty;
        /// <summary>
        /// The field is not a data member and is never written out. After deserialization it is
        /// null until DirtyIndicator is set.
        /// </summary>
        [NonSerialized]
        private CDirtyIndicator m_dirtyIndicator = new CDirtyIndicator();

        public SecurityRole()
        {
            // ID goes through its setter, so the new indicator is already flagged when
            // construction ends. Each role gets a fresh GUID string.
            ID = Guid.NewGuid().ToString();
        }

        public SecurityRole(String strName, String strDescription)
            : this()
        {
            Name = strName;
            Description = strDescription;
            // Both children are built with the role's indicator, and the setters then assign it to
            // them again.
            AccessRights = new SecurityRoleAccessRights(m_dirtyIndicator);
            Members = new SecurityRoleMemberList(m_dirtyIndicator);
        }

        public void AddRuleRights(RuleDesc rule)
        {
            C2Common.Ensure.ParamNotNull(rule, "rule");

            // Passes the rule's creator role as the owner, so a rule this role created receives
            // full rights.
            AddRuleRights(rule.ID, rule.CreatorRoleId);
        }

        public void AddRuleRights(String strRuleID, String strOwnerRoleID = null)
        {
            // AccessRights must already be set here, because the parameterless constructor leaves
            // it null. A null or empty rule ID is rejected by Ensure.
            C2Common.Ensure.ParamNotNullOrEmpty(strRuleID, "strRuleID");

            if (AccessRights.RulesRights == null)
            {
                // The rights list is created lazily and shares the AccessRights indicator, so
                // adding to it flags the role.
                AccessRights.RulesRights = new SecurityRuleAccessRightsList(AccessRights.DirtyIndicator);
            }

            // Example: for a role with ID "r1", an owner of "r1" sets all three rights to true. An
            // owner of "r2" or null copies ViewNewRules, EditNewRules and DeleteNewRules instead.
            // The list is keyed by RuleId, so a repeated call replaces the earlier entry.
            if (strOwnerRoleID == ID)
            {
                // the rule was created by the role - full rights granted
                AccessRights.RulesRights.Add(new SecurityRuleAccessRights
                {
                    RuleId = strRuleID,
                    IsVisible = true,
                    CanEdit = true,
                    CanDelete = true
                });
            }
            else
            {
                // the rule was created by other role - use the default rights settings
                AccessRights.RulesRights.Add(new SecurityRuleAccessRights
                {
                    RuleId = strRuleID,
                    IsVisible = AccessRights.ViewNewRules,
                    CanEdit = AccessRights.EditNewRules,
                    CanDelete = AccessRights.DeleteNewRules
                });
            }
        }

        public String CalculateContentHash()
        {
            // ContentHash is a data member, so it is cleared first to keep the old hash out of its
            // own digest. This way, recalculating on an unchanged role yields the same value.
            m_strContentHash = string.Empty;
            using (MemoryStream stream = new MemoryStream())
            {
                DataContractSerializer serializer = new DataContractSerializer(typeof(SecurityRole));
                // The writer is disposed before the stream is read, so all of the XML is flushed
                // into it.
                using (XmlWriter writer = XmlWriter.Create(stream))
                {
                    serializer.WriteObject(writer, this);
                }

                // Writing left the position at the end of the stream. Without this rewind,
                // ComputeHash would read zero bytes.
                stream.Seek(0, SeekOrigin.Begin);
                using (MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider())
                {
                    byte[] aHash = md5.ComputeHash(stream);
                    // The 16-byte MD5 digest becomes a 24-character Base64 string, which is both
                    // stored and returned.
                    m_strContentHash = Convert.ToBase64String(aHash);
                    return m_strContentHash;
                }
            }
        }
    }
}

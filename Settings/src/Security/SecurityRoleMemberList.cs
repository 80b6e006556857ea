/*
 * Ordered list of role members that flags a shared CDirtyIndicator whenever Add or Remove is
 * called with a non-null member. SecurityRole assigns its own indicator here, so member edits mark
 * the owning role dirty, while null members are ignored without flagging.
 */
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Settings.Security
{
    [CollectionDataContract(Namespace = "http://www.calnelia.com")]
    public class SecurityRoleMemberList : IEnumerable<ISecurityRoleMember>, Common.IDirtyIndicatorHost
    {
        /// <summary>
        /// The indicator is not part of the serialized items. The owning SecurityRole sets it, and
        /// it stays null otherwise.
        /// </summary>
        public Common.CDirtyIndicator DirtyIndicator { get; set; }

        private List<ISecurityRoleMember> m_data = new List<ISecurityRoleMember>();

        // Need explicit constructors to support serialization and cloning
        protected SecurityRoleMemberList()
        {
        }

        public SecurityRoleMemberList(Common.CDirtyIndicator dirtyIndicator)
        {
            DirtyIndicator = dirtyIndicator;
        }

        public void Add(ISecurityRoleMember user)
        {
            if(user == null)
            {
                return;
            }

            if(DirtyIndicator != null)
            {
                // The flag is raised before the change is made, and in Remove it is raised even
                // when the member is not in the list.
                DirtyIndicator.IsDirty = true;
            }

            // Duplicates are allowed, so the same member can appear more than once.
            m_data.Add(user);
        }

        public void Remove(ISecurityRoleMember user)
        {
            if (user == null)
            {
                return;
            }

            if (DirtyIndicator != null)
            {
                DirtyIndicator.IsDirty = true;
            }

            // The shown member types do not override Equals, so matching is by reference, and only
            // the first occurrence is removed.
            m_data.Remove(user);
        }

        #region IEnumerable<ISecurityRoleMember> Members

        public IEnumerator<ISecurityRoleMember> GetEnumerator()
        {
            return m_data.GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        IEnumerator IEnumerable.GetEnumerator()
        {
            return m_data.GetEnumerator();
        }

        #endregion
    }

}

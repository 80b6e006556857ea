/*
 * Describes a rule action that adds extra recipients, held in a RecipientDescList that is its only
 * data member. Recipients can be supplied through the second constructor, replaced wholesale, or
 * added and removed one at a time. The single-item methods and the Recipients setter mark the
 * dirty indicator when one is set. Description lists each recipient's address as a link back to
 * this action.
 */
using System;
using ER.Shared.Settings;
using System.Collections.Generic;
using Settings.Properties;
using System.Runtime.Serialization;

namespace Settings.Actions
{
    [DataContract(Namespace = "http://www.calnelia.com")]
    public class ActionAddRecipients : IRuleActionDesc, Common.IDirtyIndicatorHost
    {
        //
        // Constructor
        //
        public ActionAddRecipients( )
        {            
        }
        //
        // Constructor
        //
        public ActionAddRecipients( IEnumerable<RecipientDesc> recipients )
        {
            // Copies the sequence item by item into the list made by the field initializer. A null
            // sequence throws when enumerated, and no dirty flag is raised here.
            foreach( RecipientDesc desc in recipients )
                m_recips.Add( desc );
        }
        //
        // Recipients
        //
        [DataMember]
        public RecipientDescList Recipients
        {
            get
            {
                return m_recips;
            }
            set
            {
                if (null != m_dirtyIndicator)
                    m_dirtyIndicator.IsDirty = true;

                m_recips = value;
            }
        }
        RecipientDescList m_recips = new RecipientDescList();

        //
        // AddRecipients
        //
        public void AddRecipient( RecipientDesc desc )
        {
            m_recips.Add( desc );

            //state changed
            if (null != m_dirtyIndicator)
                m_dirtyIndicator.IsDirty = true;

        }

        //
        // RemoveRecipient
        //
        public void RemoveRecipient(RecipientDesc desc)
        {
            // The dirty flag is set whether or not the list actually held the item being removed.
            m_recips.Remove( desc );

            //state changed
            if (null != m_dirtyIndicator)
                m_dirtyIndicator.IsDirty = true;

        }
        #region IRuleActionDesc Members

        public string DisplayName
        {
            get { return Resources.IDS_ACTION_NAME_ADD_RECIPIENTS; }
        }

        //
        // DirtyIndicator
        //
        public Common.CDirtyIndicator DirtyIndicator
        {
            get { return m_dirtyIndicator; }
            set { m_dirtyIndicator = value; }
        }

        //
        // Description
        //
        public CDescription Description
        {
            get
            {
                CDescription d = new CDescription();
                d.Add( new CDescriptionPartText( "Add additional recipients:" ) );
                // An empty list yields just the heading text, and duplicate entries appear as
                // repeated links.
                foreach( RecipientDesc recip in m_recips )
                    d.Add( new CDescriptionPartLink( recip.Address, this ));
                return d;
            }
        }

        //
        // ID
        //
        public string ID
        {
            get { return m_strID; }
        }
        /// <summary>
        /// A fresh GUID string per instance, not serialized as a data member; SetNewIDAfterClone
        /// replaces it with whatever value it is given.
        /// </summary>
        private string m_strID = Guid.NewGuid().ToString();

        //
        // SetNewIDAfterClone
        //
        public void SetNewIDAfterClone(string newID)
        {
            m_strID = newID;
        }
        #endregion

        [NonSerialized]	//host sets this member
        protected Common.CDirtyIndicator m_dirtyIndicator = new Common.CDirtyIndicator();

    }
}

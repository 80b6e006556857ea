/*
 * Describes a rule action that attaches files to a message. The files come either from a fixed
 * list of paths or from a hot folder, as FilesSource selects. The three data members are
 * serialized through the data contract; the ID, display name and description are not. The
 * HotFolderPath and FilesSource setters mark the shared dirty indicator. Assigning DirtyIndicator
 * also hands it to the paths list, so edits there mark the same indicator. Description builds a
 * text-and-link pair for whichever source is selected.
 */
using System;
using ER.Shared.Settings;
using Settings.Properties;
using System.Runtime.Serialization;

namespace Settings.Actions
{
    [DataContract(Namespace = "http://www.calnelia.com")]
    public class ActionAddAttachment : IRuleActionDesc, Common.IDirtyIndicatorHost
    {
        //
        // FixedPaths
        //
        [DataMember]
        public FilePathsList FixedPaths
        {
            get
            {
                return m_fixedPaths;
            }
            set
            {
                m_fixedPaths = value;
            }
        }
        /// <summary>
        /// Starts as an empty list, so Description can call ToString on it; it is null only if a
        /// caller assigns null through FixedPaths.
        /// </summary>
        FilePathsList m_fixedPaths = new FilePathsList();

        //
        // HotFolderPath
        //
        [DataMember]
        public string HotFolderPath
        {
            get
            {
                return m_strHotFolderPath;
            }
            set
            {
                m_strHotFolderPath = value;
                // The indicator may be null, since the host can assign null through
                // DirtyIndicator, so every write is guarded.
                if (null != m_dirtyIndicator)
                    m_dirtyIndicator.IsDirty = true;
            }
        }
        string m_strHotFolderPath = "";

        //
        // FilesSource
        //
        [DataMember]
        public EnumAttachmentFilesSource FilesSource
        {
            get { return m_filesSource; }
            set
            {
                m_filesSource = value;
                if (null != m_dirtyIndicator)
                    m_dirtyIndicator.IsDirty = true;
            }
        }

        #region IRuleActionDesc Members

        public string DisplayName
        {
            get { return Resources.IDS_ACTION_NAME_ADD_ATTACHMENT; }
        }
        //
        // Description
        //
        public CDescription Description
        {
            get
            {
                CDescription d = new CDescription();
                // Any source value other than the two handled leaves the description empty. In
                // both handled cases the link carries this action as its target.
                switch (m_filesSource)
                {
                    case EnumAttachmentFilesSource.sourceFixedFiles:

                        d.Add(new CDescriptionPartText("Add attachment(s):"));
                        d.Add(new CDescriptionPartLink(m_fixedPaths.ToString(), this));
                        break;

                    case EnumAttachmentFilesSource.sourceHotFolder:

                        d.Add(new CDescriptionPartText("Add attachments from hot folder:"));
                        d.Add(new CDescriptionPartLink(m_strHotFolderPath, this));
                        break;
                }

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
        /// Each new instance gets a fresh GUID string, and it is not a data member.
        /// SetNewIDAfterClone overwrites it with any value given, unchecked.
        /// </summary>
        string m_strID = Guid.NewGuid().ToString();

        //
        // SetNewIDAfterClone
        //
        public void SetNewIDAfterClone(string newID)
        {
            m_strID = newID;
        }
        #endregion

        //
        // Constructor
        //
        public ActionAddAttachment()
        {
        }

        //
        // IDirtyIndicatorHost
        //
        public Common.CDirtyIndicator DirtyIndicator
        {
            get { return m_dirtyIndicator; }
            set
            {
                // The paths list gets the indicator first, so changes made inside it mark the same
                // indicator as this action's own setters. The null check covers a list set to null
                // through FixedPaths.
                if (m_fixedPaths != null)
                    m_fixedPaths.DirtyIndicator = value;

                m_dirtyIndicator = value;
            }
        }

        [NonSerialized]	//host sets this member
        protected Common.CDirtyIndicator m_dirtyIndicator = new Common.CDirtyIndicator();

        private EnumAttachmentFilesSource m_filesSource;
    }
}

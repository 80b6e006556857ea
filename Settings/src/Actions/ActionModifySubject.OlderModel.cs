/*
 * Holds the settings of a subject-modification action as a template whose content starts as the
 * original-subject placeholder. The known-type list names each placeholder class that a stored
 * template may hold, so the serializer can rebuild them. Data members here include private fields
 * as well as the Template property. The description is a single left-justified link.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using ER.Shared.Settings.Disclaimers;
using Settings.Properties;
using ER.Shared.Settings;
using Common;

namespace Settings.Actions
{
    /// <summary>
    /// <para>Message subject modification.</para>
    /// </summary>
    [DataContract(Namespace = Const.Namespace) ]
    [KnownType(typeof(ER.Shared.Settings.Disclaimers.TemplateText))]
    [KnownType(typeof(ER.Shared.Placeholders.PlaceholderBase))]
    [KnownType(typeof(ER.Shared.Placeholders.PlaceholderOriginalSubject))]
    [KnownType(typeof(ER.Shared.Placeholders.PlaceholderApplicationName))]
    [KnownType(typeof(ER.Shared.Placeholders.PlaceholderCompanyName))]
    [KnownType(typeof(ER.Shared.Placeholders.PlaceholderCurrentTime))]
    [KnownType(typeof(ER.Shared.Placeholders.PlaceholderCurrentDate))]
    [KnownType(typeof(ER.Shared.Placeholders.PlaceholderSenderUsername))]
    [KnownType(typeof(ER.Shared.Placeholders.PlaceholderSenderDisplayname))]
    [KnownType(typeof(ER.Shared.Placeholders.PlaceholderSenderEmailAddress))]
    [KnownType(typeof(ER.Shared.Placeholders.PlaceholderSenderDepartment))]
    [KnownType(typeof(ER.Shared.Placeholders.PlaceholderSenderTitle))]
    [KnownType(typeof(ER.Shared.Placeholders.PlaceholderSenderTelephoneHome))]
    [KnownType(typeof(ER.Shared.Placeholders.PlaceholderSenderMobilePhone))]
    [KnownType(typeof(ER.Shared.Placeholders.PlaceholderSenderTelephoneWork))]
    [KnownType(typeof(ER.Shared.Placeholders.PlaceholderSenderManagerEmail))]
    public class ActionModifySubject : IRuleActionDesc
    {
        public ActionModifySubject()
        {
            ER.Shared.Placeholders.PlaceholderOriginalSubject placeholder = new ER.Shared.Placeholders.PlaceholderOriginalSubject();

            m_template.Placeholders.Add(placeholder);

            m_template.Content = placeholder.Tag;
        }

        [OnDeserializing()]
        private void OnDeserializing(StreamingContext context)
        {
        }

        #region IRuleActionDesc Members

        /// <summary>
        /// Both this property and the m_template field are data members, so the same template is
        /// written under two member names.
        /// </summary>
        [DataMember]
        public TemplateText Template
        {
            get { return m_template; }
            set { m_template = value; }
        }

        [DataMember]
        private string m_StrContent = "";

        [DataMember]
        private TemplateText m_template = new TemplateText();

        /// <summary>
        /// Not a data member, so the ID is not part of the stored contract. SetNewIDAfterClone is
        /// the only way to change it.
        /// </summary>
        string m_id = Guid.NewGuid().ToString();

        public string ID { get { return m_id; } }

        public void SetNewIDAfterClone(string newID)
        {
            m_id = newID;
        }


        public string DisplayName
        {
            get { return Resources.IDS_ACTION_NAME_MODIFY_SUBJECT; }
        }

        /// <summary>
        /// The description has no plain-text parts, only the resource text as a link to this
        /// action, justified left.
        /// </summary>
        public CDescription Description
        {
            get
            {
                CDescription desc = new CDescription();
                CDescriptionPartLink linkToOldsubject = new CDescriptionPartLink(Resources.IDS_MODIFY_SUBJECT_REFER_TO_ORIGINAL_SUBJECT, this);
                linkToOldsubject.SetPartJustify(EnumPartJustify.left);
                desc.Add(linkToOldsubject);
                return desc;
            }
        }

        #endregion
    }
}

/*
 * Holds the settings of an auto-respond rule action: reply subject, mail format, HTML, RTF and
 * plain-text templates, recipients, sender, attachments, rate options and what happens to the
 * original message. Property setters flag a shared CDirtyIndicator, and the DirtyIndicator setter
 * passes that same indicator to the three templates. Serialization has two modes chosen by the
 * streaming context. When the context carries CSerializationAdditionalData, scalar settings go
 * into the SerializationInfo and the templates and markup subject are written as files in a
 * per-action directory beside the data file. Otherwise every value goes into the
 * SerializationInfo. Both modes write version 3 and skip fields that older versions lack.
 */
using System;
using System.Text;
using System.Runtime.Serialization;
using System.IO;
using System.Security.Cryptography;
using Common;
using ER.Shared.Settings;
using InvalidOperationException = System.InvalidOperationException;
using ArgumentException = System.ArgumentException;
using Settings.Actions;

namespace Legacy
{
    /// <summary>
    /// Represents additional options of "Auto Respond" action, which is a sub rule action.
    /// </summary>
    [Serializable]
    public partial class CRuleActionAutoRespond : IRuleActionDesc, IDirtyIndicatorHost, ISerializable
    {
        /// <summary>
        /// Creates default instance of the CRuleActionAutoRespond class.
        /// </summary>
        public CRuleActionAutoRespond()
        {
            // The ID is set first because the data directory name at the end is built from it, e.g.
            // "AutoResponder-" followed by the new GUID string.
            m_strID = System.Guid.NewGuid().ToString();
            // These defaults match the deserialization constructor. The data directory path stays
            // empty until a disk save or load, or a version 3 binary load, fills it.
            m_dirtyIndicator = new CDirtyIndicator();
            m_strDataDirName = String.Empty;
            m_strDataDirPath = String.Empty;

            m_templateHtml = new CDisclaimerTemplateDescHtml();
            m_templatePureText = new CDisclaimerTemplateDescText();
            m_templateRtf = new CDisclaimerTemplateDescRtf();

            m_strSubjectTemplate = "";
            m_strSubjectMarkup = "";
            // HTML is only the starting format; all three templates are kept whichever format is
            // selected.
            m_format = EnumMailFormat.mailFormatHtml;

            m_attachments = new CAttachmentsSettings();
            m_options = new CRuleActionAutoRespondOptions();
            m_recipients = new CRecipientDescList();
            // A new action replies to the original sender by default, and it sends as the original
            // recipient.
            m_recipients.Add(new CRecipientDescOriginalSender());
            m_sender = new CSenderDescOriginalRecipient();

            // Replaces the empty name set above, so each new action gets its own data directory.
            m_strDataDirName = String.Format("AutoResponder-{0}", ID);
        }

        #region IRuleActionDesc Members

        /// <summary>
        /// Gets display name of the rule action.
        /// </summary>
        public string DisplayName
        {
            get
            {
                return "Auto respond";
            }

        }

        /// <summary>
        /// Gets the rule action's description in the form of list of types instances that can be rendered in view.
        /// </summary>
        public CDescription Description
        {
            get
            {
                // Builds three parts that render as "Auto respond with defined message", where
                // "defined" is a link part bound to this instance.
                CDescription description = new CDescription();
                description.Add(new CDescriptionPartText("Auto respond with"));
                description.Add(new CDescriptionPartLink("defined", this));
                description.Add(new CDescriptionPartText("message"));
                return description;
            }
        }

        #endregion

        #region IDirtyIndicatorHost Members

        /// <summary>
        /// Gets or sets the dirty indicator.
        /// </summary>
        /// <value>The dirty indicator.</value>
        public CDirtyIndicator DirtyIndicator
        {
            get
            {
                return m_dirtyIndicator;
            }

            set
            {
                // Only the three templates receive the new indicator. Recipients, sender,
                // attachments and options do not get it; this object's own setters mark changes to
                // them instead.
                m_dirtyIndicator = value;
                m_templateHtml.DirtyIndicator = value;
                m_templatePureText.DirtyIndicator = value;
                m_templateRtf.DirtyIndicator = value;
            }
        }

        #endregion

        #region ISerializable Members

        /// <summary>
        /// This is the deserialization constructor. It first resets the fields to the public
        /// constructor's defaults, except recipients and sender, which both branches below assign.
        /// The stored ID then replaces the fresh GUID, so a loaded action keeps its identity. The
        /// context object picks the mode the same way GetObjectData did when writing, so saving and
        /// loading must use the same kind of context.
        /// </summary>
        public CRuleActionAutoRespond(SerializationInfo info, StreamingContext context)
        {
            m_strID = System.Guid.NewGuid().ToString();
            m_dirtyIndicator = new CDirtyIndicator();
            m_strDataDirName = String.Empty;
            m_strDataDirPath = String.Empty;

            m_templateHtml = new CDisclaimerTemplateDescHtml();
            m_templatePureText = new CDisclaimerTemplateDescText();
            m_templateRtf = new CDisclaimerTemplateDescRtf();

            m_strSubjectTemplate = "";
            m_strSubjectMarkup = "";
            m_format = EnumMailFormat.mailFormatHtml;

            m_attachments = new CAttachmentsSettings();
            m_options = new CRuleActionAutoRespondOptions();

            CSerializationAdditionalData serializationData = context.Context as CSerializationAdditionalData;
            if (serializationData != null)
                DeserializeFromDisk(info, serializationData);
            else
                DeserializeFromBinaryData(info);
        }

        private void DeserializeFromBinaryData(SerializationInfo info)
        {
            // The version is written as an int. Below 2 there is no OriginalMessageAction, and
            // below 3 there are no DataDirPath or HtmlTemplatePathTop entries. Any other name
            // missing from the stream makes GetString or GetValue throw.
            long nVersion = info.GetInt32("version");

            m_strID = info.GetString("ID");
            m_strDataDirName = info.GetString("DataDirName");

            m_strSubjectTemplate = info.GetString("Subject");
            m_strSubjectMarkup = info.GetString("SubjectMarkup");

            m_format = (Common.EnumMailFormat)info.GetValue("Format", typeof(Common.EnumMailFormat));

            #region 3.2.181 additions
            // These deserialized template objects replace the empty ones the constructor made, so
            // the stored objects carry the template text.
            m_templateHtml = info.GetValue("TemplateHtml", typeof(CDisclaimerTemplateDescHtml)) as CDisclaimerTemplateDescHtml;
            m_templateRtf = info.GetValue("TemplateRtf", typeof(CDisclaimerTemplateDescRtf)) as CDisclaimerTemplateDescRtf;
            m_templatePureText = info.GetValue("TemplatePureText", typeof(CDisclaimerTemplateDescText)) as CDisclaimerTemplateDescText;
            #endregion

            #region 3.2.103 additions
            m_recipients = info.GetValue("Recipients", typeof(CRecipientDescList)) as CRecipientDescList;
            // Sender is read as the interface type, so whichever ISenderDesc implementation was
            // saved comes back.
            m_sender = info.GetValue("Sender", typeof(ISenderDesc)) as ISenderDesc;
            #endregion

            //Deserialize common attachments options
            m_attachments = info.GetValue("Attachments", typeof(CAttachmentsSettings)) as CAttachmentsSettings;

            //Deserialize Auto Responder option
            m_options = info.GetValue("Options", typeof(CRuleActionAutoRespondOptions)) as CRuleActionAutoRespondOptions;

            #region 3.2.35 additions

            // For data older than version 2 the original-message action keeps the field's default
            // value.
            if (nVersion >= 2)
            {
                m_enumOriginalMsgAction = (EnumOriginalMessageAction)info.GetValue("OriginalMessageAction",
                    typeof(EnumOriginalMessageAction));
            }
            #endregion
            #region 3.2.192 additions
            if (nVersion >= 3)
            {
                // Read through SafeDeserializeString, so a missing entry yields an empty string
                // instead of aborting the load.
                m_strDataDirPath = SafeDeserializeString(info, "DataDirPath");
                // The HTML template path is read from "HtmlTemplatePathTop", the name
                // SerializeToBinaryData writes it under.
                m_templateHtml.TemplateFilePath = SafeDeserializeString(info, "HtmlTemplatePathTop");
            }
            #endregion
        }

        /// <summary>
        /// Returns the stored string, or "" when GetString throws for any reason, e.g. a name
        /// absent from the stream. Only the version 3 fields use it; every other name is required.
        /// </summary>
        private string SafeDeserializeString(SerializationInfo info, string strVariableName)
        {
            try
            {
                return info.GetString(strVariableName);
            }
            catch
            {
            }
            return "";
        }

        /// <summary>
        /// Disk mode: the SerializationInfo holds only scalar settings, and SubjectMarkup and the
        /// templates come from the files SerializeToDisk wrote. Unlike the binary path, the
        /// template objects here are the fresh ones from the constructor, filled with text read
        /// from disk.
        /// </summary>
        private void DeserializeFromDisk(SerializationInfo info, CSerializationAdditionalData serializationData)
        {
            long nVersion = info.GetInt32("version");

            m_strID = info.GetString("ID");
            m_strDataDirName = info.GetString("DataDirName");

            m_strSubjectTemplate = info.GetString("Subject");
            m_format = (Common.EnumMailFormat)info.GetValue("Format", typeof(Common.EnumMailFormat));

            #region 3.2.103 additions
            m_recipients = info.GetValue("Recipients", typeof(CRecipientDescList)) as CRecipientDescList;
            m_sender = info.GetValue("Sender", typeof(ISenderDesc)) as ISenderDesc;
            #endregion

            //Deserialize common attachments options
            m_attachments = info.GetValue("Attachments", typeof(CAttachmentsSettings)) as CAttachmentsSettings;

            //Deserialize Auto Responder option
            m_options = info.GetValue("Options", typeof(CRuleActionAutoRespondOptions)) as CRuleActionAutoRespondOptions;

            #region 3.2.35 additions

            if (nVersion >= 2)
            {
                m_enumOriginalMsgAction = (EnumOriginalMessageAction)info.GetValue("OriginalMessageAction",
                    typeof(EnumOriginalMessageAction));
            }
            #endregion

            // The data directory is the data file's directory plus DataDirName. For example,
            // DataFilePath "C:\cfg\rules.dat" with name "AutoResponder-<id>" gives
            // "C:\cfg\AutoResponder-<id>". This must run after DataDirName is read.
            m_strDataDirPath = Path.GetDirectoryName(serializationData.DataFilePath);
            m_strDataDirPath = Path.Combine(m_strDataDirPath, m_strDataDirName);

            //deserialize html file
            string strHtmlTemplatePath = Path.Combine(m_strDataDirPath, "template.html");
            // StreamReader throws if a file is absent. All five files (template.html,
            // template.rtf, template.txt, template.txt.dat and SubjectMarkup.txt) must therefore
            // exist, or the object fails to load.
            using (StreamReader reader = new StreamReader(strHtmlTemplatePath))
            {
                m_templateHtml.TemplateText = reader.ReadToEnd();
                // Only the HTML template records its file path; the RTF and text templates receive
                // text only.
                m_templateHtml.TemplateFilePath = strHtmlTemplatePath;
            }

            //deserialize rtf file
            string strRtfTemplatePath = Path.Combine(m_strDataDirPath, "template.rtf");
            using (StreamReader reader = new StreamReader(strRtfTemplatePath))
            {
                m_templateRtf.TemplateText = reader.ReadToEnd();
            }

            //deserialize text file
            string strTextTemplatePath = Path.Combine(m_strDataDirPath, "template.txt");
            using (StreamReader reader = new StreamReader(strTextTemplatePath))
            {
                // The plain-text template is restored twice over: markup text from template.txt
                // and parser-ready text from template.txt.dat, each into its own property.
                m_templatePureText.MarkupTemplateText = reader.ReadToEnd();
            }

            //deserialize text file (dat)
            string strTextTemplatePathDat = Path.Combine(m_strDataDirPath, "template.txt.dat");
            using (StreamReader reader = new StreamReader(strTextTemplatePathDat))
            {
                m_templatePureText.ParserReadyTemplateText = reader.ReadToEnd();
            }

            //deserialize markup subject
            string strMarkupSubjectPath = Path.Combine(m_strDataDirPath, "SubjectMarkup.txt");
            using (StreamReader reader = new StreamReader(strMarkupSubjectPath))
            {
                // The markup subject comes from its own file, while the plain subject template
                // came from the SerializationInfo above.
                m_strSubjectMarkup = reader.ReadToEnd();
            }
        }
        
        /// <summary>
        /// The formatter calls this when writing. The same context test as in the deserialization
        /// constructor decides the mode, so reading back must use a matching context.
        /// </summary>
        public void GetObjectData( SerializationInfo info, StreamingContext context )
        {
            CSerializationAdditionalData serializationData = context.Context as CSerializationAdditionalData;
            if (serializationData != null)
                SerializeToDisk(info, serializationData);
            else
                SerializeToBinaryData(info);
        }

        private void SerializeToBinaryData(SerializationInfo info)
        {
            // Binary mode writes every field, including DataDirPath, SubjectMarkup and the full
            // template objects, so nothing outside the stream is needed to restore it.
            info.AddValue("version", 3);

            info.AddValue("ID", m_strID);
            info.AddValue("DataDirName", m_strDataDirName);
            info.AddValue("DataDirPath", m_strDataDirPath);

            info.AddValue("Subject", m_strSubjectTemplate);
            info.AddValue("SubjectMarkup", m_strSubjectMarkup);
            info.AddValue("Format", m_format);

            info.AddValue("TemplateHtml", m_templateHtml);
            info.AddValue("TemplateRtf", m_templateRtf);
            info.AddValue("TemplatePureText", m_templatePureText);

            info.AddValue("Recipients", m_recipients);
            info.AddValue("Sender", m_sender);

            info.AddValue("Attachments", m_attachments);
            info.AddValue("Options", m_options);
            info.AddValue("OriginalMessageAction", m_enumOriginalMsgAction);

            //obsolete value
            info.AddValue("HtmlTemplatePathTop", m_templateHtml.TemplateFilePath);
            
        }

        /// <summary>
        /// Disk mode puts scalar settings into the SerializationInfo and writes everything else to
        /// files under the action's data directory. It also updates m_strDataDirPath, so
        /// DataDirPath reflects the last save location. Any I/O exception propagates out of
        /// GetObjectData.
        /// </summary>
        private void SerializeToDisk(SerializationInfo info, CSerializationAdditionalData serializationData)
        {
            // The disk form leaves out SubjectMarkup, DataDirPath and the template objects,
            // because DeserializeFromDisk reads those from files instead.
            info.AddValue("version", 3);

            info.AddValue("ID", m_strID);
            info.AddValue("DataDirName", m_strDataDirName);
            info.AddValue("Subject", m_strSubjectTemplate);
            info.AddValue("Format", m_format);

            #region 3.2.103 additions
            info.AddValue("Recipients", m_recipients);
            info.AddValue("Sender", m_sender);
            #endregion
            info.AddValue("Attachments", m_attachments);

            info.AddValue("Options", m_options);
            info.AddValue("OriginalMessageAction", m_enumOriginalMsgAction);

            m_strDataDirPath = Path.GetDirectoryName(serializationData.DataFilePath);
            m_strDataDirPath = Path.Combine(m_strDataDirPath, m_strDataDirName);

            // If creating the directory fails, the error is rethrown wrapped in an exception
            // naming the path, with the original as inner exception. An existing directory is
            // reused, and its files are overwritten below.
            if (!Directory.Exists(m_strDataDirPath))
            {
                try
                {
                    Directory.CreateDirectory(m_strDataDirPath);
                }
                catch (Exception e)
                {
                    throw new Exception(string.Format("Failed to create directory '{0}'", m_strDataDirPath), e);
                }
            }

            //creating images directory
            string strImgDirPath = Path.Combine(m_strDataDirPath, CDisclaimerTemplateHtmlImagesHarvester.ImagesFolderName);
            // The images folder sits inside the data directory and is created before the harvester
            // is constructed with its path.
            if (!Directory.Exists(strImgDirPath))
            {
                try
                {
                    Directory.CreateDirectory(strImgDirPath);
                }
                catch (Exception e)
                {
                    throw new Exception(string.Format("Failed to create directory '{0}'", strImgDirPath), e);
                }
            }

            //inserting images to html template
            CDisclaimerTemplateHtmlImagesHarvester sc = new CDisclaimerTemplateHtmlImagesHarvester(strImgDirPath);
            // The harvester runs on the HTML template before anything is written, so template.html
            // holds TemplateText as it stands after Proceed returns.
            sc.AddTemplate(m_templateHtml);
            sc.Proceed();

            //serialize html file
            string strHtmlTemplatePath = Path.Combine(m_strDataDirPath, "template.html");
            // A StreamWriter given only a path overwrites any existing file and writes UTF-8,
            // which the StreamReader used on load detects.
            using(StreamWriter writer = new StreamWriter(strHtmlTemplatePath))
            {
                writer.Write(m_templateHtml.TemplateText);
            }
            // After a save the HTML template points at the file just written, matching what
            // DeserializeFromDisk sets on load.
            m_templateHtml.TemplateFilePath = strHtmlTemplatePath;


            //serialize rtf file
            string strRtfTemplatePath = Path.Combine(m_strDataDirPath, "template.rtf");
            using(StreamWriter writer = new StreamWriter(strRtfTemplatePath))
            {
                writer.Write(m_templateRtf.TemplateText);
            }

            //serialize text file
            string strTextTemplatePath = Path.Combine(m_strDataDirPath, "template.txt");
            using(StreamWriter writer = new StreamWriter(strTextTemplatePath))
            {
                writer.Write(m_templatePureText.MarkupTemplateText);
            }

            //serialize text file (dat)
            string strTextTemplatePathDat = Path.Combine(m_strDataDirPath, "template.txt.dat");
            using(StreamWriter writer = new StreamWriter(strTextTemplatePathDat))
            {
                writer.Write(m_templatePureText.ParserReadyTemplateText);
            }

            //serialize markup subject
            string strMarkupSubjectPath = Path.Combine(m_strDataDirPath, "SubjectMarkup.txt");
            using(StreamWriter writer = new StreamWriter(strMarkupSubjectPath))
            {
                writer.Write(m_strSubjectMarkup);
            }
        }
        #endregion
        
        /// <summary>
        /// Gets the path to the data directory from previously deserialized data.
        /// </summary>
        public string DataDirPath
        {
            // Empty for a new action. It is set by a disk save or load, or by a version 3 binary
            // load.
            get { return m_strDataDirPath; }
        }

        public CDisclaimerTemplateDescHtml TemplateHtml
        {
            get
            {
                return m_templateHtml;
            }
        }

        public CDisclaimerTemplateDescText TemplatePureText
        {
            get
            {
                return m_templatePureText;
            }
        }

        public CDisclaimerTemplateDescRtf TemplateRtf
        {
            get
            {
                return m_templateRtf;
            }
        }

        /// <summary>
        /// Gets and sets subject template.
        /// </summary>
        public string SubjectTemplate
        {
            get
            {
                return m_strSubjectTemplate;
            }
            set
            {
                // Each setter marks the action dirty whenever it is called, even when the value is
                // unchanged. With no indicator attached, the value is still stored.
                if (m_dirtyIndicator != null)
                    m_dirtyIndicator.IsDirty = true;
                m_strSubjectTemplate = value;
            }
        }

        public string SubjectMarkup
        {
            get
            {
                return m_strSubjectMarkup;
            }
            set
            {
                if (m_dirtyIndicator != null)
                    m_dirtyIndicator.IsDirty = true;
                m_strSubjectMarkup = value;
            }
        }

        /// <summary>
        /// Gets and sets mail format.
        /// </summary>
        public Common.EnumMailFormat Format
        {
            get
            {
                return m_format;
            }
            set
            {
                if (m_dirtyIndicator != null)
                    m_dirtyIndicator.IsDirty = true;
                m_format = value;
            }
        }


        /// <summary>
        /// Gets and sets attachments to be attached to the response message option.
        /// </summary>
        public CAttachmentsSettings Attachments
        {
            get
            {
                return m_attachments;
            }
            set
            {
                // Replacing the whole settings object flags the action dirty. Changes made through
                // the returned object's own properties do not touch this action's indicator.
                m_attachments = value;
                if(m_dirtyIndicator != null)
                    m_dirtyIndicator.IsDirty = true;
            }
        }

        /// <summary>
        /// Gets and sets recipients list option list.
        /// </summary>
        public CRecipientDescList Recipients
        {
            get
            {
                return m_recipients;
            }
            set
            {
                m_recipients = value;
                if (m_dirtyIndicator != null)
                    m_dirtyIndicator.IsDirty = true;
            }
        }

        /// <summary>
        /// Gets and sets sender.
        /// </summary>
        public ISenderDesc Sender
        {
            get
            {
                return m_sender;
            }

            set
            {
                m_sender = value;
                if (m_dirtyIndicator != null)
                    m_dirtyIndicator.IsDirty = true;
            }
        }

        /// <summary>
        /// Gets and sets option data of Auto Respond sub rule action.
        /// </summary>
        public CRuleActionAutoRespondOptions Options
        {
            get
            {
                return m_options;
            }
            set
            {
                if(m_dirtyIndicator != null)
                    m_dirtyIndicator.IsDirty = true;
                m_options = value;
            }
        }

        #region 3.2.35 Additions
        /// <summary>
        /// Gets and sets original message action, which is a part of auto-respond action.
        /// </summary>
        public EnumOriginalMessageAction OriginalMessageAction
        {
            get
            {
                return m_enumOriginalMsgAction;
            }
            set
            {
                if (m_dirtyIndicator != null)
                    m_dirtyIndicator.IsDirty = true;
                m_enumOriginalMsgAction = value;
            }
        }
        #endregion

        /// <summary>
        /// Gets the ID of the rule action.
        /// </summary>
        public string ID
        {
            get
            {
                // The ID also names the data directory. It changes after construction or load only
                // through SetNewIDAfterClone.
                return m_strID;
            }
        }

        /// <summary>
        /// Updates the ID.
        /// </summary>
        /// <param name="newID">The new identifier.</param>
        public void SetNewIDAfterClone(string newID)
        {
            // The data directory name is rebuilt from the new ID, so a clone gets its own data
            // directory.
            m_strID = newID;
            // DataDirPath is not recomputed here. It keeps the old path until the next disk save
            // or load combines the new name.
            m_strDataDirName = String.Format("AutoResponder-{0}", m_strID);
        }

        #region Classes

        /// <summary>
        /// Represents options of "Auto Respond" action.
        /// </summary>
        [Serializable]
        public partial class CRuleActionAutoRespondOptions
        {
            /// <summary>
            /// Determines whether loop protection is turned on or off.
            /// </summary>
            public bool LoopProtection
            {
                get { return m_bLoopProtection; }
                set { m_bLoopProtection = value; }
            }

            /// <summary>
            /// Gets or sets the maximum frequency.
            /// </summary>
            public int MaxFrequency
            {
                get { return m_iMaxFrequency; }
                set { m_iMaxFrequency = value; }
            }

            /// <summary>
            /// Gets or sets the time frequency.
            /// </summary>
            public int TimeFrequency
            {
                get { return m_iTimeFrequency; }
                set { m_iTimeFrequency = value; }
            }

            /// <summary>
            /// Gets or sets the time unit.
            /// </summary>
            public EnumTimeUnitType TimeUnit
            {
                get { return m_enumTimeUnit; }
                set { m_enumTimeUnit = value; }
            }

            /// <summary>
            /// Initializes a new instance of the <see cref="CRuleActionAutoRespondOptions"/> class.
            /// </summary>
            public CRuleActionAutoRespondOptions()
            {
                //default options setting
                m_bLoopProtection = true;
                // A newly created action starts with these values. Loaded actions take the stored
                // object instead, since both deserialization paths replace m_options.
                m_iMaxFrequency = 10;
                m_iTimeFrequency = 1;
                m_enumTimeUnit = EnumTimeUnitType.Hour;
            }
        }

        /// <summary>
        /// Represents common attachments settings.
        /// </summary>
        [Serializable]
        public partial class CAttachmentsSettings
        {
            /// <summary>
            /// Creates a new instance of CAttachmentsSettings class.
            /// </summary>
            public CAttachmentsSettings()
            {
                // FixedPaths has no setter, so callers edit the list created here in place.
                m_fixedPaths = new CFilePathsList();
                m_strHotFolderPath = "";
            }

            /// <summary>
            /// Gets the fixed file paths.
            /// </summary>
            public CFilePathsList FixedPaths
            {
                get { return m_fixedPaths; }
            }

            /// <summary>
            /// Gets and sets the hot folder path.
            /// </summary>
            public string HotFolderPath
            {
                get { return m_strHotFolderPath; }
                set { m_strHotFolderPath = value; }
            }

            /// <summary>
            /// Gets or sets the source of attachment files.
            /// </summary>
            public EnumAttachmentsFilesSource FilesSource
            {
                get
                {
                    return m_filesSource;
                }

                set
                {
                    m_filesSource = value;
                }
            }

            /// <summary>
            /// Returns a string with a list of attached files or names.
            /// </summary>
            public override string ToString()
            {
                string strResult = "";

                // Only the two known sources produce text; any other FilesSource value returns the
                // empty string.
                switch (m_filesSource)
                {
                    //File source is set to fixed path
                    case EnumAttachmentsFilesSource.attachSourceFixedFiles:
                        {
                            StringBuilder sb = new StringBuilder();
                            foreach (string strFixedPath in m_fixedPaths)
                            {
                                sb.Append(Path.GetFileName(strFixedPath));
                                sb.Append("; ");
                            }

                            // Each name is followed by "; ", and Trim removes the trailing
                            // separator. Paths "C:\a\x.doc" and "D:\y.pdf" give "x.doc; y.pdf",
                            // and an empty list gives "". Trim also strips spaces or semicolons at
                            // the outer ends of the names themselves.
                            strResult = sb.ToString().Trim(' ', ';');
                        }
                        break;

                    //File source is set to all files from Hot Folder
                    case EnumAttachmentsFilesSource.attachSourceHotFolder:
                        {
                            // Shows the folder path as stored, e.g. "All files from 'C:\hot'"; the
                            // files in the folder are not listed.
                            strResult = string.Format("All files from '{0}'", m_strHotFolderPath);
                        }
                        break;
                }
                return strResult;
            }
        }

        #endregion

    }
}

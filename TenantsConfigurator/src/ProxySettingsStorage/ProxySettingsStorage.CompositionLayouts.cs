#pragma warning disable 1591

namespace TenantsConfigurator.ProxySettingsStorage {
    /// <summary>
    /// CompositionLayoutsContainer
    /// </summary>
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [global::System.Runtime.Serialization.DataContractAttribute(Name="CompositionLayoutsContainer", Namespace="http://www.calnelia.com")]
    [global::System.SerializableAttribute()]
    public class CompositionLayoutsContainer : object, global::System.Runtime.Serialization.IExtensibleDataObject, global::System.ComponentModel.INotifyPropertyChanged {
        
        /// <summary>
        /// Holds members found in incoming data that this contract does not declare; the data
        /// contract serializer fills it on read and writes it back on the next write through
        /// ExtensionData, so unknown members survive a round trip. NonSerialized keeps it out of
        /// the field-by-field serialization that the Serializable attribute enables, so that path
        /// carries no unknown members.
        /// </summary>
        [global::System.NonSerializedAttribute()]
        private global::System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        /// <summary>
        /// OptionalField lets a Serializable-style stream that lacks this field load without error,
        /// leaving it null, the same state a new instance starts in.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private TenantsConfigurator.ProxySettingsStorage.CompositionLayoutHtml HtmlField;
        
        /// <summary>
        /// The plain-text layout starts null and stays null unless a caller or the serializer
        /// assigns it, like the other two layout fields, so readers must null-check it before use.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private TenantsConfigurator.ProxySettingsStorage.CompositionLayoutPureText PureTextField;
        
        /// <summary>
        /// The three layout fields are independent of one another, so any mix of them can be
        /// present at once, including none or all three.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private TenantsConfigurator.ProxySettingsStorage.CompositionLayoutRtf RtfField;
        
        /// <summary>
        /// Browsable(false) hides ExtensionData from property grids and similar designers, which
        /// keeps the round-trip store out of editable settings views.
        /// </summary>
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public global::System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            // No PropertyChanged is raised here, so replacing the extension data is invisible to
            // listeners, unlike every data property in this file.
            set {
                this.extensionDataField = value;
            }
        }
        
        /// <summary>
        /// DataMember with no Name or Order writes this under the element name Html; members
        /// without an Order are written alphabetically, so the container emits Html, PureText, Rtf
        /// in that order. IsRequired stays false, so data missing the element leaves the property
        /// null rather than failing.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public TenantsConfigurator.ProxySettingsStorage.CompositionLayoutHtml Html {
            get {
                return this.HtmlField;
            }
            set {
                // ReferenceEquals compares identity, not contents: assigning the instance already
                // held does nothing, while assigning a different instance with identical values
                // still replaces it and raises the event. Assigning null over null is ignored too.
                if ((object.ReferenceEquals(this.HtmlField, value) != true)) {
                    // The field is updated before the event fires, so handlers that read Html back
                    // see the new value.
                    this.HtmlField = value;
                    // The name passed must match the property name exactly, since listeners such
                    // as data bindings find the changed property by this string; renaming the
                    // property without changing the string leaves them reacting to the wrong name.
                    this.RaisePropertyChanged("Html");
                }
            }
        }
        
        /// <summary>
        /// Written as PureText, between Html and Rtf in alphabetical order.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public TenantsConfigurator.ProxySettingsStorage.CompositionLayoutPureText PureText {
            get {
                return this.PureTextField;
            }
            set {
                // Same identity test as Html: starting from null, setting instance A, then A
                // again, then B raises two events, one for A and one for B.
                if ((object.ReferenceEquals(this.PureTextField, value) != true)) {
                    this.PureTextField = value;
                    // Listeners receive the literal PureText here, which must stay in step with
                    // the property name.
                    this.RaisePropertyChanged("PureText");
                }
            }
        }
        
        /// <summary>
        /// Written last of the three layout members, as Rtf.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public TenantsConfigurator.ProxySettingsStorage.CompositionLayoutRtf Rtf {
            get {
                return this.RtfField;
            }
            set {
                // A null assigned over a held RTF layout differs by reference, so clearing the
                // layout raises the event; clearing it again does not.
                if ((object.ReferenceEquals(this.RtfField, value) != true)) {
                    this.RtfField = value;
                    this.RaisePropertyChanged("Rtf");
                }
            }
        }
        
        /// <summary>
        /// Listeners on this event hear only about Html, PureText and Rtf being replaced; edits
        /// made inside an assigned layout object are not relayed through this event.
        /// </summary>
        public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        /// <summary>
        /// Protected so that derived classes can report their own properties through the same
        /// event; each class in this file that is not derived from another declares its own copy of
        /// this method and event.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName) {
            // Copying the delegate to a local first means another thread removing the last handler
            // between the null check and the call cannot turn the call into a null dereference.
            global::System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            // With no subscribers the delegate is null, so the new value is stored with no
            // notification.
            if ((propertyChanged != null)) {
                // Handlers run synchronously on the setter's thread in subscription order; an
                // exception from a handler propagates out of the property setter after the field
                // has already changed and skips the handlers after it.
                propertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}

namespace TenantsConfigurator.ProxySettingsStorage {
    /// <summary>
    /// CompositionLayoutHtml
    /// </summary>
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [global::System.Runtime.Serialization.DataContractAttribute(Name="CompositionLayoutHtml", Namespace="http://www.calnelia.com")]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.CompositionSectionLeft))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.PlaceholderRecipientAddress))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.ScheduleSimpleFromTo))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(Settings.Phrases.EnumTextSearchLocation))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.ScheduleYearly))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(Settings.Phrases.EnumPhraseType))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(Settings.Actions.ActionAutoRespond.EnumTimeUnitType))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(Settings.Actions.ActionRemoveContentOptions.EnumRemovalMode))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(Settings.Filters.Attachments.AttachmentsSizeDesc.EnumAttachmentSizeUnit))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(Settings.Filters.Attachments.AttachmentsSizeDesc.EnumWhatToCheck))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(Settings.EnumAttachmentFilesSource))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.KeyValuePairOfstringstring))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(Settings.Actions.RemoveAttachments.ActionRemoveAttachments.EnumIfFileExists))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(Settings.Actions.RemoveAttachments.ActionRemoveAttachments.EnumNotification))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(Settings.Actions.RemoveAttachments.ActionRemoveAttachments.EnumProcessingType))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(Settings.Actions.RemoveAttachments.ActionRemoveAttachments.EnumScope))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(Settings.Filters.FilterAttachments.EnumAttachmentFilter))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(Settings.Filters.EnumMessageDirection))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.EnumMailFormat))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.EnumOriginalMessageAction))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.EnumRecipientType))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.EnumMessageType))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.EnumTextualPlaceholderFormatting))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.PlaceholderRotatingImageEnumWorkingMode))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.PlaceholderRotatingTextEnumWorkingMode))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.PlaceholderMessageAttachmentFilename))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.PlaceholderMessageAttachmentsFilenamesEnumMode))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.PlaceholderCounterEnumResetMode))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.CScheduleTimeAndRangeDescEnumRangeType))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.CScheduleTimeAndRangeDescEnumTimeType))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.CScheduleDailyDescEnumDailyTrigger))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(System.DayOfWeek[]))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(System.DayOfWeek))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.EnumPersonType))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(string[]))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(object[]))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(Settings.Advanced.EnumNotifRecipType))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.EnumComparsionType))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(Settings.Phrases.PhrasesSettings))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.PhrasesDatabase))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(Settings.Phrases.PhrasesContainer))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.PhrasesList))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(Settings.Phrases.Phrase))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(Settings.Advanced.AdvancedSettings))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.NotifRecipientsCollection))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(Settings.Advanced.NotifRecipient))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(Settings.Advanced.SchemaExtension))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(Settings.Advanced.SchemaExtensionProperty[]))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(Settings.Advanced.SchemaExtensionProperty))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.TenantsCollection))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(Settings.Advanced.Tenant))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(Settings.Security.RulesSecuritySettings))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.SecurityDescList))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(Settings.Security.SecurityDescExternalUser))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(Settings.Security.UserAccessRights))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.RulesAccessControlList))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(Settings.Security.RuleAccessRights))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(Settings.Security.SecurityDescUser))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(Settings.Security.SecurityDescGroup))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(Settings.RuleDesc[]))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(Settings.RuleDesc))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.ActionCollection))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.FilterCollection))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.Filter))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.FilterNot))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.FilterUserAdProperty))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.FilterUser))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.ADPropertyCompareCriterion))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.ADPropertyName))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.ADValueInteger))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.ADValueBinary))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.ADValueString))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.FilterUserOrganizationalUnit))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.FilterUserDistinguishedNameBased))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.DistinguishedName))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.FilterUserIsAdUser))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.FilterUserSmtpAddress))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.FilterUserExternal))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.FilterUserInternal))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.FilterUserDisabled))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.FilterOr))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.FilterUserIsMemberOfGroup))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.RuleProcessingOptions))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.Schedule))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.ScheduleWeekly))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.ScheduleTimeRange))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.ScheduleMonthly))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(CalneLia.ER.BaseObjects.EnumDays[]))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(CalneLia.ER.BaseObjects.EnumDays))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(CalneLia.ER.BaseObjects.EnumMonths[]))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(CalneLia.ER.BaseObjects.EnumMonths))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.ScheduleDaily))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.RuleDateRange))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(Settings.Actions.ActionModifySubject))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.TemplateText))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.PlaceholdersCollection))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.PlaceholderRecipientShort))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.PlaceholderBase))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.PlaceholderRotatingImage))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.PlaceholderRotatingText))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.PlaceholderOriginalSubject))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.PlaceholderOriginalSender))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.PlaceholderAutorespondMessage))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.PlaceholderDateTime))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.PlaceholderDateTimeGeneric))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.PlaceholderMessageAttachmentsFilenames))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.PlaceholderMessageID))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.PlaceholderMessageSubject))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.PlaceholderMessageTime))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.PlaceholderOriginalRecipient))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.PlaceholderCounter))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.PlaceholderQRCode))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.PlaceholderRtCloseTag))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.PlaceholderRtOpenTag))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.PlaceholderSenderEmailAsLink))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.PlaceholderSenderPhoto))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.PlaceholderSenderProperty))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.PlaceholderSenderWebPageAsLink))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.PlaceholderSendingServerName))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.PlaceholderUniqueNumber))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(Settings.Filters.FilterSubjectEquals))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(Settings.Filters.FilterFindKeyword))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(Settings.Filters.FilterFindKeyword.Keyword[]))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(Settings.Filters.FilterFindKeyword.Keyword))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(Settings.Actions.RemoveAttachments.ActionRemoveAttachments))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.AttachmentsFilenamesCollection[]))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.AttachmentsFilenamesCollection))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(Settings.Filters.Attachments.AttachmentsSizeDesc))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(Settings.Filters.Attachments.AttachmentsSizeDesc.SizeDesc))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.TemplateTextHtml))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.CompositionImages))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.CompositionImage))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(Settings.Actions.ActionBlockMessage))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(Settings.Actions.ActionForceEmailFormat))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(Settings.Actions.ActionRemoveStationery))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(Settings.Actions.ActionApplyInsertSignature))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.ActionApplyMessageComposition))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.CompositionLayoutsContainer))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.CompositionSectionBottom))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.CompositionSectionBase))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.CompositionSectionOptions))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.CompositionSectionOriginalMessage))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.CompositionSectionRight))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.CompositionSectionTop))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.CompositionLayoutPureText))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.CompositionLayoutRtf))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(Settings.Actions.ActionAutoRespond))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(Settings.Actions.ActionAutoRespond.CAttachmentsSettings))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.FilePathsList))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(Settings.Actions.ActionAutoRespond.CRuleActionAutoRespondOptions))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.RecipientDescList))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(Settings.Actions.RecipientDesc))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(Settings.Actions.RecipientDescOriginalSender))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(Settings.Actions.SenderDesc))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(Settings.Actions.SenderDescOriginalRecipient))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(Settings.Actions.ActionAddAttachment))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(Settings.Actions.ActionAddRecipients))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(Settings.Actions.ActionCompressAttachments))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(Settings.Actions.ActionForwardMessage))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.AddressVector))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(Settings.Actions.ActionRemoveKeyword))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.KeywordDescContainer))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(Settings.Phrases.KeywordDesc))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(Settings.Actions.ActionRemoveContent))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(Settings.Actions.ActionRemoveContentOptions))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.ContentCategoryDescContainer))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(Settings.Phrases.ContentCategoryDesc))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(Settings.Actions.ActionApplyInsertDisclaimer))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(Settings.Actions.ActionSenderAddressRewrite))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.RewriteAddresses))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(Settings.Actions.ActionApplyFullComposition))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(Settings.Filters.FilterMessageType))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(Settings.Filters.FilterAttachments))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(Settings.Filters.FilterFindContent))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(Settings.Filters.FilterSubjectRegex))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(Settings.Filters.FilterMessageDirection))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.RulesSnapshot))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.SyncRulesResult))]
    [global::System.SerializableAttribute()]
    public class CompositionLayoutHtml : object, global::System.Runtime.Serialization.IExtensibleDataObject, global::System.ComponentModel.INotifyPropertyChanged {
        
        // The long KnownType list on this class lets the serializer accept each listed type
        // wherever a member's declared type is a base class or object, such as elements of an
        // object array, while this type's graph is being read or written; a type outside that list
        // and the other known-type sources fails to deserialize there. This field is the layout's
        // store for undeclared incoming members.
        [global::System.NonSerializedAttribute()]
        private global::System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        // Bottom section; its type extends the base section with AfterReplyMessage, ExpandLeft and
        // ExpandRight. Null when the data omits it.
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private TenantsConfigurator.ProxySettingsStorage.CompositionSectionBottom BottomField;
        
        // The images object held by the HTML layout; null until the serializer or a caller assigns
        // it.
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private TenantsConfigurator.ProxySettingsStorage.CompositionImages ImagesField;
        
        // Left section; besides this concrete field type, CompositionSectionBase also names it as
        // a known type, so a member declared as the base can carry it.
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private TenantsConfigurator.ProxySettingsStorage.CompositionSectionLeft LeftField;
        
        // Original-message section, typed separately from the four side sections and not among the
        // base section's known types.
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private TenantsConfigurator.ProxySettingsStorage.CompositionSectionOriginalMessage OriginalMessageField;
        
        // Placeholders for the layout; replacing the collection raises Placeholders, but adding to
        // or removing from the held collection raises nothing on this object.
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private TenantsConfigurator.ProxySettingsStorage.PlaceholdersCollection PlaceholdersField;
        
        // Right section; like Left, also listed as a known subtype of CompositionSectionBase.
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private TenantsConfigurator.ProxySettingsStorage.CompositionSectionRight RightField;
        
        // Top section; null here means the layout carries no top section object at all, which
        // differs from a section whose Visible is false.
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private TenantsConfigurator.ProxySettingsStorage.CompositionSectionTop TopField;
        
        // Hidden from designers like the container's ExtensionData, since it only carries
        // round-tripped unknown members.
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public global::System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        // Written first: this class's members go out alphabetically as Bottom, Images, Left,
        // OriginalMessage, Placeholders, Right, Top, which also matches the order the fields are
        // declared in.
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public TenantsConfigurator.ProxySettingsStorage.CompositionSectionBottom Bottom {
            get {
                return this.BottomField;
            }
            set {
                // Identity check: replacing the bottom section with a fresh but equal copy still
                // raises Bottom.
                if ((object.ReferenceEquals(this.BottomField, value) != true)) {
                    this.BottomField = value;
                    this.RaisePropertyChanged("Bottom");
                }
            }
        }
        
        // Written as Images, second in alphabetical order.
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public TenantsConfigurator.ProxySettingsStorage.CompositionImages Images {
            get {
                return this.ImagesField;
            }
            set {
                // Assigning the already-held images object is a no-op, so binding frameworks that
                // write back the same instance cause no event.
                if ((object.ReferenceEquals(this.ImagesField, value) != true)) {
                    this.ImagesField = value;
                    this.RaisePropertyChanged("Images");
                }
            }
        }
        
        // Written as Left, third in alphabetical order.
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public TenantsConfigurator.ProxySettingsStorage.CompositionSectionLeft Left {
            get {
                return this.LeftField;
            }
            set {
                if ((object.ReferenceEquals(this.LeftField, value) != true)) {
                    this.LeftField = value;
                    this.RaisePropertyChanged("Left");
                }
            }
        }
        
        // Written as OriginalMessage, between Left and Placeholders alphabetically.
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public TenantsConfigurator.ProxySettingsStorage.CompositionSectionOriginalMessage OriginalMessage {
            get {
                return this.OriginalMessageField;
            }
            set {
                if ((object.ReferenceEquals(this.OriginalMessageField, value) != true)) {
                    this.OriginalMessageField = value;
                    this.RaisePropertyChanged("OriginalMessage");
                }
            }
        }
        
        // Written as Placeholders; IsRequired is false, so data without it leaves the property
        // null rather than an empty collection.
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public TenantsConfigurator.ProxySettingsStorage.PlaceholdersCollection Placeholders {
            get {
                return this.PlaceholdersField;
            }
            set {
                // Only a different collection instance, or null, passes this test; the
                // collection's own contents are never compared.
                if ((object.ReferenceEquals(this.PlaceholdersField, value) != true)) {
                    this.PlaceholdersField = value;
                    this.RaisePropertyChanged("Placeholders");
                }
            }
        }
        
        // Written as Right, sixth in alphabetical order.
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public TenantsConfigurator.ProxySettingsStorage.CompositionSectionRight Right {
            get {
                return this.RightField;
            }
            set {
                if ((object.ReferenceEquals(this.RightField, value) != true)) {
                    this.RightField = value;
                    this.RaisePropertyChanged("Right");
                }
            }
        }
        
        // Written as Top, the last member alphabetically.
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public TenantsConfigurator.ProxySettingsStorage.CompositionSectionTop Top {
            get {
                return this.TopField;
            }
            set {
                if ((object.ReferenceEquals(this.TopField, value) != true)) {
                    this.TopField = value;
                    this.RaisePropertyChanged("Top");
                }
            }
        }
        
        // Reports replacement of the seven layout members only; a section's own event reports
        // changes to its Content, Options or Visible.
        public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        // The same notification helper as the container's, kept separately because this class does
        // not derive from the container.
        protected void RaisePropertyChanged(string propertyName) {
            // Local copy guards against a concurrent unsubscribe between the check and the call.
            global::System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                // A new event-args object is allocated on every raised change, and only when at
                // least one handler is subscribed.
                propertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}

namespace TenantsConfigurator.ProxySettingsStorage {
    /// <summary>
    /// CompositionSectionBase
    /// </summary>
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [global::System.Runtime.Serialization.DataContractAttribute(Name="CompositionSectionBase", Namespace="http://www.calnelia.com")]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.CompositionSectionBottom))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.CompositionSectionTop))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.CompositionSectionLeft))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.CompositionSectionRight))]
    [global::System.SerializableAttribute()]
    public class CompositionSectionBase : object, global::System.Runtime.Serialization.IExtensibleDataObject, global::System.ComponentModel.INotifyPropertyChanged {
        
        /// <summary>
        /// The KnownType attributes on this class name Bottom, Top, Left and Right, so a member
        /// declared as CompositionSectionBase can be read back as any of those four subclasses, the
        /// concrete type taken from the type annotation in the data. This field stores members the
        /// contract does not declare, and a subclass instance shares this one field with its base.
        /// </summary>
        [global::System.NonSerializedAttribute()]
        private global::System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        /// <summary>
        /// Section body text; null when unset or absent from the data, which is distinct from an
        /// empty string.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ContentField;
        
        /// <summary>
        /// Section options object; null until assigned, and edits inside it do not raise events on
        /// the section.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private TenantsConfigurator.ProxySettingsStorage.CompositionSectionOptions OptionsField;
        
        /// <summary>
        /// As a bool it defaults to false, so a section created with new, or read from data that
        /// omits Visible, has Visible false until set.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool VisibleField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public global::System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        /// <summary>
        /// Written as Content; base-class members are written before a subclass's, so a bottom
        /// section emits Content, Options, Visible and then AfterReplyMessage, ExpandLeft,
        /// ExpandRight.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Content {
            get {
                return this.ContentField;
            }
            set {
                // For strings ReferenceEquals tests identity, so a string equal in text but held
                // in a different instance still raises Content; for example, the literal "ab"
                // followed by new string(new[] { 'a', 'b' }) counts as a change.
                if ((object.ReferenceEquals(this.ContentField, value) != true)) {
                    this.ContentField = value;
                    this.RaisePropertyChanged("Content");
                }
            }
        }
        
        /// <summary>
        /// Written as Options, between Content and Visible alphabetically.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public TenantsConfigurator.ProxySettingsStorage.CompositionSectionOptions Options {
            get {
                return this.OptionsField;
            }
            set {
                // Replacing the options object with null raises Options, so listeners must handle
                // a null value.
                if ((object.ReferenceEquals(this.OptionsField, value) != true)) {
                    this.OptionsField = value;
                    this.RaisePropertyChanged("Options");
                }
            }
        }
        
        /// <summary>
        /// Written as Visible, the last of the base section's members.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public bool Visible {
            get {
                return this.VisibleField;
            }
            set {
                // Value types compare by value through Equals, so from the default false, setting
                // Visible to true twice raises the event once, on the first call.
                if ((this.VisibleField.Equals(value) != true)) {
                    this.VisibleField = value;
                    this.RaisePropertyChanged("Visible");
                }
            }
        }
        
        /// <summary>
        /// Subclasses have no event of their own, so handlers attached to a bottom, top, left or
        /// right section subscribe here.
        /// </summary>
        public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        /// <summary>
        /// Protected so CompositionSectionBottom reports its three flags through this same event.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName) {
            // Local copy guards against a concurrent unsubscribe between the check and the call.
            global::System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                // The sender passed is the instance whose property changed, which for a subclass
                // object is the subclass instance itself.
                propertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}

namespace TenantsConfigurator.ProxySettingsStorage {
    /// <summary>
    /// CompositionSectionBottom
    /// </summary>
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [global::System.Runtime.Serialization.DataContractAttribute(Name="CompositionSectionBottom", Namespace="http://www.calnelia.com")]
    [global::System.SerializableAttribute()]
    public class CompositionSectionBottom : CompositionSectionBase {
        
        /// <summary>
        /// Starts false, like the other two flags here; OptionalField lets Serializable-style
        /// streams without it still load.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool AfterReplyMessageField;
        
        /// <summary>
        /// ExpandLeft flag, false unless set; the section stores it without checking it against the
        /// layout's Left section.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool ExpandLeftField;
        
        /// <summary>
        /// ExpandRight flag, false unless set; the section stores it without checking it against
        /// the layout's Right section.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool ExpandRightField;
        
        /// <summary>
        /// Written after the base members, the three flags follow alphabetically:
        /// AfterReplyMessage, ExpandLeft, ExpandRight.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public bool AfterReplyMessage {
            get {
                return this.AfterReplyMessageField;
            }
            set {
                // Compared by value, so only a real flip from false to true or back raises the
                // event.
                if ((this.AfterReplyMessageField.Equals(value) != true)) {
                    this.AfterReplyMessageField = value;
                    // Calls the protected base method, so handlers on this object's
                    // PropertyChanged, which is the base class's event, receive this name
                    // alongside Content, Options and Visible.
                    this.RaisePropertyChanged("AfterReplyMessage");
                }
            }
        }
        
        /// <summary>
        /// Written as ExpandLeft, between AfterReplyMessage and ExpandRight.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public bool ExpandLeft {
            get {
                return this.ExpandLeftField;
            }
            set {
                if ((this.ExpandLeftField.Equals(value) != true)) {
                    this.ExpandLeftField = value;
                    // The literal must match the property name so bindings on ExpandLeft refresh.
                    this.RaisePropertyChanged("ExpandLeft");
                }
            }
        }
        
        /// <summary>
        /// Written as ExpandRight, the last member of a bottom section in serialized order.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public bool ExpandRight {
            get {
                return this.ExpandRightField;
            }
            set {
                if ((this.ExpandRightField.Equals(value) != true)) {
                    this.ExpandRightField = value;
                    // Raised through the shared base event like the other two flags.
                    this.RaisePropertyChanged("ExpandRight");
                }
            }
        }
    }
}

#pragma warning restore 1591

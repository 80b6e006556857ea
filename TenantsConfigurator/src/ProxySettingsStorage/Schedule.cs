namespace TenantsConfigurator.ProxySettingsStorage {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PlaceholderOriginalRecipient))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Settings.Actions.RemoveAttachments.ActionRemoveAttachments.EnumScope))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Settings.Filters.EnumMessageDirection))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(EnumMailFormat))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(EnumOriginalMessageAction))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(EnumRecipientType))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(EnumMessageType))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(EnumTextualPlaceholderFormatting))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PlaceholderRotatingImageEnumWorkingMode))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PlaceholderRotatingTextEnumWorkingMode))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PlaceholderMessageAttachmentFilename))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PlaceholderMessageAttachmentsFilenamesEnumMode))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PlaceholderCounterEnumResetMode))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CScheduleTimeAndRangeDescEnumRangeType))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CScheduleTimeAndRangeDescEnumTimeType))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CScheduleDailyDescEnumDailyTrigger))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(DayOfWeek[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(DayOfWeek))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(EnumPersonType))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(string[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(object[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Settings.Advanced.EnumNotifRecipType))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(EnumComparsionType))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Settings.Phrases.PhrasesSettings))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PhrasesDatabase))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Settings.Phrases.PhrasesContainer))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PhrasesList))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Settings.Phrases.Phrase))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Settings.Advanced.AdvancedSettings))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(NotifRecipientsCollection))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Settings.Advanced.NotifRecipient))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Settings.Advanced.SchemaExtension))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Settings.Advanced.SchemaExtensionProperty[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Settings.Advanced.SchemaExtensionProperty))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsCollection))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Settings.Advanced.Tenant))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Settings.Security.RulesSecuritySettings))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(SecurityDescList))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Settings.Security.SecurityDescExternalUser))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Settings.Security.UserAccessRights))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(RulesAccessControlList))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Settings.Security.RuleAccessRights))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Settings.Security.SecurityDescUser))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Settings.Security.SecurityDescGroup))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Settings.RuleDesc[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Settings.RuleDesc))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ActionCollection))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(FilterCollection))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Filter))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(FilterNot))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(FilterUserAdProperty))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(FilterUser))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ADPropertyCompareCriterion))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ADPropertyName))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ADValueInteger))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ADValueBinary))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ADValueString))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(FilterUserOrganizationalUnit))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(FilterUserDistinguishedNameBased))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(DistinguishedName))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(FilterUserIsAdUser))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(FilterUserSmtpAddress))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(FilterUserExternal))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(FilterUserInternal))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(FilterUserDisabled))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(FilterOr))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(FilterUserIsMemberOfGroup))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(RuleProcessingOptions))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ScheduleWeekly))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ScheduleTimeRange))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ScheduleMonthly))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(EnumDays[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(EnumDays))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(EnumMonths[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(EnumMonths))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ScheduleYearly))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ScheduleDaily))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ScheduleSimpleFromTo))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(RuleDateRange))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Settings.Actions.ActionModifySubject))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TemplateText))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PlaceholdersCollection))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PlaceholderRecipientShort))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PlaceholderBase))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PlaceholderRotatingImage))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PlaceholderRotatingText))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PlaceholderRecipientAddress))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PlaceholderOriginalSubject))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PlaceholderOriginalSender))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PlaceholderAutorespondMessage))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PlaceholderDateTime))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PlaceholderDateTimeGeneric))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PlaceholderMessageAttachmentsFilenames))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PlaceholderMessageID))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PlaceholderMessageSubject))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PlaceholderMessageTime))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PlaceholderCounter))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PlaceholderQRCode))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PlaceholderRtCloseTag))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PlaceholderRtOpenTag))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PlaceholderSenderEmailAsLink))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PlaceholderSenderPhoto))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PlaceholderSenderProperty))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PlaceholderSenderWebPageAsLink))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PlaceholderSendingServerName))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PlaceholderUniqueNumber))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Settings.Filters.FilterSubjectEquals))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Settings.Filters.FilterFindKeyword))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Settings.Actions.RemoveAttachments.ActionRemoveAttachments.EnumProcessingType))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Settings.Filters.FilterFindKeyword.Keyword))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Settings.Actions.RemoveAttachments.ActionRemoveAttachments))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(AttachmentsFilenamesCollection[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(AttachmentsFilenamesCollection))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Settings.Filters.Attachments.AttachmentsSizeDesc))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Settings.Filters.Attachments.AttachmentsSizeDesc.SizeDesc))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TemplateTextHtml))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CompositionImages))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CompositionImage))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Settings.Actions.ActionBlockMessage))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Settings.Actions.ActionForceEmailFormat))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Settings.Actions.ActionRemoveStationery))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Settings.Actions.ActionApplyInsertSignature))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ActionApplyMessageComposition))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CompositionLayoutsContainer))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CompositionLayoutHtml))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CompositionSectionBottom))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CompositionSectionBase))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CompositionSectionOptions))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CompositionSectionLeft))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CompositionSectionOriginalMessage))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CompositionSectionRight))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CompositionSectionTop))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CompositionLayoutPureText))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CompositionLayoutRtf))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Settings.Actions.ActionAutoRespond))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Settings.Actions.RemoveAttachments.ActionRemoveAttachments.EnumNotification))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(FilePathsList))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Settings.Actions.ActionAutoRespond.CRuleActionAutoRespondOptions))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(RecipientDescList))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Settings.Actions.RecipientDesc))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Settings.Actions.RecipientDescOriginalSender))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Settings.Actions.SenderDesc))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Settings.Actions.SenderDescOriginalRecipient))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Settings.Actions.ActionAddAttachment))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Settings.Actions.ActionAddRecipients))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Settings.Actions.ActionCompressAttachments))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Settings.Actions.ActionForwardMessage))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(AddressVector))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Settings.Actions.ActionRemoveKeyword))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeywordDescContainer))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Settings.Phrases.KeywordDesc))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Settings.Actions.RemoveAttachments.ActionRemoveAttachments.EnumIfFileExists))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Settings.Actions.ActionRemoveContentOptions))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ContentCategoryDescContainer))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Settings.Phrases.ContentCategoryDesc))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Settings.Actions.ActionApplyInsertDisclaimer))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Settings.Actions.ActionSenderAddressRewrite))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(RewriteAddresses))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Settings.Actions.ActionApplyFullComposition))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Settings.Filters.FilterMessageType))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Settings.Filters.FilterAttachments))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Settings.Filters.FilterFindContent))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Settings.Filters.FilterSubjectRegex))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Settings.Filters.FilterMessageDirection))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(RulesSnapshot))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(SyncRulesResult))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Settings.Phrases.EnumPhraseType))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Settings.Phrases.EnumTextSearchLocation))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Settings.Filters.FilterFindKeyword.Keyword[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Settings.Actions.ActionAutoRespond.CAttachmentsSettings))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Settings.Actions.ActionRemoveContent))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyValuePairOfstringstring))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Settings.Actions.ActionAutoRespond.EnumTimeUnitType))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Settings.Actions.ActionRemoveContentOptions.EnumRemovalMode))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Settings.Filters.FilterAttachments.EnumAttachmentFilter))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Settings.Filters.Attachments.AttachmentsSizeDesc.EnumAttachmentSizeUnit))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Settings.Filters.Attachments.AttachmentsSizeDesc.EnumWhatToCheck))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Settings.EnumAttachmentFilesSource))]
    [System.Runtime.Serialization.DataContractAttribute(Name="Schedule", Namespace="http://www.calnelia.com")]
    public class Schedule : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool ActiveField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private object PatternField;
        
        [System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool Active {
            get {
                return this.ActiveField;
            }
            set {
                if ((this.ActiveField.Equals(value) != true)) {
                    this.ActiveField = value;
                    this.RaisePropertyChanged("Active");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public object Pattern {
            get {
                return this.PatternField;
            }
            set {
                if ((object.ReferenceEquals(this.PatternField, value) != true)) {
                    this.PatternField = value;
                    this.RaisePropertyChanged("Pattern");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}

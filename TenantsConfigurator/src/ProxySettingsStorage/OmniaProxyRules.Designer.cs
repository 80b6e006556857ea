namespace TenantsConfigurator.ProxySettingsStorage {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.Runtime.Serialization.DataContractAttribute(Name="CompositionLayoutRtf", Namespace="http://www.calnelia.com")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(FilterUser))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(FilterUserDisabled))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(RuleDateRange))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.Settings.Actions.ActionModifySubject))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ScheduleSimpleFromTo))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.Settings.Phrases.EnumTextSearchLocation))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.Settings.Actions.ActionAutoRespond.EnumTimeUnitType))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.Settings.Actions.ActionRemoveContentOptions.EnumRemovalMode))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.Settings.Filters.Attachments.AttachmentsSizeDesc.EnumAttachmentSizeUnit))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.Settings.Filters.Attachments.AttachmentsSizeDesc.EnumWhatToCheck))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.Settings.EnumAttachmentFilesSource))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyValuePairOfstringstring))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.Settings.Actions.RemoveAttachments.ActionRemoveAttachments.EnumIfFileExists))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.Settings.Actions.RemoveAttachments.ActionRemoveAttachments.EnumNotification))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.Settings.Actions.RemoveAttachments.ActionRemoveAttachments.EnumProcessingType))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.Settings.Actions.RemoveAttachments.ActionRemoveAttachments.EnumScope))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.Settings.Filters.FilterAttachments.EnumAttachmentFilter))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.Settings.Filters.EnumMessageDirection))]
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
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(DayOfWeek []))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(DayOfWeek))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(EnumPersonType))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(string []))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(object []))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.Settings.Advanced.EnumNotifRecipType))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(EnumComparsionType))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.Settings.Phrases.PhrasesSettings))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PhrasesDatabase))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.Settings.Phrases.PhrasesContainer))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PhrasesList))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.Settings.Phrases.Phrase))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.Settings.Advanced.AdvancedSettings))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(NotifRecipientsCollection))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.Settings.Advanced.NotifRecipient))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.Settings.Advanced.SchemaExtension))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.Settings.Advanced.SchemaExtensionProperty []))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.Settings.Advanced.SchemaExtensionProperty))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsCollection))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.Settings.Advanced.Tenant))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.Settings.Security.RulesSecuritySettings))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(SecurityDescList))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.Settings.Security.SecurityDescExternalUser))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.Settings.Security.UserAccessRights))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(RulesAccessControlList))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.Settings.Security.RuleAccessRights))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.Settings.Security.SecurityDescUser))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.Settings.Security.SecurityDescGroup))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.Settings.RuleDesc []))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.Settings.RuleDesc))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ActionCollection))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(FilterCollection))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Filter))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(FilterNot))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(FilterUserAdProperty))]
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
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(FilterOr))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(FilterUserIsMemberOfGroup))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(RuleProcessingOptions))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Schedule))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ScheduleWeekly))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ScheduleTimeRange))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ScheduleMonthly))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(EnumDays []))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(EnumDays))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(EnumMonths []))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(EnumMonths))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ScheduleYearly))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ScheduleDaily))]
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
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PlaceholderOriginalRecipient))]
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
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.Settings.Filters.FilterSubjectEquals))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.Settings.Filters.FilterFindKeyword))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.Settings.Filters.FilterFindKeyword.Keyword []))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.Settings.Filters.FilterFindKeyword.Keyword))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.Settings.Actions.RemoveAttachments.ActionRemoveAttachments))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(AttachmentsFilenamesCollection []))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(AttachmentsFilenamesCollection))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.Settings.Filters.Attachments.AttachmentsSizeDesc))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.Settings.Filters.Attachments.AttachmentsSizeDesc.SizeDesc))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TemplateTextHtml))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CompositionImages))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CompositionImage))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.Settings.Actions.ActionBlockMessage))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.Settings.Actions.ActionForceEmailFormat))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.Settings.Actions.ActionRemoveStationery))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.Settings.Actions.ActionApplyInsertSignature))]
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
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.Settings.Actions.ActionAutoRespond))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.Settings.Actions.ActionAutoRespond.CAttachmentsSettings))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(FilePathsList))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.Settings.Actions.ActionAutoRespond.CRuleActionAutoRespondOptions))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(RecipientDescList))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.Settings.Actions.RecipientDesc))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.Settings.Actions.RecipientDescOriginalSender))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.Settings.Actions.SenderDesc))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.Settings.Actions.SenderDescOriginalRecipient))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.Settings.Actions.ActionAddAttachment))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.Settings.Actions.ActionAddRecipients))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.Settings.Actions.ActionCompressAttachments))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.Settings.Actions.ActionForwardMessage))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(AddressVector))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.Settings.Actions.ActionRemoveKeyword))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeywordDescContainer))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.Settings.Phrases.KeywordDesc))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.Settings.Actions.ActionRemoveContent))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.Settings.Actions.ActionRemoveContentOptions))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ContentCategoryDescContainer))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.Settings.Phrases.ContentCategoryDesc))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.Settings.Actions.ActionApplyInsertDisclaimer))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.Settings.Actions.ActionSenderAddressRewrite))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(RewriteAddresses))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.Settings.Actions.ActionApplyFullComposition))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.Settings.Filters.FilterMessageType))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.Settings.Filters.FilterAttachments))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.Settings.Filters.FilterFindContent))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.Settings.Filters.FilterSubjectRegex))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.Settings.Filters.FilterMessageDirection))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(RulesSnapshot))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(SyncRulesResult))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.Settings.Phrases.EnumPhraseType))]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    public class CompositionLayoutRtf : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private CompositionSectionBottom BottomField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private PlaceholdersCollection PlaceholdersField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private CompositionSectionTop TopField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public CompositionSectionBottom Bottom {
            get {
                return this.BottomField;
            }
            set {
                if ((object.ReferenceEquals(this.BottomField, value) != true)) {
                    this.BottomField = value;
                    this.RaisePropertyChanged("Bottom");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public PlaceholdersCollection Placeholders {
            get {
                return this.PlaceholdersField;
            }
            set {
                if ((object.ReferenceEquals(this.PlaceholdersField, value) != true)) {
                    this.PlaceholdersField = value;
                    this.RaisePropertyChanged("Placeholders");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public CompositionSectionTop Top {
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
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="AddressVector", Namespace="http://www.calnelia.com", ItemName="string")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    public class AddressVector : System.Collections.Generic.List<string> {
    }
    
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="RewriteAddresses", Namespace="http://www.calnelia.com", ItemName="KeyValuePairOfstringstring")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    public class RewriteAddresses : System.Collections.Generic.List<KeyValuePairOfstringstring> {
    }
    
    [System.Runtime.Serialization.DataContractAttribute(Name="RulesSnapshot", Namespace="http://www.calnelia.com")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    public class RulesSnapshot : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string[] AllItemsIdsField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Settings.RuleDesc[] ChangedItemsField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string[] DeletedItemsIdsField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Settings.RuleDesc[] NewItemsField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string[] AllItemsIds {
            get {
                return this.AllItemsIdsField;
            }
            set {
                if ((object.ReferenceEquals(this.AllItemsIdsField, value) != true)) {
                    this.AllItemsIdsField = value;
                    this.RaisePropertyChanged("AllItemsIds");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Settings.RuleDesc[] ChangedItems {
            get {
                return this.ChangedItemsField;
            }
            set {
                if ((object.ReferenceEquals(this.ChangedItemsField, value) != true)) {
                    this.ChangedItemsField = value;
                    this.RaisePropertyChanged("ChangedItems");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string[] DeletedItemsIds {
            get {
                return this.DeletedItemsIdsField;
            }
            set {
                if ((object.ReferenceEquals(this.DeletedItemsIdsField, value) != true)) {
                    this.DeletedItemsIdsField = value;
                    this.RaisePropertyChanged("DeletedItemsIds");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Settings.RuleDesc[] NewItems {
            get {
                return this.NewItemsField;
            }
            set {
                if ((object.ReferenceEquals(this.NewItemsField, value) != true)) {
                    this.NewItemsField = value;
                    this.RaisePropertyChanged("NewItems");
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="CScheduleDailyDesc.EnumDailyTrigger", Namespace="http://schemas.datacontract.org/2004/07/ER.Shared.Settings.Scheduler")]
    public enum CScheduleDailyDescEnumDailyTrigger {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        EveryXDays = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        OnWeekdays = 1,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="CScheduleTimeAndRangeDesc.EnumRangeType", Namespace="http://schemas.datacontract.org/2004/07/ER.Shared.Settings.Scheduler")]
    public enum CScheduleTimeAndRangeDescEnumRangeType {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NoEndDate = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        EndBy = 1,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="CScheduleTimeAndRangeDesc.EnumTimeType", Namespace="http://schemas.datacontract.org/2004/07/ER.Shared.Settings.Scheduler")]
    public enum CScheduleTimeAndRangeDescEnumTimeType {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AllDay = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Range = 1,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="EnumPersonType", Namespace="http://schemas.datacontract.org/2004/07/ER.Shared.Settings.Filters")]
    public enum EnumPersonType {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Sender = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Recipient = 1,
    }
}

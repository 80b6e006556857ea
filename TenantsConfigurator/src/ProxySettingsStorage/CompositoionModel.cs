namespace TenantsConfigurator.ProxySettingsStorage
{
    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name = "CompositionSectionOptions", Namespace = "http://www.calnelia.com")]
    [System.SerializableAttribute()]
    public class CompositionSectionOptions : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged
    {

        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool DoNotInsertIfAlreadyExistsField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool RemoveExistingDisclaimerField;

        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData
        {
            get
            {
                return this.extensionDataField;
            }
            set
            {
                this.extensionDataField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool DoNotInsertIfAlreadyExists
        {
            get
            {
                return this.DoNotInsertIfAlreadyExistsField;
            }
            set
            {
                if ((this.DoNotInsertIfAlreadyExistsField.Equals(value) != true))
                {
                    this.DoNotInsertIfAlreadyExistsField = value;
                    this.RaisePropertyChanged("DoNotInsertIfAlreadyExists");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool RemoveExistingDisclaimer
        {
            get
            {
                return this.RemoveExistingDisclaimerField;
            }
            set
            {
                if ((this.RemoveExistingDisclaimerField.Equals(value) != true))
                {
                    this.RemoveExistingDisclaimerField = value;
                    this.RaisePropertyChanged("RemoveExistingDisclaimer");
                }
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null))
            {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name = "CompositionSectionOriginalMessage", Namespace = "http://www.calnelia.com")]
    [System.SerializableAttribute()]
    public class CompositionSectionOriginalMessage : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged
    {

        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool ExpandLeftField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool ExpandRightField;

        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData
        {
            get
            {
                return this.extensionDataField;
            }
            set
            {
                this.extensionDataField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool ExpandLeft
        {
            get
            {
                return this.ExpandLeftField;
            }
            set
            {
                if ((this.ExpandLeftField.Equals(value) != true))
                {
                    this.ExpandLeftField = value;
                    this.RaisePropertyChanged("ExpandLeft");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool ExpandRight
        {
            get
            {
                return this.ExpandRightField;
            }
            set
            {
                if ((this.ExpandRightField.Equals(value) != true))
                {
                    this.ExpandRightField = value;
                    this.RaisePropertyChanged("ExpandRight");
                }
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null))
            {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name = "CompositionSectionLeft", Namespace = "http://www.calnelia.com")]
    [System.SerializableAttribute()]
    public class CompositionSectionLeft : TenantsConfigurator.ProxySettingsStorage.CompositionSectionBase
    {
    }

    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name = "CompositionSectionRight", Namespace = "http://www.calnelia.com")]
    [System.SerializableAttribute()]
    public class CompositionSectionRight : TenantsConfigurator.ProxySettingsStorage.CompositionSectionBase
    {
    }

    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name = "CompositionSectionTop", Namespace = "http://www.calnelia.com")]
    [System.SerializableAttribute()]
    public class CompositionSectionTop : TenantsConfigurator.ProxySettingsStorage.CompositionSectionBase
    {

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool ExpandLeftField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool ExpandRightField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool ExpandLeft
        {
            get
            {
                return this.ExpandLeftField;
            }
            set
            {
                if ((this.ExpandLeftField.Equals(value) != true))
                {
                    this.ExpandLeftField = value;
                    this.RaisePropertyChanged("ExpandLeft");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool ExpandRight
        {
            get
            {
                return this.ExpandRightField;
            }
            set
            {
                if ((this.ExpandRightField.Equals(value) != true))
                {
                    this.ExpandRightField = value;
                    this.RaisePropertyChanged("ExpandRight");
                }
            }
        }
    }

    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name = "CompositionLayoutPureText", Namespace = "http://www.calnelia.com")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.Settings.Advanced.AdvancedSettings))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.RecipientDescList))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.Settings.Actions.RecipientDesc))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.Settings.Actions.SenderDesc))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.Settings.Actions.SenderDescOriginalRecipient))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.Settings.Actions.ActionForwardMessage))]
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
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.Settings.Phrases.EnumTextSearchLocation))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.EnumMonths))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.Settings.Actions.ActionApplyInsertDisclaimer))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.Settings.Actions.ActionSenderAddressRewrite))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.RewriteAddresses))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.Settings.Actions.ActionApplyFullComposition))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.Settings.Filters.FilterMessageType))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.Settings.Filters.FilterAttachments))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.Settings.Filters.FilterFindContent))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.Settings.Filters.FilterFindKeyword.Keyword))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.Settings.Filters.FilterSubjectEquals))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.Settings.Filters.FilterSubjectRegex))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.Settings.Filters.FilterMessageDirection))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.Settings.Phrases.EnumPhraseType))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.Settings.Filters.EnumMessageDirection))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.EnumMailFormat))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.EnumOriginalMessageAction))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.EnumRecipientType))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.EnumMessageType))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.EnumTextualPlaceholderFormatting))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.PlaceholderRotatingImageEnumWorkingMode))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.PlaceholderRotatingTextEnumWorkingMode))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.PlaceholderMessageAttachmentFilename))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.PlaceholderMessageAttachmentsFilenamesEnumMode))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.PlaceholderCounterEnumResetMode))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.CScheduleTimeAndRangeDescEnumRangeType))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.CScheduleTimeAndRangeDescEnumTimeType))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.CScheduleDailyDescEnumDailyTrigger))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.DayOfWeek[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.DayOfWeek))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.EnumPersonType))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(string[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(object[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.Settings.Advanced.EnumNotifRecipType))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.EnumComparsionType))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.Settings.Phrases.PhrasesSettings))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.PhrasesDatabase))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.Settings.Phrases.PhrasesContainer))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.PhrasesList))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.Settings.Phrases.Phrase))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.NotifRecipientsCollection))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.Settings.Advanced.NotifRecipient))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.Settings.Advanced.SchemaExtension))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.Settings.Advanced.SchemaExtensionProperty[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.Settings.Advanced.SchemaExtensionProperty))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.TenantsCollection))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.Settings.Advanced.Tenant))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.Settings.Security.RulesSecuritySettings))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.SecurityDescList))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.Settings.Security.SecurityDescExternalUser))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.Settings.Security.UserAccessRights))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.RulesAccessControlList))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.Settings.Security.RuleAccessRights))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.Settings.Security.SecurityDescUser))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.Settings.Security.SecurityDescGroup))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.Settings.RuleDesc[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.Settings.RuleDesc))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.ActionCollection))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.FilterCollection))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.Filter))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.FilterNot))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.FilterUserAdProperty))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.FilterUser))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.ADPropertyCompareCriterion))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.ADPropertyName))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.ADValueInteger))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.ADValueBinary))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.ADValueString))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.FilterUserOrganizationalUnit))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.FilterUserDistinguishedNameBased))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.DistinguishedName))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.FilterUserIsAdUser))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.FilterUserSmtpAddress))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.FilterUserExternal))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.FilterUserInternal))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.FilterUserDisabled))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.FilterOr))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.FilterUserIsMemberOfGroup))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.RuleProcessingOptions))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.Schedule))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.ScheduleWeekly))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.ScheduleTimeRange))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.ScheduleMonthly))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.EnumDays[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.EnumDays))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.EnumMonths[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.ScheduleYearly))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.ScheduleDaily))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.ScheduleSimpleFromTo))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.RuleDateRange))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.Settings.Actions.ActionModifySubject))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.TemplateText))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.PlaceholdersCollection))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.PlaceholderRecipientShort))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.PlaceholderBase))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.PlaceholderRotatingImage))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.PlaceholderRotatingText))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.PlaceholderRecipientAddress))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.PlaceholderOriginalSubject))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.PlaceholderOriginalSender))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.PlaceholderAutorespondMessage))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.PlaceholderDateTime))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.PlaceholderDateTimeGeneric))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.PlaceholderMessageAttachmentsFilenames))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.PlaceholderMessageID))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.PlaceholderMessageSubject))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.PlaceholderMessageTime))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.PlaceholderOriginalRecipient))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.PlaceholderCounter))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.PlaceholderQRCode))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.PlaceholderRtCloseTag))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.PlaceholderRtOpenTag))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.PlaceholderSenderEmailAsLink))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.PlaceholderSenderPhoto))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.PlaceholderSenderProperty))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.PlaceholderSenderWebPageAsLink))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.PlaceholderSendingServerName))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.PlaceholderUniqueNumber))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.Settings.Filters.FilterFindKeyword))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.Settings.Filters.FilterFindKeyword.Keyword[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.Settings.Actions.RemoveAttachments.ActionRemoveAttachments))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.AttachmentsFilenamesCollection[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.AttachmentsFilenamesCollection))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.Settings.Filters.Attachments.AttachmentsSizeDesc))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.Settings.Filters.Attachments.AttachmentsSizeDesc.SizeDesc))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.TemplateTextHtml))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.CompositionImages))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.CompositionImage))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.Settings.Actions.ActionBlockMessage))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.Settings.Actions.ActionForceEmailFormat))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.Settings.Actions.ActionRemoveStationery))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.Settings.Actions.ActionApplyInsertSignature))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.ActionApplyMessageComposition))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.CompositionLayoutsContainer))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.CompositionLayoutHtml))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.CompositionSectionBottom))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.CompositionSectionBase))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.CompositionSectionOptions))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.CompositionSectionLeft))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.CompositionSectionOriginalMessage))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.CompositionSectionRight))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.CompositionSectionTop))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.CompositionLayoutRtf))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.Settings.Actions.ActionAutoRespond))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.Settings.Actions.ActionAutoRespond.CAttachmentsSettings))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.FilePathsList))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.Settings.Actions.ActionAutoRespond.CRuleActionAutoRespondOptions))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.Settings.Actions.RecipientDescOriginalSender))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.Settings.Actions.ActionAddAttachment))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.Settings.Actions.ActionAddRecipients))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.Settings.Actions.ActionCompressAttachments))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.AddressVector))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.Settings.Actions.ActionRemoveKeyword))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.KeywordDescContainer))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.Settings.Phrases.KeywordDesc))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.Settings.Actions.ActionRemoveContent))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.Settings.Actions.ActionRemoveContentOptions))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.ContentCategoryDescContainer))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.Settings.Phrases.ContentCategoryDesc))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.RulesSnapshot))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TenantsConfigurator.ProxySettingsStorage.SyncRulesResult))]
    public class CompositionLayoutPureText : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged
    {

        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private TenantsConfigurator.ProxySettingsStorage.CompositionSectionBottom BottomField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private TenantsConfigurator.ProxySettingsStorage.PlaceholdersCollection PlaceholdersField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private TenantsConfigurator.ProxySettingsStorage.CompositionSectionTop TopField;

        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData
        {
            get
            {
                return this.extensionDataField;
            }
            set
            {
                this.extensionDataField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public TenantsConfigurator.ProxySettingsStorage.CompositionSectionBottom Bottom
        {
            get
            {
                return this.BottomField;
            }
            set
            {
                if ((object.ReferenceEquals(this.BottomField, value) != true))
                {
                    this.BottomField = value;
                    this.RaisePropertyChanged("Bottom");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public TenantsConfigurator.ProxySettingsStorage.PlaceholdersCollection Placeholders
        {
            get
            {
                return this.PlaceholdersField;
            }
            set
            {
                if ((object.ReferenceEquals(this.PlaceholdersField, value) != true))
                {
                    this.PlaceholdersField = value;
                    this.RaisePropertyChanged("Placeholders");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public TenantsConfigurator.ProxySettingsStorage.CompositionSectionTop Top
        {
            get
            {
                return this.TopField;
            }
            set
            {
                if ((object.ReferenceEquals(this.TopField, value) != true))
                {
                    this.TopField = value;
                    this.RaisePropertyChanged("Top");
                }
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null))
            {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}

/*
 * Holds the help, documentation, support and purchase links that the program's windows, dialogs
 * and wizards open, as a flat data contract of string properties with no logic of its own. Every
 * property is a DataMember, so DataContractSerializer reads and writes each one as an element
 * named after the property, in alphabetical order rather than source order. A null value is still
 * written, as a nil element. The Description attributes record where each link appears, and
 * DefaultValue attributes give a fallback URL for many members.
 */
using System;
using System.Runtime.Serialization;

namespace ER.Configuration
{
	/// <summary>
	/// With no Namespace set, the contract uses the default data contract namespace derived from
	/// the CLR namespace ER.Configuration, unlike NetworkConfig. A stored file must carry that
	/// namespace on its root element or the serializer rejects it.
	/// </summary>
	[DataContract]
	public class HelpConfig
	{
		/// <summary>
		/// DefaultValueAttribute is metadata only. Neither the compiler nor DataContractSerializer
		/// assigns it, and the serializer does not run constructors, so if the stored file lacks
		/// this element the property stays null. Code that wants the fallback must read the
		/// attribute itself, for example through TypeDescriptor. A PropertyGrid uses the same
		/// attribute to decide whether a value counts as default.
		/// </summary>
		[DataMember]
		[System.ComponentModel.Description("Link do głównej strony programu")]
		[System.ComponentModel.DefaultValue(@"https://www.vendor.example/exchange-rules-pro/")]
		public string ProductMainPage { get; set; }
		/// <summary>
		/// Has no DefaultValue, so a missing element leaves it null with nothing to fall back on.
		/// Element names come from the property names, so renaming this or any other member stops
		/// existing files from filling it.
		/// </summary>
		[DataMember]
		[System.ComponentModel.Description("Link na oknie głównym prowadzący do strony kontaktowej z suppertem")]
		public string MainWindowTechnicalSupportLink { get; set; }
		/// <summary>
		/// Points at the documentation root, while most later defaults point at individual pages or
		/// anchors within the same guide.
		/// </summary>
		[DataMember]
		[System.ComponentModel.Description("Link do głównej strony dokumentacji")]
		[System.ComponentModel.DefaultValue(@"https://www.vendor.example/exchange-rules-pro/userguide/")]
		public string UserGuide { get; set; }

		/// <summary>
		/// The EditorHelp members serve dialogs of the HTML editor, and none of them has a
		/// DefaultValue, so each depends entirely on the stored file. Many share the same generic
		/// description, so in a PropertyGrid-style viewer only the property name tells them apart.
		/// </summary>
		[DataMember]
		[System.ComponentModel.Description("Html edytor.")]
		public string EditorHelpHyperlinkEditor { get; set; }
		[DataMember]
		[System.ComponentModel.Description("Html edytor - Web Analytics Tools")]
		public string EditorHelpWebAnalyticsTools { get; set; }
		[DataMember]
		[System.ComponentModel.Description("Html edytor.")]
		public string EditorHelpInserPicture { get; set; }
		[DataMember]
		[System.ComponentModel.Description("Html edytor.")]
		public string EditorHelpTableCellEditor { get; set; }
		[DataMember]
		[System.ComponentModel.Description("Html edytor.")]
		public string EditorHelpTableColumnEditor { get; set; }
		[DataMember]
		[System.ComponentModel.Description("Html edytor.")]
		public string EditorHelpTableEditor { get; set; }
		[DataMember]
		[System.ComponentModel.Description("Html edytor.")]
		public string EditorHelpTableRowEditor { get; set; }
		[DataMember]
		[System.ComponentModel.Description("Html edytor.")]
		public string EditorHelpSectionOptions { get; set; }
		[DataMember]
		[System.ComponentModel.Description("Html edytor.")]
		public string EditorHelpInsertQRCodeImage { get; set; }
		[DataMember]
		[System.ComponentModel.Description("Html edytor.")]
		public string EditorHelpInsertPhoto { get; set; }
		[DataMember]
		[System.ComponentModel.Description("Html edytor.")]
		public string EditorHelpFormatting { get; set; }
		/// <summary>
		/// Together with the next three members, the description names the specific editor feature
		/// rather than the generic editor text.
		/// </summary>
		[DataMember]
		[System.ComponentModel.Description("Html edytor - właściwości paragrafu")]
		public string EditorHelpParagraphProperties { get; set; }
		[DataMember]
		[System.ComponentModel.Description("Html edytor - właściwości placeholdera Social link")]
		public string EditorHelpSocialLinks { get; set; }
		[DataMember]
		[System.ComponentModel.Description("Html edytor - Insert Html snippet")]
		public string EditorHelpInsertHtmlSnippet { get; set; }
		[DataMember]
		[System.ComponentModel.Description("Html edytor - One click surveys")]
		public string EditorHelpOneClickSurveys { get; set; }

		/// <summary>
		/// The only link for the library editor; help for its main window, with no default.
		/// </summary>
		[DataMember]
		[System.ComponentModel.Description("Library edytor. Link do helpa dla głównego okna programu.")]
		public string LibraryHelpMainWindow { get; set; }

		/// <summary>
		/// The four Notification members are the links offered on critical notifications: ordering,
		/// support contact, program website and the activation manual. None has a default, so any
		/// of them may deserialize to null.
		/// </summary>
		[DataMember]
		[System.ComponentModel.Description("Critical notifications. Link do strony z zamówieniami.")]
		public string NotificationOrderProgram { get; set; }
		[DataMember]
		[System.ComponentModel.Description("Critical notifications. Link do strony kontaktu z supportem.")]
		public string NotificationContactSupport { get; set; }
		[DataMember]
		[System.ComponentModel.Description("Critical notifications. Link do głównej strony programu.")]
		public string NotificationProgramWebsite { get; set; }
		[DataMember]
		[System.ComponentModel.Description("Critical notifications. Link do manuala z aktywacją programu.")]
		public string NotificationProgramActivation { get; set; }

		/// <summary>
		/// The PhrasesEditor members map onto the phrase editor's main window and its new-category,
		/// add-phrase and edit-phrase dialogs, in that order; none has a default.
		/// </summary>
		[DataMember]
		[System.ComponentModel.Description("Edytor fraz. Link do helpa strony głównej.")]
		public string PhrasesEditorMainWindowHelp { get; set; }
		[DataMember]
		[System.ComponentModel.Description("Edytor fraz. Link do helpa dialogu dodawnia nowej kategorii.")]
		public string PhrasesEditorNewCategoryHelp { get; set; }
		[DataMember]
		[System.ComponentModel.Description("Edytor fraz. Link do helpa dialogu dodawania nowej frazy.")]
		public string PhrasesEditorAddPhraseHelp { get; set; }
		[DataMember]
		[System.ComponentModel.Description("Edytor fraz. Link do helpa dialogu edytowania frazy.")]
		public string PhrasesEditorEditPhraseHelp { get; set; }

		/// <summary>
		/// Help for the autoresponder action editor's attachments dialog; the next member covers
		/// its options dialog.
		/// </summary>
		[DataMember]
		[System.ComponentModel.Description("Edytor akcji autorespond. Link do helpa dialogu dodawania attachmentów do autorespondera.")]
		public string ActionAutoresponderAttachmentsHelp { get; set; }
		[DataMember]
		[System.ComponentModel.Description("Edytor akcji autorespond. Link do helpa dialogu opcji autorespondera.")]
		public string ActionAutoresponderOptionsHelp { get; set; }
		/// <summary>
		/// Help for the rules security dialog that adds an external user identified by user name
		/// and password.
		/// </summary>
		[DataMember]
		[System.ComponentModel.Description("Dialog rules security. Link do helpa dialogu dodawania usera externalnego identyfikowanego przez user name i password.")]
		public string RulesSecurityExternalUserHelp { get; set; }
		/// <summary>
		/// Help for the server log explorer dialog; no default.
		/// </summary>
		[DataMember]
		[System.ComponentModel.Description("Dialog exploratora logów serwera.")]
		public string LogsExplorerServerHelp { get; set; }
		/// <summary>
		/// The first Sent Items Update link, shown on the options dialog to explain why one option
		/// is greyed out. Unlike it, every SIU member from SiuInstallationErrorsHelp through
		/// SiuInstallationParamsHelpOffice365ManualApplicationRegistration has a DefaultValue. All
		/// of those except the manual AAD registration link point to anchors on one guide page.
		/// </summary>
		[DataMember]
		[System.ComponentModel.Description("Sent items update. Link na dialogu z opcjami wyjaśniający dlaczego jedna opcja jest wyszarzona")]
		public string SiuConfigGrayedOutHelp { get; set; }
		/// <summary>
		/// Help for the window that lists errors from the SIU installation.
		/// </summary>
		[DataMember]
		[System.ComponentModel.Description("Sent items update. Help do okna z raportem błędów z instalacji SIU.")]
		[System.ComponentModel.DefaultValue(@"https://www.vendor.example/userguide/exchange-rules-pro/sent-items-update.htm#error-list")]
		public string SiuInstallationErrorsHelp { get; set; }
		/// <summary>
		/// Reached from What's new, this leads to the manual section on the SIU configuration
		/// wizard.
		/// </summary>
		[DataMember]
		[System.ComponentModel.Description("Sent items update. Help z What's new kierujący do strony manuala wizarda konfiguracji SIU")]
		[System.ComponentModel.DefaultValue(@"https://www.vendor.example/userguide/exchange-rules-pro/sent-items-update.htm#configuration")]
		public string SiuInstallationParamsHelpConfiguration { get; set; }
		/// <summary>
		/// Covers the wizard step that decides whether the EWS address comes from Autodiscover or
		/// is entered by hand.
		/// </summary>
		[DataMember]
		[System.ComponentModel.Description("Sent items update. Help do okna konfigurującego dane dostępowe do servera Exchange dla SIU. W tym kroku wizarda podaje się czy adres EWS-a ma być brany z Autodiscovera lub podaje się go ręcznie.")]
		[System.ComponentModel.DefaultValue(@"https://www.vendor.example/userguide/exchange-rules-pro/sent-items-update.htm#server-connection")]
		public string SiuInstallationParamsHelpEWSConfig { get; set; }
		/// <summary>
		/// Covers the wizard step where the user name and password that SIU uses to connect to the
		/// server are entered.
		/// </summary>
		[DataMember]
		[System.ComponentModel.Description("Sent items update. Help do okna konfigurującego dane dostępowe do servera Exchange dla SIU. W tym kroku wizarda podaje się nazwę usera i hasło z którym SIU będzie zgłaszać się do serwera.")]
		[System.ComponentModel.DefaultValue(@"https://www.vendor.example/userguide/exchange-rules-pro/sent-items-update.htm#siu-account")]
		public string SiuInstallationParamsHelp { get; set; }
		/// <summary>
		/// Covers the wizard step that shows the checklist used to configure SIU.
		/// </summary>
		[DataMember]
		[System.ComponentModel.Description("Sent items update. Help do okna konfigurującego dane dostępowe do servera Exchange dla SIU. W tym kroku wizarda wyświetlana jest check lista na której konfiguruje się SIU.")]
		[System.ComponentModel.DefaultValue(@"https://www.vendor.example/userguide/exchange-rules-pro/sent-items-update.htm#siu-checklist")]
		public string SiuInstallationParamsHelpChecklist { get; set; }
		/// <summary>
		/// Covers the wizard step that chooses between an on-premises Exchange environment and a
		/// hybrid one.
		/// </summary>
		[DataMember]
		[System.ComponentModel.Description("Sent items update. Help do okna w którym wybieramy środowisko. W tym kroku wizarda wybieramy czy będziemy konfigurować SIU na Exchange on-premises czy na środowisku hybrydowym.")]
		[System.ComponentModel.DefaultValue(@"https://www.vendor.example/userguide/exchange-rules-pro/sent-items-update.htm#environment")]
		public string SiuInstallationParamsHelpEnvironment { get; set; }
		/// <summary>
		/// This member, ErrorSetRights and ErrorTestRights cover failures in the checklist step:
		/// creating the user, granting impersonation rights and testing them.
		/// </summary>
		[DataMember]
		[System.ComponentModel.Description("Sent items update. Help do okna konfigurującego dane dostępowe do servera Exchange dla SIU. W kroku wizarda w której jest checklista wystąpił błąd podczas tworzenia usera.")]
		[System.ComponentModel.DefaultValue(@"https://www.vendor.example/userguide/exchange-rules-pro/sent-items-update.htm#create-user-error")]
		public string SiuInstallationParamsHelpErrorCreateUser { get; set; }
		/// <summary>
		/// This member and the next two cover failed checks or actions on the wizard's
		/// Configuration tab: connecting to the AAD application in the customer's tenant,
		/// connecting to Office 365 EWS, and creating that application.
		/// </summary>
		[DataMember]
		[System.ComponentModel.Description("Sent items update. Help do błędów checka/akcji sprawdzania połączenia do aplikacji w AAD w tenancie klienta na zakładce Configuration na Wizardzie.")]
		[System.ComponentModel.DefaultValue(@"https://www.vendor.example/userguide/exchange-rules-pro/sent-items-update.htm#office-365-connection-to-application-error")]
		public string SiuInstallationParamsHelpErrorOffice365ConnectionToApplication { get; set; }
		[DataMember]
		[System.ComponentModel.Description("Sent items update. Help do błędów checka/akcji sprawdzania połączenia do EWS w Office 365 na zakładce Configuration na Wizardzie.")]
		[System.ComponentModel.DefaultValue(@"https://www.vendor.example/userguide/exchange-rules-pro/sent-items-update.htm#office-365-connection-to-ews-error")]
		public string SiuInstallationParamsHelpErrorOffice365ConnectionToOffice365Ews { get; set; }
		[DataMember]
		[System.ComponentModel.Description("Sent items update. Help do błędów checka/akcji zakładania aplikacji w AAD w tenancie klienta na zakładce Configuration na Wizardzie.")]
		[System.ComponentModel.DefaultValue(@"https://www.vendor.example/userguide/exchange-rules-pro/sent-items-update.htm#office-365-create-application-error")]
		public string SiuInstallationParamsHelpErrorOffice365CreateApplication { get; set; }
		[DataMember]
		[System.ComponentModel.Description("Sent items update. Help do okna konfigurującego dane dostępowe do servera Exchange dla SIU. W kroku wizarda w której jest checklista wystąpił błąd podczas nadawania Impersonation Rights.")]
		[System.ComponentModel.DefaultValue(@"https://www.vendor.example/userguide/exchange-rules-pro/sent-items-update.htm#impersonation-rights-error")]
		public string SiuInstallationParamsHelpErrorSetRights { get; set; }
		[DataMember]
		[System.ComponentModel.Description("Sent items update. Help do okna konfigurującego dane dostępowe do servera Exchange dla SIU. W kroku wizarda w której jest checklista wystąpił błąd podczas testowania Impersonation Rights.")]
		[System.ComponentModel.DefaultValue(@"https://www.vendor.example/userguide/exchange-rules-pro/sent-items-update.htm#test-rights-error")]
		public string SiuInstallationParamsHelpErrorTestRights { get; set; }
		/// <summary>
		/// Unlike its neighbours, this default is a knowledge base article rather than a guide
		/// anchor. It is used when the user chooses to register the AAD application manually.
		/// </summary>
		[DataMember]
		[System.ComponentModel.Description("Sent items update. Help KB opisującego jak manualnie założyć aplikację AAD w tenancie klienta gdy user zdecyduje się na manualną rejestrację aplikacji.")]
		[System.ComponentModel.DefaultValue(@"https://www.vendor.example/kb/app-registration-in-azure-ad")]
		public string SiuInstallationParamsHelpHowToRegisterApplicationManuallyInAAD { get; set; }
		/// <summary>
		/// This member covers the window that chooses how the application is registered in the
		/// tenant; the next covers the parameters for manual registration.
		/// </summary>
		[DataMember]
		[System.ComponentModel.Description("Sent items update. Help do okna w którym wybieramy sposób rejestracji aplikacji w tenancie klienta w AAD.")]
		[System.ComponentModel.DefaultValue(@"https://www.vendor.example/userguide/exchange-rules-pro/sent-items-update.htm#office-365-application-registration")]
		public string SiuInstallationParamsHelpOffice365ApplicationRegistration { get; set; }
		[DataMember]
		[System.ComponentModel.Description("Sent items update. Help do okna w którym określamy parametry manualnej rejestracji aplikacji w tenancie klienta w AAD.")]
		[System.ComponentModel.DefaultValue(@"https://www.vendor.example/userguide/exchange-rules-pro/sent-items-update.htm#office-365-manual-application-registration")]
		public string SiuInstallationParamsHelpOffice365ManualApplicationRegistration { get; set; }
		/// <summary>
		/// Help for the rules tester's main window; the last SIU-style default before the
		/// options-dialog links.
		/// </summary>
		[DataMember]
		[System.ComponentModel.Description("Tester. Help do okna głównego.")]
		[System.ComponentModel.DefaultValue(@"https://www.vendor.example/userguide/exchange-rules-pro/rules-tester.htm")]
		public string TesterMainWindowHelp { get; set; }

		/// <summary>
		/// The ProgramSettings members link the pages of the program options dialog: schema
		/// extension, sent items update, client authentication, message splitting, log files,
		/// connection, recipient blacklists and categories. None has a default.
		/// </summary>
		[DataMember]
		[System.ComponentModel.Description("Dialog opcji programu. Help do strony Schema extension.")]
		public string ProgramSettingsHelpSchemaExtension { get; set; }
		[DataMember]
		[System.ComponentModel.Description("Dialog opcji programu. Help do strony sent items update.")]
		public string ProgramSettingsHelpSentItemsUpdate { get; set; }
		[DataMember]
		[System.ComponentModel.Description("Dialog opcji programu. Help do strony client authentication.")]
		public string ProgramSettingsHelpClientAuthentication { get; set; }
		[DataMember]
		[System.ComponentModel.Description("Dialog opcji programu. Help do strony message splitting.")]
		public string ProgramSettingsHelpMessageSplitting { get; set; }
		[DataMember]
		[System.ComponentModel.Description("Dialog opcji programu. Help do strony log files")]
		public string ProgramSettingsHelpLogFiles { get; set; }
		[DataMember]
		[System.ComponentModel.Description("Dialog opcji programu. Help do strony connection")]
		public string ProgramSettingsConnection { get; set; }
		[DataMember]
		[System.ComponentModel.Description("Dialog opcji programu. Help dla strony recipients blacklists")]
		public string ProgramSettingsHelpRecipientsBlacklists { get; set; }
		/// <summary>
		/// Explains how to use the unsubscribe mechanism. It is related to
		/// UnsubscribeLinkPlaceholderHelp further down, which unlike this member has a default.
		/// </summary>
		[DataMember]
		[System.ComponentModel.Description("Jak używać mechanizmu Unsubscribe")]
		public string HowToUseUnsubscribeMechanism { get; set; }
		[DataMember]
		[System.ComponentModel.Description("Dialog opcji programu. Help dla strony Categories")]
		public string ProgramSettingsHelpCategories { get; set; }
		/// <summary>
		/// Help for the window that sets which mailboxes SIU is active for.
		/// </summary>
		[DataMember]
		[System.ComponentModel.Description("Okno konfiguracji skrzynek, dla których SIU jest aktywne")]
		public string SentItemsUpdaterMailboxesScope { get; set; }
		/// <summary>
		/// Help for the scheduler window that sets a rule's time ranges.
		/// </summary>
		[DataMember]
		[System.ComponentModel.Description("Okno konfiguracji zakresów czasowych reguły - Scheduler")]
		public string SchedulerHelp { get; set; }
		/// <summary>
		/// Help for the window that defines a custom placeholder.
		/// </summary>
		[DataMember]
		[System.ComponentModel.Description("Okno definiowania customowego placeholdera")]
		public string SchemaExtensionsCustomPlaceholder { get; set; }

		/// <summary>
		/// This member and the next supply the learn-more link on the conditions and exceptions
		/// panels; neither has a default.
		/// </summary>
		[DataMember]
		[System.ComponentModel.Description("Panel definiowania conditions. Tekst learn more.")]
		public string PanelConditionsLearnMore { get; set; }

		[DataMember]
		[System.ComponentModel.Description("Panel definiowania exceptions. Tekst learn more.")]
		public string PanelExceptionsLearnMore { get; set; }

		/// <summary>
		/// Help for the window that sets email addresses with placeholders in the Forward Message
		/// action.
		/// </summary>
		[DataMember]
		[System.ComponentModel.Description("Okno ustawiania adresów email z placeholderami w akcji Forward Message")]
		public string ActionForwardMessageEmailAddressWithPlaceholdersHelp { get; set; }

		/// <summary>
		/// Opened by the Upgrade to Pro button. Its default is an anchor on a pricing page that
		/// differs from QuickTourPricing's default, so the two are changed independently.
		/// </summary>
		[DataMember]
		[System.ComponentModel.Description("Link do strony programu wyświetlanej po kliknięciu przycisku Upgrade to Pro")]
		[System.ComponentModel.DefaultValue(@"https://www.vendor.example/exchange-rules-family/pricing/#get-pro-version")]
		public string UpgradeToPro { get; set; }

		/// <summary>
		/// This member and the next are shown on the summary window after a Quick Rule is created.
		/// The support default here differs from QuickTourContactCustomerSupport's.
		/// </summary>
		[DataMember]
		[System.ComponentModel.Description("Link do manuala na oknie wyświetlanym po utworzeniu Quick Rule")]
		[System.ComponentModel.DefaultValue(@"https://www.vendor.example/userguide/exchange-rules-family/intro.htm")]
		public string RuleCreationSummaryUserGuide { get; set; }

		[DataMember]
		[System.ComponentModel.Description("Link do kontaktu na oknie wyświetlanym po utworzeniu Quick Rule")]
		[System.ComponentModel.DefaultValue(@"https://www.vendor.example/support/form/")]
		public string RuleCreationSummaryContactSupport { get; set; }

		/// <summary>
		/// Its default shares a guide page with ActionRemoveSensitiveContent's default, but targets
		/// the category-editing anchor.
		/// </summary>
		[DataMember]
		[System.ComponentModel.Description("Link do manuala w oknie edytora warunku contains sensitive content")]
		[System.ComponentModel.DefaultValue(@"https://www.vendor.example/userguide/exchange-rules-pro/remove-sensitive-content.htm#edit-categories")]
		public string ConditionEditorContainsSensitiveContent { get; set; }

		[DataMember]
		[System.ComponentModel.Description("Edytor akcji Compress attachments. Dialog wyświetlony po kliknięciu Add")]
		[System.ComponentModel.DefaultValue(@"https://www.vendor.example/userguide/exchange-rules-pro/compress-attachment.htm#attachment-type")]
		public string ActionCompressAttachmentsHelp { get; set; }

		/// <summary>
		/// Its default shares a page with ConditionEditorMatchesAdFilter's; the two differ only by
		/// anchor.
		/// </summary>
		[DataMember]
		[System.ComponentModel.Description("Okno edycji adresów email. Condition matches email address, Edit...")]
		[System.ComponentModel.DefaultValue(@"https://www.vendor.example/userguide/exchange-rules-pro/sender.htm#email-address")]
		public string EmailAddressesEditorHelp { get; set; }

		/// <summary>
		/// Shown from the Options dialog of the Strip/Dump attachments action editor.
		/// </summary>
		[DataMember]
		[System.ComponentModel.Description("Edytor akcji Strip/Dump attachments. Dialog wyświetlany po kliknięciu Options.. przy wyborze akcji ")]
		[System.ComponentModel.DefaultValue(@"https://www.vendor.example/userguide/exchange-rules-pro/strip-dump-attachments.htm#save-attachments-options")]
		public string ActionRemoveAttachmentsProcessingOptions { get; set; }

		[DataMember]
		[System.ComponentModel.Description("Link do manuala w oknie edytora warunku matches AD Filter ")]
		[System.ComponentModel.DefaultValue(@"https://www.vendor.example/userguide/exchange-rules-pro/sender.htm#ad-filter")]
		public string ConditionEditorMatchesAdFilter { get; set; }

		/// <summary>
		/// Help for the keyword editor of the Subject/Body contains keyword condition; no default.
		/// </summary>
		[DataMember]
		[System.ComponentModel.Description("Link do manula w oknie edytowania keywordów dla warunku Subject/Body contains keyword")]
		public string ConditionEditorContainsKeyword { get; set; }

		/// <summary>
		/// Help for the rules access rights management window.
		/// </summary>
		[DataMember]
		[System.ComponentModel.Description("Link do manuala w oknie Rules Access Rights Management ")]
		[System.ComponentModel.DefaultValue(@"https://www.vendor.example/userguide/exchange-rules-pro/access-rights.htm")]
		public string SecuritySettingsEditor { get; set; }

		/// <summary>
		/// Shown on the About box; its default is the site's root.
		/// </summary>
		[DataMember]
		[System.ComponentModel.Description("Link do głównej strony CalneLia wyświetlany na AboutBox")]
		[System.ComponentModel.DefaultValue(@"https://www.vendor.example")]
		public string AboutBox { get; set; }

		/// <summary>
		/// Knowledge base article shown when the hotfix required for access rights is missing.
		/// </summary>
		[DataMember]
		[System.ComponentModel.Description("Link do KB, wyświetlanego przy braku hotfixa dla Access Rights")]
		[System.ComponentModel.DefaultValue(@"https://www.vendor.example/kb/382")]
		public string AccessRightsHotfixKB { get; set; }

		[DataMember]
		[System.ComponentModel.Description("Help link dla edytora placeholdera unsubscribe link")]
		[System.ComponentModel.DefaultValue(@"https://www.vendor.example/userguide/editor/1.0/attributes-exchange-rules.htm#unsubscribe-placeholder")]
		public string UnsubscribeLinkPlaceholderHelp { get; set; }

		/// <summary>
		/// This member and the next have no default: help for the settings converter and for the
		/// add-keyword dialog of the Remove keywords action.
		/// </summary>
		[DataMember]
		[System.ComponentModel.Description("Help link dla Settings Convertera")]
		public string SettingsConverter { get; set; }

		[DataMember]
		[System.ComponentModel.Description("Help link dla okna dodawania keyworda w edytorze akcji Remove keywords")]
		public string ActionRemoveKeywordsAddKeywordHelp { get; set; }

		/// <summary>
		/// Unlike every other default, this one is a template: its [ver] and [lic] tokens are, per
		/// the description, replaced by the program version and by 0 or 1 for demo versus retail. A
		/// retail install thus gets 1 in the last path segment. The stored value is not a finished
		/// link until that substitution happens.
		/// </summary>
		[DataMember]
		[System.ComponentModel.Description("Link do strony obsługującej update. Placeholdery ver i lic są zamieniane odpowiednio na versję programu i 0/1 w zależności, czy demo czy retail")]
		[System.ComponentModel.DefaultValue(@"https://www.vendor.example/check-for-updates/exchange-rules-pro/[ver]/[lic]/")]
		public string CheckForUpdateLink { get; set; }

		/// <summary>
		/// Knowledge base article shown by the agent installer when registering the agent fails.
		/// </summary>
		[DataMember]
		[System.ComponentModel.Description("Link do KB wyświetlanego w AgentInstaller gdy wystąpi błąd podczas rejestracji agenta")]
		[System.ComponentModel.DefaultValue(@"https://www.vendor.example/kb/441")]
		public string AgentInstallationKB { get; set; }

		[DataMember]
		[System.ComponentModel.Description("Link do manuala z opisem opcji dla szyfrowanych i podpisanych maili")]
		[System.ComponentModel.DefaultValue(@"https://www.vendor.example/userguide/exchange-rules-pro/secure-messages.htm")]
		public string SecureMessageHelp { get; set; }

		/// <summary>
		/// Covers setting impersonation rights by hand, related to
		/// SiuInstallationParamsHelpErrorSetRights.
		/// </summary>
		[DataMember]
		[System.ComponentModel.Description("Link do KB z opisem ustawiania impersonation rights ręcznie")]
		[System.ComponentModel.DefaultValue(@"https://www.vendor.example/kb/how-to-set-impersonation-rights-manually")]
		public string SiuWizardImpersonationRightsKB { get; set; }
		/// <summary>
		/// Has the same default as ProductMainPage but is a separate member, so changing one in the
		/// stored file leaves the other as it was.
		/// </summary>
		[DataMember]
		[System.ComponentModel.Description("Link do Program's website w Quick Tour")]
		[System.ComponentModel.DefaultValue(@"https://www.vendor.example/exchange-rules-pro/")]
		public string QuickTourProgramWebsite { get; set; }

		/// <summary>
		/// The blank line below does not detach these attributes; they still apply to
		/// QuickTourUsersManual.
		/// </summary>
		[DataMember]
		[System.ComponentModel.Description("Link do User's manual w Quick Tour")]
		[System.ComponentModel.DefaultValue(@"https://www.vendor.example/userguide/exchange-rules-pro/intro.htm")]

		public string QuickTourUsersManual { get; set; }

		[DataMember]
		[System.ComponentModel.Description("Link do Pricing w Quick Tour")]
		[System.ComponentModel.DefaultValue(@"https://www.vendor.example/exchange-rules-pro/pricing/")]
		public string QuickTourPricing { get; set; }

		[DataMember]
		[System.ComponentModel.Description("Link do Purchage the program w Quick Tour")]
		[System.ComponentModel.DefaultValue(@"https://www.vendor.example/order/exchange-rules-pro/buy/")]
		public string QuickTourPurchaseProgram { get; set; }

		[DataMember]
		[System.ComponentModel.Description("Link do Contact Customer Support w Quick Tour")]
		[System.ComponentModel.DefaultValue(@"https://www.vendor.example/company/contact")]
		public string QuickTourContactCustomerSupport { get; set; }

		[DataMember]
		[System.ComponentModel.Description("Link do manuala o RT tagach")]
		[System.ComponentModel.DefaultValue(@"https://www.vendor.example/userguide/editor/1.0/insert.htm#rt-tag")]
		public string EditorRTTagsManual { get; set; }

		[DataMember]
		[System.ComponentModel.Description("Link do helpa akcji Rewrite sender's address.")]
		[System.ComponentModel.DefaultValue(@"https://www.vendor.example/userguide/exchange-rules-pro/rewrite-senders-address.htm")]
		public string ActionRewriteSendersAddressHelp { get; set; }

		[DataMember]
		[System.ComponentModel.Description("Edytor akcji Remove Sensitive Content. Główna strona akcji.")]
		[System.ComponentModel.DefaultValue(@"https://www.vendor.example/userguide/exchange-rules-pro/remove-sensitive-content.htm")]
		public string ActionRemoveSensitiveContent { get; set; }

		[DataMember]
		[System.ComponentModel.Description("Edytor akcji Restore images removed by iPhone and iPad. Główna strona akcji.")]
		[System.ComponentModel.DefaultValue(@"https://www.vendor.example/userguide/exchange-rules-pro/restore-images-removed-by-iphone.htm")]
		public string ActionRestoreImagesHelp { get; set; }

		[DataMember]
		[System.ComponentModel.Description("Historia wersji programu")]
		[System.ComponentModel.DefaultValue(@"https://www.vendor.example/exchange-rules-pro/history")]
		public string ProgramVersionHistory { get; set; }

		[DataMember]
		[System.ComponentModel.Description("Link do manuala o Licensingu")]
		[System.ComponentModel.DefaultValue(@"https://www.vendor.example/userguide/exchange-rules-pro/licensing.htm")]
		public string LicensingManual { get; set; }

		/// <summary>
		/// Its default is a ClickOnce .application deployment manifest for the converter tool, not
		/// a help page.
		/// </summary>
		[DataMember]
		[System.ComponentModel.Description("Link do pliku ClickOnce programu CalneLia Exchange Rules Converter")]
		[System.ComponentModel.DefaultValue(@"https://install.vendor.example/ER.ConverterESig.Console.application")]
		public string CalneLiaExchangeRulesConverterClickOnce { get; set; }

		/// <summary>
		/// Help for conditions based on message headers; the last member of the contract.
		/// </summary>
		[DataMember]
		[System.ComponentModel.Description("Link do manuala o warunkach opartych o headery wiadomości")]
		[System.ComponentModel.DefaultValue(@"https://www.vendor.example/userguide/exchange-rules-pro/message-header.htm")]
		public string ConditionMessageHeader { get; set; }

    }
}

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

using C2Common;
using ER.Shared.Placeholders.Utils;
using ExchangeRulesLib;
using ER.Shared.Placeholders;
using ER.Shared.Settings;
using ER.Shared.Settings.Conditions;
using UserFilters = ER.Shared.Settings.Conditions.UserFilters;
using AD;
using ER.Shared.Settings.Actions;
using ER.Shared.Settings.Phrases;
using ExchangeRulesSupport;

namespace MigrationTool
{
	public partial class CDlgMain : Form
	{
		#region Constants

		private const string IDS_APP_NAME = "CalneLia Settings Copy Tool";
		private const string IDS_SETTINGS_FILENAME = "ExchangeRules.dat";

		private const string IDS_ER2007_COMPONENT_GUID = "{D6998E6E-94C1-267F-EA4F-523533C44EF7}";
		private const string IDS_ER2010_COMPONENT_GUID = "{A109320A-C000-28DC-7AA2-F6B41A58EDE4}";

		private const string IDS_TX_LICENSE_KEY = "<TX-LICENSE-KEY>";

		#endregion Constants

		private int m_uniqueIdCounter;
		private List<string> m_placeholders = new List<string>();
		private string m_htmlTemplatePath = string.Empty;

		#region Constructor

		public CDlgMain()
		{
			InitializeComponent();
			Font = SystemFonts.MessageBoxFont;

			Text = IDS_APP_NAME;

			m_placeholders.Add("[First name]");
			m_placeholders.Add("[Last name]");
			m_placeholders.Add("[Initials]");
			m_placeholders.Add("[Display name]");
			m_placeholders.Add("[Description]");
			m_placeholders.Add("[Office]");
			m_placeholders.Add("[Description]");
			m_placeholders.Add("[Phone]");
			m_placeholders.Add("[E-mail]");
			m_placeholders.Add("[Web page]");
			m_placeholders.Add("[Street]");
			m_placeholders.Add("[P.O. Box]");
			m_placeholders.Add("[City]");
			m_placeholders.Add("[State]");
			m_placeholders.Add("[Postal code]");
			m_placeholders.Add("[Country]");
			m_placeholders.Add("[Home phone]");
			m_placeholders.Add("[Pager]");
			m_placeholders.Add("[Mobile]");
			m_placeholders.Add("[Fax]");
			m_placeholders.Add("[IP phone]");
			m_placeholders.Add("[Notes]");
			m_placeholders.Add("[Title]");
			m_placeholders.Add("[Department]");
			m_placeholders.Add("[Company]");
			m_placeholders.Add("[ExchAttr1]");
			m_placeholders.Add("[ExchAttr2]");
			m_placeholders.Add("[ExchAttr3]");
			m_placeholders.Add("[ExchAttr4]");
			m_placeholders.Add("[ExchAttr5]");
			m_placeholders.Add("[ExchAttr6]");
			m_placeholders.Add("[ExchAttr7]");
			m_placeholders.Add("[ExchAttr8]");
			m_placeholders.Add("[ExchAttr9]");
			m_placeholders.Add("[ExchAttr10]");
			m_placeholders.Add("[ExchAttr11]");
			m_placeholders.Add("[ExchAttr12]");
			m_placeholders.Add("[ExchAttr13]");
			m_placeholders.Add("[ExchAttr14]");
			m_placeholders.Add("[ExchAttr15]");

			// Must be attached before any method that references ExchangeRulesLib or
			// ExchangeRulesSupport types is compiled, or those assemblies fail to load.
			AppDomain.CurrentDomain.AssemblyResolve += OnCurrentDomain_AssemblyResolve;
		}

		#endregion Constructor

		#region Events

		/// <summary>
		/// Loads ExchangeRulesLib and ExchangeRulesSupport from the "Settings.CopyTool" subfolder;
		/// any other name returns null so normal resolution failure proceeds. For
		/// "ExchangeRulesLib, Version=..., Culture=..." the text before the first comma gives
		/// "ExchangeRulesLib.dll". The relative path is resolved against the current working
		/// directory, not the executable's folder.
		/// </summary>
		private Assembly OnCurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
		{
			if (args.Name.Contains("ExchangeRulesLib") || args.Name.Contains("ExchangeRulesSupport"))
			{
				const char splitter = ',';
				int indexOfSplitter = args.Name.IndexOf(splitter);
				if (indexOfSplitter == -1)
				{
					return null;
				}

				string fileName = args.Name.Substring(0, indexOfSplitter);
				string fileNameDll = string.Format("{0}.dll", fileName);

				string assemblyPath = Path.Combine("Settings.CopyTool\\", fileNameDll);

				return Assembly.LoadFrom(assemblyPath);
			}

			return null;
		}

		private void m_wndMigrateButton_Click(object sender, EventArgs e)
		{
			try
			{
				using (CWaitCursor cursor = new CWaitCursor())
				{
					// Old and new settings are both loaded first and written once by Store at the
					// end. Any exception before that leaves the stored settings untouched and is
					// shown to the user.
					ExchangeRulesLib.CSettings settingsOld = new ExchangeRulesLib.CSettings();
					settingsOld.ConfigFilePath = m_wndConfigFilePathTextBox.Text;
					settingsOld.Load();

					var settingsLoader = new Settings.CSettingsLoaderLocal();
					Settings.CSettings settingsPro = settingsLoader.Load();

					settingsPro.AdvancedSettings.SplitMessages = settingsOld.AdvancedSettings.SplitMessages;
					settingsPro.LogFileSettings.MaxLogCount = settingsOld.LogFile.MaxLogCount;
					// Minimal maps to Normal; every other old level maps to Verbose.
					settingsPro.LogFileSettings.LogLevel = (settingsOld.LogFile.LogLevel == EnumAgentLogLevel.Minimal) ? EnumC2LogFileLevel.Normal : EnumC2LogFileLevel.Verbose;
					settingsPro.SettingsSentItemsUpdate.Activated = settingsOld.SentItemsUpdate.Activated;
					settingsPro.SettingsSentItemsUpdate.ReplaceOutlookCopyOfMessage = settingsOld.SentItemsUpdate.ReplaceOutlookCopyOfMessage;
					settingsPro.SettingsSentItemsUpdate.SaveAllCopiesOfMessage = settingsOld.SentItemsUpdate.SaveAllCopiesOfMessage;

					var rules = ConvertRules(settingsOld.RulesContainer);

					AppendRules(settingsPro, rules);

					settingsLoader.Store(settingsPro);
				}

				MessageBox.Show("All settings copied successfully.", IDS_APP_NAME, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
			catch (Exception ex)
			{
				string message = string.Format("Failed to copy settings due to:\n\n{0}", ex.Message);
				MessageBox.Show(message, IDS_APP_NAME, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void AppendRules(Settings.CSettings settingsPro, ER.Shared.Settings.CRuleDescContainer convertedRules)
		{
			// Converted rules are appended to the first group by ID, so a group must exist;
			// existing rules and groups are kept.
			if (settingsPro.RulesGroups.Count == 0)
			{
				settingsPro.RulesGroups.Add(new Settings.CRulesGroup());
			}

			foreach (ER.Shared.Settings.CRuleDesc rule in convertedRules)
			{
				settingsPro.Rules.Add(rule);
				settingsPro.RulesGroups[0].Rules.Add(rule.ID);
			}
		}

		private ER.Shared.Settings.CRuleDescContainer ConvertRules(ExchangeRulesLib.CRuleDescContainer rules2007)
		{
			var rulesPro = new ER.Shared.Settings.CRuleDescContainer();
			// Every old rule is cast to CRuleDescDisclaimer; any other rule type throws
			// InvalidCastException here, which aborts the copy.
			foreach (CRuleDescDisclaimer rule2007 in rules2007)
			{
				var rulePro = new ER.Shared.Settings.CRuleDesc();

				// Each run creates fresh IDs, so copying again adds new rules instead of replacing
				// earlier ones.
				rulePro.ID = System.Guid.NewGuid().ToString();
				rulePro.Name = rule2007.Name;
				rulePro.Active = rule2007.Active;
				rulePro.Description = rule2007.Description;

				if (rule2007.AcceptedSenders.Count > 0)
				{
					var senderIsCondition = new CRuleConditionSenderIs();
					senderIsCondition.Filters.AddRange(CreateFilters(rule2007.AcceptedSenders));
					rulePro.Conditions.Add(senderIsCondition);
				}

				if (rule2007.AcceptedRecipients.Count > 0)
				{
					var recipientIsCondition = new CRuleConditionRecipientIs();
					recipientIsCondition.Filters.AddRange(CreateFilters(rule2007.AcceptedRecipients));
					rulePro.Conditions.Add(recipientIsCondition);
				}

				rulePro.Actions.Add(CreateActionDisclaimer(rule2007.PureTextDisclaimerTemplatePath,
					rule2007.HtmlDisclaimerTemplatePath,
					rule2007.DontAddIfExists,
					rule2007.DisclaimerInsertOptions));

				// The old flag is the inverse of the new one.
				rulePro.ProcessingOptionsIfApplied.StopProcessingAfterMe = !rule2007.ContinueProcessingAfterMe;

				if (rule2007.ExcludedSenders.Count > 0)
				{
					var senderIsException = new CRuleConditionSenderIs();
					senderIsException.Filters.AddRange(CreateFilters(rule2007.ExcludedSenders));
					rulePro.Exceptions.Add(senderIsException);
				}

				if (rule2007.ExcludedRecipients.Count > 0)
				{
					var recipientIsException = new CRuleConditionRecipientIs();
					recipientIsException.Filters.AddRange(CreateFilters(rule2007.ExcludedRecipients));
					rulePro.Exceptions.Add(recipientIsException);
				}

				// Keyword exceptions are copied only if the filter is enabled and non-empty. They
				// are split into two conditions because removal is set per condition, not per
				// keyword, and an empty group is not added.
				if (rule2007.ContentFilter.Count > 0 && rule2007.ContentFilter.Enabled == true)
				{
					CRuleConditionFindKeywords keywordsFilterWithRemoving;
					CRuleConditionFindKeywords keywordsFilterWithoutRemoving;
					MigrateKeywords(rule2007.ContentFilter, out keywordsFilterWithRemoving, out keywordsFilterWithoutRemoving);

					if (keywordsFilterWithRemoving.Conditions.Count > 0)
					{
						rulePro.Exceptions.Add(keywordsFilterWithRemoving);
					}
					if (keywordsFilterWithoutRemoving.Conditions.Count > 0)
					{
						rulePro.Exceptions.Add(keywordsFilterWithoutRemoving);
					}
				}
				rulesPro.Add(rulePro);
			}
			return rulesPro;
		}

		/// <summary>
		/// Both out values are always assigned, possibly with no conditions.
		/// </summary>
		private void MigrateKeywords(ContentFilterCollection contentFilterCollection, out CRuleConditionFindKeywords keywordsFilterWithRemoving, out CRuleConditionFindKeywords keywordsFilterWithoutRemoving)
		{
			var keywordFilterWithRemoving = new CRuleConditionFindKeywords();
			keywordFilterWithRemoving.RemoveFoundPhrasesFromMessage = true;
			var keywordFilterWithoutRemoving = new CRuleConditionFindKeywords();
			keywordFilterWithoutRemoving.RemoveFoundPhrasesFromMessage = false;

			foreach (ContentFilter contentFilter in contentFilterCollection)
			{
				var keyword = new CKeywordDesc(contentFilter.Phrase);
				// Any search type other than Body or Subject maps to header and body.
				keyword.SearchLocation = EnumTextSearchLocation.HeaderAndBody;
				switch (contentFilter.SearchType)
				{
					case ContentFilterSearchType.Body:
						keyword.SearchLocation = EnumTextSearchLocation.BodyOnly;
						break;
					case ContentFilterSearchType.Subject:
						keyword.SearchLocation = EnumTextSearchLocation.HeaderOnly;
						break;
				}

				if (contentFilter.RemovePhrase)
				{
					keywordFilterWithRemoving.Conditions.Add(keyword);
				}
				else
				{
					keywordFilterWithoutRemoving.Conditions.Add(keyword);
				}
			}

			keywordsFilterWithRemoving = keywordFilterWithRemoving;
			keywordsFilterWithoutRemoving = keywordFilterWithoutRemoving;
		}

		private IRuleActionDesc CreateActionDisclaimer(string plainTextTemplatePath, string htmlTemplatePath, bool dontAddIfExists, EnumInsertOption insertPosition)
		{
			// Stored for MatchEvaluator, which receives only the match. It must be set before
			// ReplaceRelativeImagePath runs.
			m_htmlTemplatePath = htmlTemplatePath;

			var disclaimer = new CRuleActionInsertDisclaimer();

			// Only the bottom position is used; top, left and right stay hidden.
			disclaimer.TextTemplates.Top.Visible = false;
			disclaimer.TextTemplates.Bottom.Visible = true;

			// A missing template file throws here. The whole copy then aborts before Store, so the
			// new settings stay unchanged.
			string strBottomText = File.ReadAllText(plainTextTemplatePath);
			strBottomText = ConvertToMarkup(strBottomText);

			disclaimer.TextTemplates.Bottom.MarkupTemplateText = strBottomText;
			// The markup and parser-ready forms must come from the same RTF so their placeholders
			// match.
			disclaimer.TextTemplates.Bottom.ParserReadyTemplateText = CreateParserReadyPlainText(strBottomText);

			disclaimer.RtfTemplates.Top.Visible = false;
			disclaimer.RtfTemplates.Bottom.Visible = true;
			disclaimer.RtfTemplates.Bottom.TemplateText = strBottomText;

			disclaimer.HtmlTemplates.Top.Visible = false;
			disclaimer.HtmlTemplates.Bottom.Visible = true;
			disclaimer.HtmlTemplates.Left.Visible = false;
			disclaimer.HtmlTemplates.Right.Visible = false;

			string strHtmlBottomText = File.ReadAllText(htmlTemplatePath);
			strHtmlBottomText = ReplaceRelativeImagePath(strHtmlBottomText);
			strHtmlBottomText = ReplaceHtmlPlaceholders(strHtmlBottomText);
			strHtmlBottomText = ReplaceHtmlRtTags(strHtmlBottomText);

			disclaimer.HtmlTemplates.Bottom.TemplateText = strHtmlBottomText;

			disclaimer.Options.Bottom.DoNotInsertIfAlreadyExists = dontAddIfExists;
			// Any value other than Append maps to PlaceUnderQuote.
			disclaimer.Options.Bottom.InsertOptions = insertPosition == EnumInsertOption.Append ?
				CDisclaimerOptionsBottom.EnumInsertOption.AppendToMessage :
				CDisclaimerOptionsBottom.EnumInsertOption.PlaceUnderQuote;

			return disclaimer;
		}

		private string ReplaceHtmlRtTags(string htmlContent)
		{
			var blobOpenTag = new CPlaceholderRtOpenTag();
			string blobOpenTagStr = CPlaceholderHelper.PlaceholderToBlob(blobOpenTag);
			// "{{RT}}" in the format string yields the literal text "{RT}" inside the span.
			string newContentOpenTag = string.Format("<SPAN id=C2RTOpen alt=\"{0}\" ATOMICSELECTION=\"true\">{{RT}}</SPAN>", blobOpenTagStr);

			// Regex.Replace does not rescan its output, so the "{RT}" text inside the inserted
			// span is not replaced again.
			var regex = new Regex(@"{RT}", RegexOptions.IgnoreCase);
			htmlContent = regex.Replace(htmlContent, newContentOpenTag);

			var blobCloseTag = new CPlaceholderRtCloseTag();
			string blobCloseTagStr = CPlaceholderHelper.PlaceholderToBlob(blobCloseTag);
			string newContentCloseTag = string.Format("<SPAN id=C2RTClose alt=\"{0}\" ATOMICSELECTION=\"true\">{{/RT}}</SPAN>", blobCloseTagStr);

			regex = new Regex(@"{/RT}", RegexOptions.IgnoreCase);
			htmlContent = regex.Replace(htmlContent, newContentCloseTag);

			return htmlContent;
		}

		private string ReplaceRelativeImagePath(string htmlContent)
		{
			string newHtmlContent = htmlContent;
			// Captures the src value, with or without double quotes. Values containing characters
			// outside whitespace, word characters, colon, backslash, dot, slash, percent and
			// hyphen do not match and stay unchanged.
			const string pattern = @"(<\s*img[^<>]*?src=(?<ImagePath>\""?[\s\w\d:\\\./%-]+\""?)[^<>]*?>)";
			var regex = new Regex(pattern, RegexOptions.IgnoreCase);
			newHtmlContent = regex.Replace(htmlContent, MatchEvaluator);

			return newHtmlContent;
		}

		private string MatchEvaluator(Match match)
		{
			GroupCollection groups = match.Groups;
			Group group = groups["ImagePath"];

			if (group == null || !group.Success)
			{
				return match.Value;
			}

			string originalValue = group.Value;

			// Quotes are stripped here, so the replacement only touches the path text and leaves
			// the tag's quotes in place.
			string trimmed = originalValue.Trim('"', '\'');
			string oldPath = trimmed;

			StringBuilder sb = new StringBuilder(2048);
			uint capacity = (uint)(sb.Capacity - 1);

			string url = trimmed;
			// Converts a file: URL to a local path; a return of 0 means success. On any other
			// result the value is used as written.
			int result = PathCreateFromUrl(url, sb, ref capacity, (uint)0);

			if (result == 0)
			{
				trimmed = sb.ToString();
			}

			trimmed = trimmed.Replace('/', '\\');
			string imagePlainTextFolder = System.IO.Path.GetDirectoryName(m_htmlTemplatePath);

			// Relative sources become relative to the HTML template's folder. Example: template
			// "C:\T\d.htm" and src "img/a.png" give "C:\T\img\a.png". A rooted path is returned
			// unchanged by Path.Combine.
			string newFilePath = Path.Combine(imagePlainTextFolder, trimmed);

			string newValue = match.Value.Replace(oldPath, newFilePath);

			return newValue;
		}

		private string ReplaceHtmlPlaceholders(string htmlContent)
		{
			string newContent = htmlContent;
			foreach (string placeholder in m_placeholders)
			{
				string strProperty = placeholder.Trim('[', ']');
				var placeholderDesc = new CPlaceholderSenderProperty(strProperty);
				string newBlobValue = CPlaceholderHelper.PlaceholderToBlob(placeholderDesc);
				// "{{{1}}}" yields the property in braces, e.g. "{First name}".
				string replaceWith = string.Format("<SPAN id=C2Field alt=\"{0}\" ATOMICSELECTION=\"true\">{{{1}}}</SPAN>", newBlobValue, strProperty);

				// Each space matches any run of whitespace, so a placeholder broken across lines
				// in the HTML still matches. Only spaces and brackets are rewritten; the rest of
				// the text is used as regex syntax.
				string newPlaceholder = placeholder.Replace(" ", "\\s+");
				newPlaceholder = newPlaceholder.Replace("[", "\\[");
				newPlaceholder = newPlaceholder.Replace("]", "\\]");
				var regex = new Regex(newPlaceholder, RegexOptions.IgnoreCase);
				newContent = regex.Replace(newContent, replaceWith);
			}
			return newContent;
		}

		private string ConvertToMarkup(string plainTextContent)
		{
			string strMarkupContent = plainTextContent;
			using (TXTextControl.ServerTextControl processor = new TXTextControl.ServerTextControl(IDS_TX_LICENSE_KEY))
			{
				processor.Create();
				processor.Load(plainTextContent, TXTextControl.StringStreamType.PlainText);

				// Placeholders are converted before RT tags; both leave text fields, which are
				// saved into the RTF.
				ReplaceRtfPlaceholders(processor);
				ReplaceRtfRtTags(processor);

				processor.Save(out strMarkupContent, TXTextControl.StringStreamType.RichTextFormat);
			}
			return strMarkupContent;
		}

		private void ReplaceRtfRtTags(TXTextControl.ServerTextControl processor)
		{
			ReplaceRtfRTOpenTag(processor);
			ReplaceRtfRTCloseTag(processor);
		}

		private void ReplaceRtfRTCloseTag(TXTextControl.ServerTextControl processor)
		{
			string strTextField = "{/rt}";
			int iCommentStart = processor.Find(strTextField, 0, TXTextControl.FindOptions.NoMessageBox);
			while (iCommentStart != -1)
			{
				processor.Select(iCommentStart, strTextField.Length);
				processor.Selection.Text = string.Empty;

				var placeholderDesc = new CPlaceholderRtCloseTag();

				AddTextField(processor, iCommentStart, placeholderDesc);

				// The search restarts one position past the inserted field, so the field's own
				// "{...}" text is never matched again.
				iCommentStart = processor.Find(strTextField, iCommentStart + 1, TXTextControl.FindOptions.NoMessageBox);
			}
		}

		private void ReplaceRtfRTOpenTag(TXTextControl.ServerTextControl processor)
		{
			string strTextField = "{rt}";
			int iCommentStart = processor.Find(strTextField, 0, TXTextControl.FindOptions.NoMessageBox);
			while (iCommentStart != -1)
			{
				processor.Select(iCommentStart, strTextField.Length);
				processor.Selection.Text = string.Empty;

				var placeholderDesc = new CPlaceholderRtOpenTag();

				AddTextField(processor, iCommentStart, placeholderDesc);

				iCommentStart = processor.Find(strTextField, iCommentStart + 1, TXTextControl.FindOptions.NoMessageBox);
			}
		}

		private void ReplaceRtfPlaceholders(TXTextControl.ServerTextControl processor)
		{
			foreach (string placeholder in m_placeholders)
			{
				int iCommentStart = processor.Find(placeholder, 0, TXTextControl.FindOptions.NoMessageBox);
				while (iCommentStart != -1)
				{
					processor.Select(iCommentStart, placeholder.Length);
					processor.Selection.Text = string.Empty;

					var placeholderDesc = new CPlaceholderSenderProperty(placeholder.Trim('[', ']'));

					AddTextField(processor, iCommentStart, placeholderDesc);

					// Starts one character after the new field so the loop advances even if the
					// field text still contains the search string.
					iCommentStart = processor.Find(placeholder, iCommentStart + 1, TXTextControl.FindOptions.NoMessageBox);
				}
			}
		}

		void AddTextField(TXTextControl.ServerTextControl processor, int iStartIndex, Common.IPlaceholderDesc placeholderDesc)
		{
			TXTextControl.TextField objTextField = new TXTextControl.TextField();
			// Not editable, so the field is treated as one atomic unit.
			objTextField.Editable = false;
			objTextField.DoubledInputPosition = true;
			objTextField.ShowActivated = true;
			// The placeholder blob is kept in Name; CreateParserReadyPlainText reads it back from
			// there.
			objTextField.Name = CPlaceholderHelper.PlaceholderToBlob(placeholderDesc);
			// Pre-increment: the first field gets ID 1. The counter is never reset, so IDs stay
			// unique across every template converted by this dialog.
			objTextField.ID = ++m_uniqueIdCounter;
			// The input position is set before Add so the field lands where the placeholder text
			// was removed.
			processor.InputPosition = new TXTextControl.InputPosition(iStartIndex);
			objTextField.Text = "{" + placeholderDesc.DisplayName + "}";
			processor.TextFields.Add(objTextField);
		}

		private UserFilters.CUserFiltersCollection CreateFilters(CUserFiltersCollection senderFilter2007)
		{
			var senderFilterPro = new UserFilters.CUserFiltersCollection();
			foreach (var filter2007 in senderFilter2007)
			{
				UserFilters.IUserFilter filterPro = null;

				// Tests run in order and the first match wins, so a derived filter type must be
				// tested before its base type. Filter types not listed are dropped silently.
				if (filter2007 is CUserFilterAdGroup)
				{
					CUserFilterAdGroup filterAdGroup = (CUserFilterAdGroup)filter2007;
					filterPro = new UserFilters.CUserFilterAdGroup(filterAdGroup.GroupDistinguishedName.Value());
				}
				else if (filter2007 is CUserFilterAdProperty)
				{
					CUserFilterAdProperty filterAdProperty = (CUserFilterAdProperty)filter2007;
					var filterPropertyPro = new UserFilters.CUserFilterAdProperty();

					filterPropertyPro.Criteria.AndCondition = filterAdProperty.Criteria.AndCondition;
					foreach (ExchangeRulesSupport.ADPropertyCompareCriterion originalCriterion in filterAdProperty.Criteria)
					{
						// Any old property type other than DateTime or Numeric becomes Boolean.
						AD.EnumADPropertyType type = AD.EnumADPropertyType.Boolean;
						switch (originalCriterion.PropertyName.Type)
						{
							case ExchangeRulesSupport.EnumADPropertyType.DateTime:
								type = AD.EnumADPropertyType.DateTime;
								break;
							case ExchangeRulesSupport.EnumADPropertyType.Numeric:
								type = AD.EnumADPropertyType.Numeric;
								break;
						}
						var propertyName = new AD.ADPropertyName(originalCriterion.PropertyName.LdapName,
							type,
							originalCriterion.PropertyName.DisplayName);

						var aDValueString = new AD.ADValueString();
						// The old value is copied as one string through ToString.
						aDValueString.Add(originalCriterion.PropertyValue.ToString());

						// Any comparison other than NotLessThan or GreaterThan becomes Equals.
						AD.EnumComparsionType comparsionType = AD.EnumComparsionType.Equals;
						switch (originalCriterion.ComparsionType)
						{
							case ExchangeRulesSupport.EnumComparsionType.NotLessThan:
								comparsionType = AD.EnumComparsionType.NotLessThan;
								break;
							case ExchangeRulesSupport.EnumComparsionType.GreaterThan:
								comparsionType = AD.EnumComparsionType.GreaterThan;
								break;
						}

						var aDPropertyCompareCriterion = new AD.ADPropertyCompareCriterion(propertyName, aDValueString, comparsionType);
						filterPropertyPro.Criteria.Add(aDPropertyCompareCriterion);
					}

					filterPro = filterPropertyPro;
				}
				else if (filter2007 is CUserFilterAdUser)
				{
					CUserFilterAdUser filterAdUser = (CUserFilterAdUser)filter2007;
					filterPro = new UserFilters.CUserFilterAdUser(filterAdUser.DistinguishedName.Value());
				}
				else if (filter2007 is CUserFilterExternalUser)
				{
					filterPro = new UserFilters.CUserFilterExternalUser();
				}
				else if (filter2007 is CUserFilterInternalUser)
				{
					filterPro = new UserFilters.CUserFilterInternalUser();
				}
				else if (filter2007 is CUserFilterOrganizationalUnit)
				{
					CUserFilterOrganizationalUnit filterOrganizationalUnit = (CUserFilterOrganizationalUnit)filter2007;
					filterPro = new UserFilters.CUserFilterOrganizationalUnit(filterOrganizationalUnit.DistinguishedName.Value());
				}
				else if (filter2007 is CUserFilterSmtpAddressRecipients)
				{
					CUserFilterSmtpAddressRecipients filterSmtpAddressRecipients = (CUserFilterSmtpAddressRecipients)filter2007;
					filterPro = new UserFilters.CUserFilterSmtpAddressRecipients(filterSmtpAddressRecipients.Addresses.ToString(),
						filterSmtpAddressRecipients.UseMainAddressOnly);
				}
				else if (filter2007 is CUserFilterSmtpAddress)
				{
					CUserFilterSmtpAddress filterSmtpAddress = (CUserFilterSmtpAddress)filter2007;
					filterPro = new UserFilters.CUserFilterSmtpAddress(filterSmtpAddress.Addresses.ToString(),
						filterSmtpAddress.UseMainAddressOnly);
				}

				if (filterPro != null)
				{
					senderFilterPro.Add(filterPro);
				}
			}
			return senderFilterPro;
		}

		private void m_wndBrowseButton_Click(object sender, EventArgs e)
		{
			try
			{
				OpenFileDialog fileDialog = new OpenFileDialog();
				fileDialog.FileName = IDS_SETTINGS_FILENAME;
				fileDialog.Filter = "ExchangeRules 2007/2010 (*.dat)|*.dat";
				if (DialogResult.OK != fileDialog.ShowDialog())
				{
					return;
				}
				m_wndConfigFilePathTextBox.Text = fileDialog.FileName.Trim();
				UpdateControlsState();
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, IDS_APP_NAME, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void m_wndCloseButton_Click(object sender, EventArgs e)
		{
			try
			{
				Close();
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, IDS_APP_NAME, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void m_wndLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			try
			{
				Process.Start(@"http://www.help-center.example/kb/161");
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, IDS_APP_NAME, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// The copy button is enabled only when the path names an existing file.
		/// </summary>
		private void UpdateControlsState()
		{
			string config = m_wndConfigFilePathTextBox.Text.Trim();
			bool res = config.Length > 0;
			res = File.Exists(config);
			m_wndMigrateButton.Enabled = res;
		}

		private void This_Load(object sender, EventArgs e)
		{
			try
			{
				// The 2007 component is tried first, then 2010.
				string configFile = LocateSettingsFile(IDS_ER2007_COMPONENT_GUID);

				if (string.IsNullOrEmpty(configFile))
				{
					configFile = LocateSettingsFile(IDS_ER2010_COMPONENT_GUID);
				}

				if (string.IsNullOrEmpty(configFile))
				{
					MessageBox.Show("Cannot find the settings file created in CalneLia Exchange Rules 2007/2010.\n\nClick OK and then Browse to locate the settings file manually.", IDS_APP_NAME, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}

				// A null path shows as empty text, and UpdateControlsState then disables the copy
				// button.
				m_wndConfigFilePathTextBox.Text = configFile;
				UpdateControlsState();
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, IDS_APP_NAME, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Returns the settings file path in the folder of the component's key file, or null if MSI
		/// reports no path. The buffer holds up to 512 characters.
		/// </summary>
		private string LocateSettingsFile(string component)
		{
			const int nMaxCount = 512;
			StringBuilder path = new StringBuilder(nMaxCount);
			uint nPathLen = nMaxCount;

			MsiLocateComponent(component, path, ref nPathLen);

			string filePath = path.ToString();
			if (string.IsNullOrEmpty(filePath))
			{
				return null;
			}

			filePath = Path.GetDirectoryName(filePath);
			filePath = Path.Combine(filePath, IDS_SETTINGS_FILENAME);
			return filePath;
		}

		[DllImport("shlwapi.dll", SetLastError = true)]
		static extern int PathCreateFromUrl([In] string url, [Out] StringBuilder path, [In, Out] ref uint pathLength, [In] uint reserved);

		[DllImport("msi.dll", CharSet = CharSet.Unicode)]
		internal static extern uint MsiLocateComponent(string szComponent, StringBuilder lpPathBuf, ref uint cchBuf);

		#endregion Events

		private void OnButtonFlood_Click(object sender, EventArgs e)
		{
		}

		public string CreateParserReadyPlainText(string strRTF)
		{
			// Null or empty input yields an empty string without creating a text control.
			if (string.IsNullOrEmpty(strRTF))
			{
				return string.Empty;
			}
			string strPlainText;

			using (TXTextControl.ServerTextControl objServerTextControl = new TXTextControl.ServerTextControl(IDS_TX_LICENSE_KEY))
			{
				objServerTextControl.Create();
				objServerTextControl.Load(strRTF, TXTextControl.StringStreamType.RichTextFormat);

				// Each text field written by AddTextField is replaced by "{Type/Name}", e.g.
				// "{C2RTOpen/<blob>}". Only fields whose text is exactly {RT} or {/RT}, ignoring
				// case, get the RT types; every other field becomes C2Field.
				foreach (TXTextControl.TextField objTextField in objServerTextControl.TextFields)
				{
					// The field must be editable, or assigning Selection.Text cannot overwrite it.
					objTextField.Editable = true;

					objServerTextControl.Selection.Start = objTextField.Start - 1;
					objServerTextControl.Selection.Length = objTextField.Length;

					string strPlaceholderType = "C2Field";
					if (string.Compare(objTextField.Text, @"{/RT}", true) == 0)
					{
						strPlaceholderType = "C2RTClose";
					}
					else if (string.Compare(objTextField.Text, @"{RT}", true) == 0)
					{
						strPlaceholderType = "C2RTOpen";
					}

					string strPlaceholderBlob = objTextField.Name;

					string strPlaceholderText = string.Format("{{{0}/{1}}}", strPlaceholderType, strPlaceholderBlob);

					objServerTextControl.Selection.Text = strPlaceholderText;
				}

				string strParserReadyPlainText = "";
				objServerTextControl.Save(out strParserReadyPlainText, TXTextControl.StringStreamType.PlainText);

				string strParserReadyPlainTextContent = strParserReadyPlainText;

				strPlainText = strParserReadyPlainTextContent;
			}
			return strPlainText;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}

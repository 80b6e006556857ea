/*
 * Converts a settings file in the older rules format into the newer settings container and stores
 * it. Migrate loads the old file, copies a few general options, and passes every old rule through
 * ConvertRules. ConvertRules maps user filters through CreateFilters, keyword filters through
 * MigrateKeywords and disclaimer templates through CreateActionDisclaimer. A server text control
 * turns plain-text templates into RTF with text fields and then flattens that RTF to parser-ready
 * text, while HTML templates get absolute image paths and SPAN-wrapped placeholder blobs.
 * GetOldSettingsPath finds the old file through MSI or the installer-folders registry key.
 */
using System;
using System.Collections.Generic;
using System.IO;
using TXTextControl;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Text;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using ExchangeRulesLib;
using ER.Shared.Placeholders.Utils;

using Placeholders = ER.Shared.Placeholders;
using Settings = ER.Shared.Settings;
using Actions = ER.Shared.Settings.Actions;
using Conditions = ER.Shared.Settings.Conditions;
using UserFilters = ER.Shared.Settings.Conditions.UserFilters;
using Phrases = ER.Shared.Settings.Phrases;

namespace MigrationTool
{
	public class CMigrationProcessor
	{
		/// <summary>
		/// Bracketed placeholder texts that both the RTF and the HTML replacement passes search
		/// for; trimming the brackets gives the sender property name, e.g. "[Phone]" gives "Phone".
		/// </summary>
		List<string> m_placeholders = new List<string>();
		/// <summary>
		/// Raised before each use in AddTextField, so the first text field gets ID 1 and IDs keep
		/// growing for the whole lifetime of this processor, across all rules.
		/// </summary>
		int m_uniqueIdCounter;
		/// <summary>
		/// Set by CreateActionDisclaimer before the HTML pass, and read by MatchEvaluator to make
		/// relative image paths absolute; the HTML steps depend on this order.
		/// </summary>
		string m_htmlTemplatePath = string.Empty;

		#region Properties

		private const string IDS_APP_NAME = "CalneLia Settings Copy Tool";
		/// <summary>
		/// Appended by LocateSettingsFile to the folder above the templates folder it finds.
		/// </summary>
		public const string IDS_SETTINGS_FILENAME = "ExchangeRules.dat";
		private const string IDS_ER2007_COMPONENT_GUID = "{D6998E6E-94C1-267F-EA4F-523533C44EF7}";
		private const string IDS_ER2010_COMPONENT_GUID = "{A109320A-C000-28DC-7AA2-F6B41A58EDE4}";

		#endregion Properties

		#region Native Methods

		/// <summary>
		/// Returns 0 when the URL was turned into a local path; MatchEvaluator relies on that
		/// value.
		/// </summary>
		[DllImport("shlwapi.dll", EntryPoint = "PathCreateFromUrl", SetLastError = true)]
		private static extern int PathCreateFromUrl([In] string url, [Out] StringBuilder path, [In, Out] ref uint pathLength, [In] uint reserved);

		[DllImport("msi.dll", EntryPoint = "MsiLocateComponent", CharSet = CharSet.Unicode)]
		internal static extern uint MsiLocateComponent(string szComponent, StringBuilder lpPathBuf, ref uint cchBuf);

		#endregion Native Methods

		#region Construction

		/// <summary>
		/// Fills the placeholder list in the order the replacement loops walk it, and hooks
		/// assembly resolution so that dependencies load from the tool's subfolder.
		/// </summary>
		public CMigrationProcessor()
		{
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

			AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(OnCurrentDomain_AssemblyResolve);
		}

		private Assembly OnCurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
		{
			int index = args.Name.IndexOf(',');
			if (index == -1) // No version information
			{
				return null; // Unable to resolve
			}

			string name = args.Name.Substring(0, index);
			string fileName = string.Format("{0}.dll", name);

			string path = Path.Combine(Application.StartupPath, @"Settings.CopyTool\" + fileName);

			return Assembly.LoadFrom(path);
		}

		#endregion Construction

		#region Public Methods

		/// <summary>
		/// Tries the first component constant and falls back to the second only when the first
		/// gives null or an empty string.
		/// </summary>
		public string GetOldSettingsPath()
		{
			string settingsFileLocation = LocateSettingsFile(IDS_ER2007_COMPONENT_GUID);
			if (string.IsNullOrEmpty(settingsFileLocation))
			{
				settingsFileLocation = LocateSettingsFile(IDS_ER2010_COMPONENT_GUID);
			}

			return settingsFileLocation;
		}

		/// <summary>
		/// Asks MSI for the component's path in a 512-character buffer. The native return code is
		/// ignored, so only an empty buffer counts as "not found".
		/// </summary>
		private string LocateSettingsFile(string component)
		{
			StringBuilder sb = new StringBuilder(512);
			uint size = 512;

			MsiLocateComponent(component, sb, ref size);

			string templatesFolder = sb.ToString();

			// 2007 ER isn't installed for all users?
			if (string.IsNullOrEmpty(templatesFolder))
			{
				// Fallback for installs not found through MSI. Installer folder value names are
				// folder paths. The first one containing the templates path is cut just after it,
				// e.g. "C:\P\CalneLia ExchangeRules 2007\Templates\x\" gives "C:\P\CalneLia
				// ExchangeRules 2007\Templates".
				RegistryKey rk = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Installer\\Folders");
				// A missing Installer\Folders key ends the search with an empty string, which
				// GetOldSettingsPath treats like a failed lookup.
				if (rk == null)
				{
					return string.Empty;
				}

				string[] valueNames = rk.GetValueNames();
				string templatesPath = @"CalneLia ExchangeRules 2007\Templates";
				foreach (string path in valueNames)
				{
					// Only the hard-coded templates subpath is searched here, whichever component
					// was asked for.
					if (path.IndexOf(templatesPath) > -1)
					{
						int index = path.IndexOf(templatesPath);
						templatesFolder = path.Substring(0, index + templatesPath.Length);

						break;
					}
				}
			}

			// Both lookups came up empty, so there is no settings path to build.
			if (string.IsNullOrEmpty(templatesFolder))
			{
				return null;
			}

			// Climbs one level from the templates folder and adds the settings file name, e.g.
			// "C:\P\App\Templates" becomes "C:\P\App\ExchangeRules.dat".
			templatesFolder = Path.GetDirectoryName(templatesFolder);
			templatesFolder = Path.Combine(templatesFolder, IDS_SETTINGS_FILENAME);

			return templatesFolder;
		}

		/// <summary>
		/// Store runs last, so an exception while loading or converting any rule, such as a missing
		/// template file, means nothing is written.
		/// </summary>
		public void Migrate(string path)
		{
			CSettings settingsVersionOld = new CSettings();
			settingsVersionOld.ConfigFilePath = path;
			settingsVersionOld.Load();

			CSettingsContainer settingsVersionNew = new CSettingsContainer();
			settingsVersionNew.AdvancedSettings.SplitMessages = settingsVersionOld.AdvancedSettings.SplitMessages;
			settingsVersionNew.SentItemsUpdate.Activated = settingsVersionOld.SentItemsUpdate.Activated;
			settingsVersionNew.SentItemsUpdate.ReplaceOutlookCopyOfMessage = settingsVersionOld.SentItemsUpdate.ReplaceOutlookCopyOfMessage;
			settingsVersionNew.SentItemsUpdate.SaveAllCopiesOfMessage = settingsVersionOld.SentItemsUpdate.SaveAllCopiesOfMessage;

			settingsVersionNew.LogFile.MaxLogCount = settingsVersionOld.LogFile.MaxLogCount;
			// Only the ALL level carries over as All; every other old level becomes Min.
			settingsVersionNew.LogFile.LogLevel = (settingsVersionOld.LogFile.LogLevel == ExchangeRulesSupport.EnumAgentLogLevel.ALL) ? 
				C2Common.LogFile.EnumC2LogFileLevel.All : C2Common.LogFile.EnumC2LogFileLevel.Min;

			Settings.CRuleDescContainer convertedFilters = ConvertRules(settingsVersionOld.RulesContainer);

			AppendRules(settingsVersionNew, convertedFilters);

			CSettingsLoaderLocal loader = new CSettingsLoaderLocal();
			loader.Store(settingsVersionNew);
		}

		/// <summary>
		/// Adds the converted rules after any rules the new container already holds and keeps their
		/// order.
		/// </summary>
		private void AppendRules(CSettingsContainer settingsVersionNew, Settings.CRuleDescContainer convertedRules)
		{
			Settings.CRuleDescContainer availableRules = settingsVersionNew.RulesContainer;
			foreach (Settings.CRuleDesc rule in convertedRules)
			{
				availableRules.Add(rule);
			}
		}

		/// <summary>
		/// The foreach casts every old rule to CRuleDescDisclaimer, so an element of another type
		/// throws InvalidCastException. Each rule gets a fresh GUID, so migrating the same file
		/// twice gives rules with different IDs. Empty filter lists add no condition or exception.
		/// </summary>
		private Settings.CRuleDescContainer ConvertRules(CRuleDescContainer rulesVersionOld)
		{
			Settings.CRuleDescContainer convertedRules = new Settings.CRuleDescContainer();
			foreach (CRuleDescDisclaimer rule in rulesVersionOld)
			{
				CRuleDescWrapper filterVesionNew = new CRuleDescWrapper();
				filterVesionNew.ID = Guid.NewGuid().ToString();
				filterVesionNew.Name = rule.Name;
				filterVesionNew.Active = rule.Active;
				filterVesionNew.Description = rule.Description;

				// Accepted senders and recipients become conditions, while the excluded lists and
				// keyword filters further down become exceptions.
				if (rule.AcceptedSenders.Count > 0)
				{
					Conditions.CRuleConditionSenderIs senderIsCondition = new Conditions.CRuleConditionSenderIs();
					senderIsCondition.Filters.AddRange(CreateFilters(rule.AcceptedSenders));
					filterVesionNew.Conditions.Add(senderIsCondition);
				}

				if (rule.AcceptedRecipients.Count > 0)
				{
					Conditions.CRuleConditionRecipientIs recipientIsCondition = new Conditions.CRuleConditionRecipientIs();
					recipientIsCondition.Filters.AddRange(CreateFilters(rule.AcceptedRecipients));
					filterVesionNew.Conditions.Add(recipientIsCondition);
				}

				// This call also overwrites m_htmlTemplatePath, so the HTML image paths of each
				// rule are resolved against that rule's own template folder.
				filterVesionNew.Actions.Add( CreateActionDisclaimer(rule.PureTextDisclaimerTemplatePath, rule.HtmlDisclaimerTemplatePath, 
						rule.DontAddIfExists, rule.DisclaimerInsertOptions) );

				// The old flag says "continue" and the new one says "stop", so the value is
				// inverted.
				filterVesionNew.ProcessingOptionsIfApplied.StopProcessingAfterMe = !rule.ContinueProcessingAfterMe;

				if (rule.ExcludedSenders.Count > 0)
				{
					Conditions.CRuleConditionSenderIs senderExcludeCondition = new Conditions.CRuleConditionSenderIs();
					senderExcludeCondition.Filters.AddRange(CreateFilters(rule.ExcludedSenders));
					filterVesionNew.Exceptions.Add(senderExcludeCondition);
				}

				if (rule.ExcludedRecipients.Count > 0)
				{
					Conditions.CRuleConditionRecipientIs recipientExcludeCondition = new Conditions.CRuleConditionRecipientIs();
					recipientExcludeCondition.Filters.AddRange(CreateFilters(rule.ExcludedRecipients));
					filterVesionNew.Exceptions.Add(recipientExcludeCondition);
				}

				// A keyword list is migrated only when it is both non-empty and enabled.
				if ( (rule.ContentFilter.Count > 0) && (rule.ContentFilter.Enabled) )
				{
					Conditions.CRuleConditionFindKeywords withRemovingKeywordsFilter = null;
					Conditions.CRuleConditionFindKeywords withoutRemovingKeywordsFilter = null;
					MigrateKeywords(rule.ContentFilter, out withRemovingKeywordsFilter, out withoutRemovingKeywordsFilter);

					// MigrateKeywords always assigns both filters, so no null check is needed;
					// only an empty filter is left out.
					if (withRemovingKeywordsFilter.Conditions.Count > 0)
					{
						filterVesionNew.Exceptions.Add(withRemovingKeywordsFilter);
					}

					if (withoutRemovingKeywordsFilter.Conditions.Count > 0)
					{
						filterVesionNew.Exceptions.Add(withoutRemovingKeywordsFilter);
					}
				}

				convertedRules.Add(filterVesionNew);
			}

			return convertedRules;
		}

		/// <summary>
		/// Splits the old phrases into two keyword conditions by their RemovePhrase flag, because
		/// the remove setting belongs to the whole condition and not to each keyword.
		/// </summary>
		private void MigrateKeywords(ContentFilterCollection contentFilterCollection, 
			out Conditions.CRuleConditionFindKeywords keywordsFilterWithRemoving, 
			out Conditions.CRuleConditionFindKeywords keywordsFilterWithoutRemoving)
		{
			Conditions.CRuleConditionFindKeywords removePhrasesFilter = new Conditions.CRuleConditionFindKeywords();
			removePhrasesFilter.RemoveFoundPhrasesFromMessage = true;

			Conditions.CRuleConditionFindKeywords doNotRemovePhrasesFilter = new Conditions.CRuleConditionFindKeywords();
			doNotRemovePhrasesFilter.RemoveFoundPhrasesFromMessage = false;
			foreach (ContentFilter contentFilterVersionOld in contentFilterCollection)
			{
				Phrases.CKeywordDesc keyword = new Phrases.CKeywordDesc(contentFilterVersionOld.Phrase);
				// Any search type other than Body or Headers keeps this default of subject and
				// body. Headers maps to Subject only.
				keyword.SearchLocation = Phrases.EnumTextSearchLocation.SubjectAndBody;
				switch (contentFilterVersionOld.SearchType)
				{
					case ContentFilterSearchType.Body:
						keyword.SearchLocation = Phrases.EnumTextSearchLocation.Body;
						break;
					case ContentFilterSearchType.Headers: 
						keyword.SearchLocation = Phrases.EnumTextSearchLocation.Subject;
						break;
				}

				if (contentFilterVersionOld.RemovePhrase)
				{
					removePhrasesFilter.Conditions.Add(keyword);
				}
				else
				{
					doNotRemovePhrasesFilter.Conditions.Add(keyword);
				}
			}

			keywordsFilterWithRemoving = removePhrasesFilter;
			keywordsFilterWithoutRemoving = doNotRemovePhrasesFilter;
		}

		#endregion Public Methods

		#region RTF to HTML Conversion

		/// <summary>
		/// Despite the name, the result is RTF. The placeholder texts become sender-property text
		/// fields first, then the {rt} and {/rt} tags become tag fields, and the document is saved
		/// as RTF.
		/// </summary>
		string ConvertToMarkup(string plainTextContent)
		{
			string markupText = plainTextContent;

			using (ServerTextControl processor = new ServerTextControl("YOUR-TX-TEXT-CONTROL-LICENSE-KEY"))
			{
				processor.Create();

				// Load plain text
				processor.Load(plainTextContent, StringStreamType.PlainText);

				//Replace from TextControls placeholders to ERs placeholders
				this.ReplaceRtfPlaceholders(processor);

				this.ReplaceRtfRtTags(processor);

				// Save RTF code
				processor.Save(out markupText, StringStreamType.RichTextFormat);
			}

			return markupText;
		}

		/// <summary>
		/// Wraps each {RT} and {/RT}, matched in any case, in a SPAN whose alt holds the
		/// placeholder blob, and keeps the tag text as the SPAN content. Regex.Replace makes one
		/// pass, so the inserted "{RT}" text is not matched again.
		/// </summary>
		private string ReplaceHtmlRtTags(string htmlContent)
		{
			Placeholders.CPlaceholderRtOpenTag replacer = new Placeholders.CPlaceholderRtOpenTag();
			string placeholderBlob = CPlaceholderHelper.PlaceholderToBlob(replacer);
			string placeholderString = string.Format("<SPAN id=C2RTOpen alt=\"{0}\" ATOMICSELECTION=\"true\">{{RT}}</SPAN>", placeholderBlob);
			Regex regex = new Regex("{RT}", RegexOptions.IgnoreCase);
			htmlContent = regex.Replace(htmlContent, placeholderString);

			Placeholders.CPlaceholderRtCloseTag replacer2 = new Placeholders.CPlaceholderRtCloseTag();
			string placeholderBlob2 = CPlaceholderHelper.PlaceholderToBlob(replacer2);
			string placeholderString2 = string.Format("<SPAN id=C2RTClose alt=\"{0}\" ATOMICSELECTION=\"true\">{{/RT}}</SPAN>", placeholderBlob2);
			regex = new Regex("{/RT}", RegexOptions.IgnoreCase);
			htmlContent = regex.Replace(htmlContent, placeholderString2);

			return htmlContent;
		}

		private string ReplaceRelativeImagePath(string htmlContent)
		{
			string config_result = htmlContent;
			// Captures the src value of an img tag, with optional double quotes, made only of
			// whitespace, word characters, colon, backslash, dot, slash, percent and hyphen; other
			// src values leave the tag unmatched.
			string config_pattern = "(<\\s*img[^<>]*?src=(?<ImagePath>\\\"?[\\s\\w\\d:\\\\\\./%-]+\\\"?)[^<>]*?>)";
			Regex pattern = new Regex(config_pattern, RegexOptions.IgnoreCase);
			config_result = pattern.Replace(htmlContent, new MatchEvaluator(this.MatchEvaluator));

			return config_result;
		}

		private string MatchEvaluator(Match match)
		{
			GroupCollection mgroups = match.Groups;
			Group groupImage = mgroups["ImagePath"];
			if (null == groupImage || !groupImage.Success)
				return match.Value;

			string image = groupImage.Value;

			// remove quotes
			string imagePath = image.Trim('\"', '\'');
			string originalImagePath = imagePath;

			StringBuilder tempBuffer = new StringBuilder(2048);
			// One character of the 2048-char buffer is kept back, so the length passed in is 2047.
			uint tempLen = (uint)(tempBuffer.Capacity - 1);
			string pathUrl = imagePath;
			int result = PathCreateFromUrl(pathUrl, tempBuffer, ref tempLen, 0);
			if (0 == result) 
			{
				imagePath = tempBuffer.ToString();
			}
			else
			{
				Uri remoteUri;
				if (Uri.TryCreate(imagePath, UriKind.Absolute, out remoteUri) && !remoteUri.IsFile)
					return match.Value;
			}

			// Backslashes let Path.Combine join the path with the folder, e.g. template
			// "C:\T\d.htm" and src "img/logo.gif" give "C:\T\img\logo.gif". An already absolute
			// path is returned unchanged by Path.Combine.
			imagePath = imagePath.Replace('/', '\\');

			// make absolut
			string htmlFolder = Path.GetDirectoryName(m_htmlTemplatePath);
			string newImagePath = Path.Combine(htmlFolder, imagePath);

			// create new match value
			string returnString = match.Value.Replace(originalImagePath, newImagePath);

			return returnString;
		}

		/// <summary>
		/// For each placeholder, a space in the pattern matches any run of whitespace, so "[First
		/// name]" or a name broken over lines is still found, case-insensitively. Each match
		/// becomes a SPAN with the sender-property blob in alt and, for example, "{First name}" as
		/// text.
		/// </summary>
		private string ReplaceHtmlPlaceholders(string htmlContent)
		{
			string processorHtmlContent = htmlContent;
			foreach(string tcPlaceholder in m_placeholders)
			{
				string ercPlaceholder = tcPlaceholder.Trim('[', ']');
				Placeholders.CPlaceholderSenderProperty replacer = new Placeholders.CPlaceholderSenderProperty(ercPlaceholder);
				string placeholderBlob = CPlaceholderHelper.PlaceholderToBlob(replacer);
				string placeholder = string.Format("<SPAN id=C2Field alt=\"{0}\" ATOMICSELECTION=\"true\">{{{1}}}</SPAN>", placeholderBlob, ercPlaceholder);
						
				string regexString = tcPlaceholder.Replace(" ", "\\s+");
				regexString = regexString.Replace("[", "\\[");
				regexString = regexString.Replace("]", "\\]");

				Regex regex = new Regex(regexString, RegexOptions.IgnoreCase);

				processorHtmlContent = regex.Replace(processorHtmlContent, placeholder);
			}

			return processorHtmlContent;
		}

		/// <summary>
		/// The open tags are converted before the close tags; each search starts from the beginning
		/// of the document.
		/// </summary>
		private void ReplaceRtfRtTags(ServerTextControl processor)
		{
			ReplaceRtfRTOpenTag(processor);
			ReplaceRtfRTCloseTag(processor);
		}

		private void ReplaceRtfRTCloseTag(ServerTextControl processor)
		{
			string placeholder = "{/rt}";

			// After the tag text is deleted and a field is inserted at the same position, the
			// search goes on one character further, so the new field starts no new match there.
			int position = processor.Find(placeholder, 0, FindOptions.NoMessageBox);
			while (position != -1)
			{
				processor.Select(position, placeholder.Length);
				processor.Selection.Text = string.Empty;

				Placeholders.CPlaceholderRtCloseTag ercPlaceholder = new Placeholders.CPlaceholderRtCloseTag();
				AddTextField(processor, position, ercPlaceholder);

				position = processor.Find(placeholder, position + 1, FindOptions.NoMessageBox);
			}
		}

		private void ReplaceRtfRTOpenTag(ServerTextControl processor)
		{
			string placeholder = "{rt}";

			int position = processor.Find(placeholder, 0, FindOptions.NoMessageBox);
			while (position != -1)
			{
				processor.Select(position, placeholder.Length);
				processor.Selection.Text = string.Empty;

				Placeholders.CPlaceholderRtOpenTag ercPlaceholder = new Placeholders.CPlaceholderRtOpenTag();
				AddTextField(processor, position, ercPlaceholder);

				position = processor.Find(placeholder, position + 1, FindOptions.NoMessageBox);
			}
		}

		/// <summary>
		/// For each placeholder, every occurrence is deleted and a sender-property text field with
		/// the bracket-less name is put in its place. The field text uses braces, so the bracketed
		/// search does not find it again.
		/// </summary>
		private void ReplaceRtfPlaceholders(ServerTextControl processor)
		{
			foreach(string tcPlaceholder in m_placeholders)
			{
				int position = processor.Find(tcPlaceholder, 0, FindOptions.NoMessageBox);
				while (position != -1)
				{
					processor.Select(position, tcPlaceholder.Length);
					processor.Selection.Text = string.Empty;

					string ercPlaceholder = tcPlaceholder.Trim('[', ']');
					Placeholders.CPlaceholderSenderProperty textField = new Placeholders.CPlaceholderSenderProperty(ercPlaceholder);
					AddTextField(processor, position, textField);

					position = processor.Find(tcPlaceholder, position + 1, FindOptions.NoMessageBox);
				}
			}
		}

		/// <summary>
		/// The field name carries the serialized placeholder so that CreateParserReadyPlainText can
		/// read it back. The field is read-only and shows "{DisplayName}" at the given position,
		/// which is set as the input position before Add.
		/// </summary>
		private void AddTextField(ServerTextControl processor, int iStartIndex, Common.IPlaceholderDesc placeholderDesc) 
		{
			TextField textField1 = new TextField();
			textField1.Editable = false;
			textField1.DoubledInputPosition = true;
			textField1.ShowActivated = true;
			textField1.Name = CPlaceholderHelper.PlaceholderToBlob(placeholderDesc);
			textField1.ID = ++m_uniqueIdCounter;

			processor.InputPosition = new InputPosition(iStartIndex);
			textField1.Text = "{" + placeholderDesc.DisplayName + "}";
			processor.TextFields.Add(textField1);
		}

		#endregion RTF to HTML Conversion

		#region Conditions

		/// <summary>
		/// Rebuilds each old user filter as its new counterpart. Filters of a type not listed here
		/// are dropped without notice, so the result may hold fewer entries than the input.
		/// </summary>
		private UserFilters.CUserFiltersCollection CreateFilters(CUserFiltersCollection senderFilter2007Old)
		{
			UserFilters.CUserFiltersCollection senderFilterVesionNew = new ER.Shared.Settings.Conditions.UserFilters.CUserFiltersCollection();
			
			foreach (IUserFilter userFilter2007Old in senderFilter2007Old)
			{
				UserFilters.IUserFilter userFilter2010New = null;
				if (userFilter2007Old is CUserFilterAdGroup)
				{
					CUserFilterAdGroup groupFilter2007 = (CUserFilterAdGroup)userFilter2007Old;
					userFilter2010New = new ER.Shared.Settings.Conditions.UserFilters.CUserFilterAdGroup(groupFilter2007.GroupDistinguishedName.Value());
				}
				else if (userFilter2007Old is CUserFilterAdProperty)
				{
					CUserFilterAdProperty propertyFilter2007 = (CUserFilterAdProperty)userFilter2007Old;
					UserFilters.CUserFilterAdProperty propertyFilterVersionNew = new UserFilters.CUserFilterAdProperty();
					propertyFilterVersionNew.Criteria.AndCondition = propertyFilter2007.Criteria.AndCondition;
					foreach (ExchangeRulesSupport.ADPropertyCompareCriterion criterionOld in propertyFilter2007.Criteria)
					{
						// Property types other than String and Statement become Undefined.
						AD.EnumADPropertyType adPropertyType = AD.EnumADPropertyType.Undefined;
						switch (criterionOld.PropertyName.Type)
						{
							case ExchangeRulesSupport.EnumADPropertyType.String: 
								adPropertyType = AD.EnumADPropertyType.String;
								break;
							case ExchangeRulesSupport.EnumADPropertyType.Statement: 
								adPropertyType = AD.EnumADPropertyType.Statement;
								break;
						}

						AD.ADPropertyName propertyName = new AD.ADPropertyName(criterionOld.PropertyName.LdapName, adPropertyType, criterionOld.PropertyName.DisplayName);
						AD.ADValueString propertyValue = new AD.ADValueString();
						// The old value is turned into a string and stored as the only value of
						// the new string list.
						propertyValue.Add(criterionOld.PropertyValue.ToString());

						// Comparisons other than Equal and Sum become Otherwise.
						AD.EnumComparsionType computationType = AD.EnumComparsionType.Otherwise;
						switch (criterionOld.ComparsionType)
						{
							case ExchangeRulesSupport.EnumComparsionType.Equal:
								computationType = AD.EnumComparsionType.Equal;
								break;
							case ExchangeRulesSupport.EnumComparsionType.Sum:
								computationType = AD.EnumComparsionType.Sum;
								break;
						}

						AD.ADPropertyCompareCriterion properyCriterion = new AD.ADPropertyCompareCriterion(propertyName, propertyValue, computationType);
						propertyFilterVersionNew.Criteria.Add(properyCriterion);
					}
					userFilter2010New = propertyFilterVersionNew;
				}
				else if (userFilter2007Old is CUserFilterAdUser)
				{
					CUserFilterAdUser userFilter2007 = (CUserFilterAdUser)userFilter2007Old;
					userFilter2010New = new ER.Shared.Settings.Conditions.UserFilters.CUserFilterAdUser(userFilter2007.DistinguishedName.Value());
				}
				else if (userFilter2007Old is CUserFilterExternalUser)
				{
					userFilter2010New = new ER.Shared.Settings.Conditions.UserFilters.CUserFilterExternalUser();
				}
				else if (userFilter2007Old is CUserFilterInternalUser)
				{
					userFilter2010New = new ER.Shared.Settings.Conditions.UserFilters.CUserFilterInternalUser();
				}
				else if (userFilter2007Old is CUserFilterOrganizationalUnit)
				{
					CUserFilterOrganizationalUnit userFilter2007 = (CUserFilterOrganizationalUnit)userFilter2007Old;
					userFilter2010New = new ER.Shared.Settings.Conditions.UserFilters.CUserFilterOrganizationalUnit(userFilter2007.DistinguishedName.Value());
				}
				else if (userFilter2007Old is CUserFilterSmtpAddressRecipients)
				{
					CUserFilterSmtpAddressRecipients userFilter2007 = (CUserFilterSmtpAddressRecipients)userFilter2007Old;
					userFilter2010New = new ER.Shared.Settings.Conditions.UserFilters.CUserFilterSmtpAddressRecipients(userFilter2007.Addresses.ToString(), userFilter2007.UseMainAddressOnly);
				}
				else if (userFilter2007Old is CUserFilterSmtpAddress)
				{
					CUserFilterSmtpAddress userFilter2007 = (CUserFilterSmtpAddress)userFilter2007Old;
					userFilter2010New = new ER.Shared.Settings.Conditions.UserFilters.CUserFilterSmtpAddress(userFilter2007.Addresses.ToString(), userFilter2007.UseMainAddressOnly);
				}

				if (null != userFilter2010New)
					senderFilterVesionNew.Add(userFilter2010New);
			}

			return senderFilterVesionNew;
		}

		/// <summary>
		/// Shows only the bottom template in each format. The plain-text file becomes RTF, which
		/// serves as both the text markup and the RTF template, and the parser-ready text is made
		/// from it. File.ReadAllText throws when either template path is missing.
		/// </summary>
		private Settings.IRuleActionDesc CreateActionDisclaimer(string plainTextTemplatePath, string htmlTemplatePath, 
			bool dontAddIfExists, EnumInsertOption insertPosition)
		{
			// Must be set before ReplaceRelativeImagePath runs, because MatchEvaluator reads it.
			m_htmlTemplatePath = htmlTemplatePath;

			Actions.CRuleActionInsertDisclaimer disclaimerAction = new Actions.CRuleActionInsertDisclaimer();
			disclaimerAction.TextTemplates.Top.Visible = false;
			disclaimerAction.TextTemplates.Bottom.Visible = true;
			string markupText = File.ReadAllText(plainTextTemplatePath);
			markupText = this.ConvertToMarkup(markupText);
			disclaimerAction.TextTemplates.Bottom.MarkupTemplateText = markupText;
			disclaimerAction.TextTemplates.Bottom.ParserReadyTemplateText = CreateParserReadyPlainText(markupText);

			disclaimerAction.RtfTemplates.Top.Visible = false;
			disclaimerAction.RtfTemplates.Bottom.Visible = true;
			disclaimerAction.RtfTemplates.Bottom.TemplateText = markupText;

			disclaimerAction.HtmlTemplates.Top.Visible = false;
			disclaimerAction.HtmlTemplates.Bottom.Visible = true;
			disclaimerAction.HtmlTemplates.Left.Visible = false;
			disclaimerAction.HtmlTemplates.Right.Visible = false;
			string htmlContent = File.ReadAllText(htmlTemplatePath);
			// Order matters: image paths are fixed before the SPAN wrappers are added, and
			// placeholders are replaced before the RT tags.
			htmlContent = this.ReplaceRelativeImagePath(htmlContent);
			htmlContent = this.ReplaceHtmlPlaceholders(htmlContent);
			htmlContent = this.ReplaceHtmlRtTags(htmlContent);
			disclaimerAction.HtmlTemplates.Bottom.TemplateText = htmlContent;

			disclaimerAction.Options.Bottom.DoNotInsertIfAlreadyExists = dontAddIfExists;
			// Only Bottom carries over as Bottom; any other old insert option becomes Above.
			disclaimerAction.Options.Bottom.InsertOptions = (insertPosition == EnumInsertOption.Bottom) ? 
				Actions.CDisclaimerOptionsBottom.EnumInsertOption.Bottom : Actions.CDisclaimerOptionsBottom.EnumInsertOption.Above;

			return disclaimerAction;
		}

		#endregion Conditions

		#region Create ParserReady Text

		/// <summary>
		/// Takes the RTF from ConvertToMarkup and writes each text field out as "{Type/Name}" text,
		/// where Type is C2RTOpen, C2RTClose or C2Field and Name is the field's blob, then saves
		/// plain text. An example field named B with the text "{Phone}" becomes "{C2Field/B}". Null
		/// or empty input gives an empty string.
		/// </summary>
		public string CreateParserReadyPlainText(string strRTF)
		{
			const string RTOpen = "C2RTOpen";
			const string RTClose = "C2RTClose";
			const string C2Field = "C2Field";

			string strLoadText = strRTF;

			if (string.IsNullOrEmpty(strLoadText))
				return string.Empty;   // nothing to do

			// load the tags into the servertextcontrol	   
			using (ServerTextControl processor = new ServerTextControl("YOUR-TX-TEXT-CONTROL-LICENSE-KEY"))
			{
				processor.Create();
				processor.Load(strLoadText, StringStreamType.RichTextFormat);

				// Replace all custom fields with our template format..
				foreach (TextField field in processor.TextFields)
				{
					// The fields were made read-only in AddTextField, so they are made editable
					// before their text is overwritten.
					field.Editable = true;
					// One is taken off because text field positions count from one here while the
					// selection counts from zero.
					processor.Selection.Start = field.Start - 1;
					processor.Selection.Length = field.Length;

					// Determine field type
					string fieldType = C2Field;
					// The type depends only on the field's displayed text, compared ignoring case;
					// any other text counts as a sender field.
					if (string.Compare(field.Text, "{/RT}", true) == 0)
					{
						// Close tag found
						fieldType = RTClose;
					}
					else if (string.Compare(field.Text, "{RT}", true) == 0)
					{
						// Open tag Found
						fieldType = RTOpen;
					}
					// Determine field name
					string fieldName = field.Name;

					// Format replacement string
					string strText = string.Format("{{{0}/{1}}}", fieldType, fieldName);

					// Place the new hilight text string over the old one... 
					processor.Selection.Text = strText;
				}

				string strTempText = "";
				processor.Save(out strTempText, StringStreamType.PlainText);
				return strTempText;
			}

		}
		#endregion Create ParserReady Text


	}
}

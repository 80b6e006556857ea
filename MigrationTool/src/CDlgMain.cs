/*
 * Copies rules from an older disclaimer-rules settings file into the current engine's rule and
 * advanced settings files, driven by a small dialog. On load the old file is found through Windows
 * Installer component paths, or the user browses to it, and the Copy button is enabled only while
 * that path names an existing file. Copying loads the old settings, converts each old rule into a
 * new rule with conditions, exceptions and one disclaimer action, appends the new rules to the
 * existing ones and stores both files. Disclaimer templates go through TXTextControl for the text
 * and RTF layouts and through regular-expression rewrites for HTML. Two fields carry state between
 * calls: the HTML template folder used when rewriting image paths, and a counter that gives text
 * fields their IDs.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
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
using ER.Shared.Settings.Filters;
using ER.Shared.Settings.Disclaimers;
using AD = C2Common.AD;
using ER.Engine.Settings;
using Settings;
using Settings.Actions;
using Settings.Advanced;
using Settings.Filters;
using Settings.Phrases;
using ExchangeRulesSupport;

namespace MigrationTool
{
	public partial class CDlgMain : Form
	{
		#region Constants

		private const string IDS_APP_NAME = "CalneLia Settings Copy Tool";
		/// <summary>
		/// Default name in the Browse dialog, and the file name joined to the installed component's
		/// folder in LocateSettingsFile.
		/// </summary>
		private const string IDS_SETTINGS_FILENAME = "ExchangeRules.dat";

		/// <summary>
		/// Windows Installer component IDs passed to MsiLocateComponent by This_Load, this one
		/// tried first.
		/// </summary>
		private const string IDS_ER2007_COMPONENT_GUID = "{D6998E6E-94C1-267F-EA4F-523533C44EF7}";
		private const string IDS_ER2010_COMPONENT_GUID = "{A109320A-C000-28DC-7AA2-F6B41A58EDE4}";

		/// <summary>
		/// Passed to every ServerTextControl this form creates, in ConvertToMarkup and
		/// CreateParserReadyPlainText.
		/// </summary>
		private const string IDS_TX_LICENSE_KEY = "<TX-LICENSE-KEY>";

		#endregion Constants

		/// <summary>
		/// Pre-incremented by AddTextField, so text field IDs start at 1 and keep rising across
		/// every rule converted in this dialog's lifetime.
		/// </summary>
		private int m_uniqueIdCounter;
		/// <summary>
		/// Bracketed tokens replaced in both template kinds; trimming the brackets gives the sender
		/// property name, so "[Postal code]" becomes "Postal code".
		/// </summary>
		private List<string> m_placeholders = new List<string>();
		/// <summary>
		/// Set by CreateActionDisclaimer before the HTML rewrite, because MatchEvaluator reads this
		/// field to find the folder that relative image paths are resolved against.
		/// </summary>
		private string m_htmlTemplatePath = string.Empty;

		#region Constructor

		public CDlgMain()
		{
			InitializeComponent();
			// Set after InitializeComponent so the system message-box font replaces the font the
			// designer assigned.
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

			// Registered here, before any handler that uses the old-settings library types runs,
			// so the runtime can find those assemblies in a subfolder.
			AppDomain.CurrentDomain.AssemblyResolve += OnCurrentDomain_AssemblyResolve;
		}

		#endregion Constructor

		#region Events

		private Assembly OnCurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
		{
			// Only the two old-settings libraries are redirected; returning null for every other
			// name lets the runtime report its usual load failure.
			if (args.Name.Contains("ExchangeRulesLib") || args.Name.Contains("ExchangeRulesSupport"))
			{
				const char splitter = ',';
				int indexOfSplitter = args.Name.IndexOf(splitter);
				if (indexOfSplitter == -1)
				{
					return null;
				}

				// Keeps the simple name before the first comma, so "ExchangeRulesSupport,
				// Version=..., Culture=neutral" becomes "ExchangeRulesSupport.dll".
				string fileName = args.Name.Substring(0, indexOfSplitter);
				string fileNameDll = string.Format("{0}.dll", fileName);

				string assemblyPath = Path.Combine("Settings.CopyTool\\", fileNameDll);

				// LoadFrom resolves this relative path against the process's current directory,
				// not the executable's folder.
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
					// Reads the old file at whatever path the text box holds; a load failure
					// throws and is reported by the catch below.
					ExchangeRulesLib.CSettings settingsOld = new ExchangeRulesLib.CSettings();
					settingsOld.ConfigFilePath = m_wndConfigFilePathTextBox.Text;
					settingsOld.Load();

					// The engine's own files: the default tenant's rules and the advanced settings.
					var settingsLoader = new CSettingsLoaderT<RulesSettings>("ExchangeRules.3.xml", null);
					RulesSettings settingsPro = settingsLoader.Load();
					var advancedLoader = new CSettingsLoaderT<AdvancedSettings>("AdvancedSettings.xml");
					AdvancedSettings advancedPro = advancedLoader.Load();

					advancedPro.SplitMessages = settingsOld.AdvancedSettings.SplitMessages;
					advancedPro.MaxLogsCount = settingsOld.LogFile.MaxLogCount;
					// The current settings hold no log level (the engine sets its own) and no Sent Items
					// Update settings (the agent passes them with each mail): those are not copied.

					var rules = ConvertRules(settingsOld.RulesContainer);

					AppendRules(settingsPro, rules);

					// Both stores come last, so an exception while loading or converting writes
					// nothing; a failure in the second store leaves the advanced settings already
					// written.
					advancedLoader.Store(advancedPro);
					settingsLoader.Store(settingsPro);
				}

				// Shown after the using block ends, so the wait cursor is disposed before the
				// message appears.
				MessageBox.Show("All settings copied successfully.", IDS_APP_NAME, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
			catch (Exception ex)
			{
				string message = string.Format("Failed to copy settings due to:\n\n{0}", ex.Message);
				MessageBox.Show(message, IDS_APP_NAME, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void AppendRules(RulesSettings settingsPro, List<RuleDesc> convertedRules)
		{
			// Converted rules are appended after the existing rules, which are kept.
			settingsPro.Rules = settingsPro.Rules.Concat(convertedRules).ToArray();
		}

		private List<RuleDesc> ConvertRules(ExchangeRulesLib.CRuleDescContainer rules2007)
		{
			var rulesPro = new List<RuleDesc>();
			// The foreach casts each entry to CRuleDescDisclaimer; an entry of any other type
			// throws InvalidCastException and the whole copy is aborted.
			foreach (CRuleDescDisclaimer rule2007 in rules2007)
			{
				var rulePro = new RuleDesc();

				// A fresh ID on every run, so copying the same file twice appends a second set of
				// rules with different IDs.
				rulePro.ID = System.Guid.NewGuid().ToString();
				rulePro.Name = rule2007.Name;
				rulePro.Active = rule2007.Active;
				rulePro.Description = rule2007.Description;

				// Empty sender or recipient lists add no condition; when both are present the
				// sender condition comes first.
				if (rule2007.AcceptedSenders.Count > 0)
				{
					var senderIsCondition = CreateFilters(rule2007.AcceptedSenders, EnumPersonType.Sender);
					rulePro.Conditions.Add(senderIsCondition);
				}

				if (rule2007.AcceptedRecipients.Count > 0)
				{
					var recipientIsCondition = CreateFilters(rule2007.AcceptedRecipients, EnumPersonType.Recipient);
					rulePro.Conditions.Add(recipientIsCondition);
				}

				rulePro.Actions.Add(CreateActionDisclaimer(rule2007.PureTextDisclaimerTemplatePath,
					rule2007.HtmlDisclaimerTemplatePath,
					rule2007.DontAddIfExists,
					rule2007.DisclaimerInsertOptions));

				// The old flag has the opposite sense: a rule that continued processing becomes
				// one that does not stop further rules.
				rulePro.ProcessingOptions.StopProcessingMoreRules = !rule2007.ContinueProcessingAfterMe;

				if (rule2007.ExcludedSenders.Count > 0)
				{
					var senderIsException = CreateFilters(rule2007.ExcludedSenders, EnumPersonType.Sender);
					AddException(rulePro, senderIsException);
				}

				if (rule2007.ExcludedRecipients.Count > 0)
				{
					var recipientIsException = CreateFilters(rule2007.ExcludedRecipients, EnumPersonType.Recipient);
					AddException(rulePro, recipientIsException);
				}

				// Keyword exceptions are copied only if the filter is enabled and non-empty. They
				// are split into two conditions, those removed from the message and the others, and
				// an empty group is not added.
				if (rule2007.ContentFilter.Count > 0 && rule2007.ContentFilter.Enabled == true)
				{
					FilterFindKeyword keywordsFilterWithRemoving;
					FilterFindKeyword keywordsFilterWithoutRemoving;
					MigrateKeywords(rule2007.ContentFilter, out keywordsFilterWithRemoving, out keywordsFilterWithoutRemoving);

					if (keywordsFilterWithRemoving.Keywords.Length > 0)
					{
						AddException(rulePro, keywordsFilterWithRemoving);
					}
					if (keywordsFilterWithoutRemoving.Keywords.Length > 0)
					{
						AddException(rulePro, keywordsFilterWithoutRemoving);
					}
				}
				rulesPro.Add(rulePro);
			}
			return rulesPro;
		}

		/// <summary>
		/// Both out values are always assigned, possibly with no keywords.
		/// </summary>
		private void MigrateKeywords(ContentFilterCollection contentFilterCollection, out FilterFindKeyword keywordsFilterWithRemoving, out FilterFindKeyword keywordsFilterWithoutRemoving)
		{
			// Location starts at zero and each keyword ORs its location in. For example, "conf" in
			// Body with removal and "draft" in Subject without it give a removing filter on Body
			// and a keeping filter on Subject.
			var keywordFilterWithRemoving = new FilterFindKeyword { Keywords = new FilterFindKeyword.Keyword[0], Location = 0 };
			var keywordFilterWithoutRemoving = new FilterFindKeyword { Keywords = new FilterFindKeyword.Keyword[0], Location = 0 };

			foreach (ContentFilter contentFilter in contentFilterCollection)
			{
				var keyword = new FilterFindKeyword.Keyword(contentFilter.Phrase, contentFilter.RemovePhrase);
				// Any search type other than Body or Subject maps to subject and body.
				EnumTextSearchLocation searchLocation = EnumTextSearchLocation.locationSubject | EnumTextSearchLocation.locationBody;
				switch (contentFilter.SearchType)
				{
					case ContentFilterSearchType.Body:
						searchLocation = EnumTextSearchLocation.locationBody;
						break;
					case ContentFilterSearchType.Subject:
						searchLocation = EnumTextSearchLocation.locationSubject;
						break;
				}

				// A condition has one search location for all its keywords: where any of them is
				// looked for.
				FilterFindKeyword keywordFilter = contentFilter.RemovePhrase ? keywordFilterWithRemoving : keywordFilterWithoutRemoving;
				// Keywords keep their input order within each filter, since each one is appended
				// to the end of a new array.
				keywordFilter.Keywords = keywordFilter.Keywords.Concat(new[] { keyword }).ToArray();
				keywordFilter.Location |= searchLocation;
			}

			keywordsFilterWithRemoving = keywordFilterWithRemoving;
			keywordsFilterWithoutRemoving = keywordFilterWithoutRemoving;
		}

		private IRuleActionDesc CreateActionDisclaimer(string plainTextTemplatePath, string htmlTemplatePath, bool dontAddIfExists, EnumInsertOption insertPosition)
		{
			// Stored before the HTML is read because ReplaceRelativeImagePath, through
			// MatchEvaluator, needs this path's folder; it is overwritten for every rule.
			m_htmlTemplatePath = htmlTemplatePath;

			var disclaimer = new ActionApplyInsertDisclaimer();
			CompositionLayoutsContainer layouts = disclaimer.CompositionLayout;

			layouts.PureText.Top.Visible = false;
			layouts.PureText.Bottom.Visible = true;

			// ReadAllText throws if a template path is missing or unreadable, which aborts the
			// whole copy through the caller's catch.
			string strBottomText = File.ReadAllText(plainTextTemplatePath);
			// Round trip: ConvertToMarkup turns the plain text into RTF with text fields for
			// placeholders and tags, then CreateParserReadyPlainText turns each field back into
			// plain text that names its type and blob.
			strBottomText = ConvertToMarkup(strBottomText);

			// The text template is the parser-ready form of the RTF, its fields as their tags, with
			// their placeholders.
			layouts.PureText.Bottom.Content = TemplateFromParserReady(CreateParserReadyPlainText(strBottomText), layouts.PureText.Placeholders);

			// The RTF layout's sections are text, as the text layout's.
			layouts.Rtf.Top.Visible = false;
			layouts.Rtf.Bottom.Visible = true;
			// The same conversion runs again for the RTF layout, so both layouts get identical
			// bottom content but their own placeholder collections.
			layouts.Rtf.Bottom.Content = TemplateFromParserReady(CreateParserReadyPlainText(strBottomText), layouts.Rtf.Placeholders);

			layouts.Html.Top.Visible = false;
			layouts.Html.Bottom.Visible = true;
			layouts.Html.Left.Visible = false;
			layouts.Html.Right.Visible = false;

			string strHtmlBottomText = File.ReadAllText(htmlTemplatePath);
			// Images first, while the tags are still as written; placeholders and the RT tags then
			// become span elements that hold a blob in their alt attribute.
			strHtmlBottomText = ReplaceRelativeImagePath(strHtmlBottomText);
			strHtmlBottomText = ReplaceHtmlPlaceholders(strHtmlBottomText);
			strHtmlBottomText = ReplaceHtmlRtTags(strHtmlBottomText);

			layouts.Html.Bottom.Content = strHtmlBottomText;
			// Reads the finished HTML, so it sees the spans added by the two replacements above.
			AddHtmlPlaceholders(strHtmlBottomText, layouts.Html.Placeholders);

			// Append puts the disclaimer at the end of the message; any other value after the
			// reply, above the quoted text.
			foreach (CompositionSectionBottom bottom in new[] { layouts.PureText.Bottom, layouts.Rtf.Bottom, layouts.Html.Bottom })
			{
				bottom.Options.DoNotInsertIfAlreadyExists = dontAddIfExists;
				bottom.AfterReplyMessage = insertPosition != EnumInsertOption.Append;
			}

			return disclaimer;
		}

		private string ReplaceHtmlRtTags(string htmlContent)
		{
			var blobOpenTag = new PlaceholderRtOpenTag();
			string blobOpenTagStr = CPlaceholderHelper.PlaceholderToBlob(blobOpenTag);
			// The doubled braces give literal braces, so the span's visible text is "{RT}" and its
			// alt attribute carries the serialized placeholder.
			string newContentOpenTag = string.Format("<SPAN id=C2RTOpen alt=\"{0}\" ATOMICSELECTION=\"true\">{{RT}}</SPAN>", blobOpenTagStr);

			// A brace not followed by a count is literal in .NET regex, and IgnoreCase makes
			// "{rt}" match too.
			var regex = new Regex(@"{RT}", RegexOptions.IgnoreCase);
			htmlContent = regex.Replace(htmlContent, newContentOpenTag);

			var blobCloseTag = new PlaceholderRtCloseTag();
			string blobCloseTagStr = CPlaceholderHelper.PlaceholderToBlob(blobCloseTag);
			string newContentCloseTag = string.Format("<SPAN id=C2RTClose alt=\"{0}\" ATOMICSELECTION=\"true\">{{/RT}}</SPAN>", blobCloseTagStr);

			regex = new Regex(@"{/RT}", RegexOptions.IgnoreCase);
			htmlContent = regex.Replace(htmlContent, newContentCloseTag);

			return htmlContent;
		}

		private string ReplaceRelativeImagePath(string htmlContent)
		{
			string newHtmlContent = htmlContent;
			// Captures the src value of each img tag, with or without double quotes, as long as it
			// uses only whitespace, word characters, colon, backslash, dot, slash, percent and
			// hyphen; other img tags are left as written.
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

			// Quotes are stripped for the lookups but oldPath keeps the bare value, so the final
			// Replace swaps only the path and keeps the quotes around it.
			string trimmed = originalValue.Trim('"', '\'');
			string oldPath = trimmed;

			StringBuilder sb = new StringBuilder(2048);
			// The length passed in leaves one character of the buffer spare.
			uint capacity = (uint)(sb.Capacity - 1);

			string url = trimmed;
			// Converts a file: URL to a local path; a return of 0 means success. Any other URL
			// (http:, https:, cid:) is kept as written; anything else is a path.
			int result = PathCreateFromUrl(url, sb, ref capacity, (uint)0);

			if (result == 0)
			{
				trimmed = sb.ToString();
			}
			else if (Regex.IsMatch(url, @"^[a-z][a-z0-9+.-]+:", RegexOptions.IgnoreCase))
			{
				return match.Value;
			}

			// For src "images/logo.png" with the template at C:\T\t.htm this gives
			// "images\logo.png" and then C:\T\images\logo.png; a rooted path such as C:\x.png
			// comes out of Path.Combine unchanged.
			trimmed = trimmed.Replace('/', '\\');
			string htmlTemplateFolder = System.IO.Path.GetDirectoryName(m_htmlTemplatePath);

			string newFilePath = Path.Combine(htmlTemplateFolder, trimmed);

			// String.Replace swaps every occurrence of the old path within the matched tag, not
			// just the one in src.
			string newValue = match.Value.Replace(oldPath, newFilePath);

			return newValue;
		}

		private string ReplaceHtmlPlaceholders(string htmlContent)
		{
			string newContent = htmlContent;
			foreach (string placeholder in m_placeholders)
			{
				// The property name without brackets feeds both the blob and the span's visible
				// text, so "[Phone]" becomes a span showing "{Phone}".
				string strProperty = placeholder.Trim('[', ']');
				var placeholderDesc = new PlaceholderSenderProperty(strProperty);
				string newBlobValue = CPlaceholderHelper.PlaceholderToBlob(placeholderDesc);
				string replaceWith = string.Format("<SPAN id=C2Field alt=\"{0}\" ATOMICSELECTION=\"true\">{{{1}}}</SPAN>", newBlobValue, strProperty);

				// Spaces become \s+, so "[Display name]" also matches a token broken across a line
				// or by several spaces; brackets are escaped to match literally.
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
				// The template is loaded as plain text; after the fields are inserted it is saved
				// as RTF, the only form that keeps the text fields.
				processor.Load(plainTextContent, TXTextControl.StringStreamType.PlainText);

				ReplaceRtfPlaceholders(processor);
				// Placeholders are replaced first, then the open and the close tags.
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
			int iTagStart = processor.Find(strTextField, 0, TXTextControl.FindOptions.NoMessageBox);
			while (iTagStart != -1)
			{
				processor.Select(iTagStart, strTextField.Length);
				// Deleting the tag text first leaves the input position at iTagStart, where
				// AddTextField inserts the field.
				processor.Selection.Text = string.Empty;

				var placeholderDesc = new PlaceholderRtCloseTag();

				AddTextField(processor, iTagStart, placeholderDesc);

				// The next search starts one character past the insert point, so the field just
				// placed at iTagStart is not found again.
				iTagStart = processor.Find(strTextField, iTagStart + 1, TXTextControl.FindOptions.NoMessageBox);
			}
		}

		private void ReplaceRtfRTOpenTag(TXTextControl.ServerTextControl processor)
		{
			string strTextField = "{rt}";
			int iTagStart = processor.Find(strTextField, 0, TXTextControl.FindOptions.NoMessageBox);
			while (iTagStart != -1)
			{
				processor.Select(iTagStart, strTextField.Length);
				processor.Selection.Text = string.Empty;

				var placeholderDesc = new PlaceholderRtOpenTag();

				AddTextField(processor, iTagStart, placeholderDesc);

				iTagStart = processor.Find(strTextField, iTagStart + 1, TXTextControl.FindOptions.NoMessageBox);
			}
		}

		private void ReplaceRtfPlaceholders(TXTextControl.ServerTextControl processor)
		{
			foreach (string placeholder in m_placeholders)
			{
				// Find returns -1 when the text is absent, so a placeholder missing from the
				// template costs a single search.
				int iTagStart = processor.Find(placeholder, 0, TXTextControl.FindOptions.NoMessageBox);
				while (iTagStart != -1)
				{
					processor.Select(iTagStart, placeholder.Length);
					processor.Selection.Text = string.Empty;

					var placeholderDesc = new PlaceholderSenderProperty(placeholder.Trim('[', ']'));

					AddTextField(processor, iTagStart, placeholderDesc);

					iTagStart = processor.Find(placeholder, iTagStart + 1, TXTextControl.FindOptions.NoMessageBox);
				}
			}
		}

		void AddTextField(TXTextControl.ServerTextControl processor, int iStartIndex, Common.IPlaceholderDesc placeholderDesc)
		{
			TXTextControl.TextField objTextField = new TXTextControl.TextField();
			objTextField.Editable = false;
			// The field is read-only in the document; its Name carries the serialized placeholder
			// that CreateParserReadyPlainText later writes out as the blob.
			objTextField.DoubledInputPosition = true;
			objTextField.ShowActivated = true;
			objTextField.Name = CPlaceholderHelper.PlaceholderToBlob(placeholderDesc);
			objTextField.ID = ++m_uniqueIdCounter;
			processor.InputPosition = new TXTextControl.InputPosition(iStartIndex);
			// Set after the input position so the field lands where the deleted token was; its
			// text is the display name in braces, which CreateParserReadyPlainText compares with
			// "{RT}" and "{/RT}" to choose the type.
			objTextField.Text = "{" + placeholderDesc.DisplayName + "}";
			processor.TextFields.Add(objTextField);
		}

		/// <summary>
		/// The old filters of a list are alternatives: the person matches when any one holds.
		/// </summary>
		private FilterCollection CreateFilters(CUserFiltersCollection senderFilter2007, EnumPersonType personType)
		{
			// Accepted filters are joined with a FilterOr between each pair, so three filters give
			// A, Or, B, Or, C; an empty list gives an empty collection.
			var senderFilterPro = new FilterCollection();
			foreach (var filter2007 in senderFilter2007)
			{
				Filter filterPro = null;

				if (filter2007 is CUserFilterAdGroup)
				{
					CUserFilterAdGroup filterAdGroup = (CUserFilterAdGroup)filter2007;
					// Group, user and organizational-unit filters are rebuilt from the old
					// distinguished name's value, each carrying the sender or recipient role
					// passed in.
					filterPro = new FilterUserIsMemberOfGroup(new AD.CDistinguishedName(filterAdGroup.GroupDistinguishedName.Value()), personType);
				}
				else if (filter2007 is CUserFilterAdProperty)
				{
					CUserFilterAdProperty filterAdProperty = (CUserFilterAdProperty)filter2007;
					// One filter a criterion: all of them must hold, or any one when the old
					// criteria were not joined by "and".
					var filterPropertyPro = new FilterCollection();

					foreach (ExchangeRulesSupport.ADPropertyCompareCriterion originalCriterion in filterAdProperty.Criteria)
					{
						// The current property name has no type: the old one is not copied.
						var propertyName = new AD.ADPropertyName(originalCriterion.PropertyName.LdapName,
							originalCriterion.PropertyName.DisplayName);

						var aDValueString = new AD.ADValueString(originalCriterion.PropertyValue.ToString());

						// Only NotLessThan and GreaterThan are mapped; every other old comparison
						// becomes Equals.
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
						// With AndCondition set, no FilterOr is added, so the property filters sit
						// side by side.
						if (!filterAdProperty.Criteria.AndCondition && filterPropertyPro.Count > 0)
						{
							filterPropertyPro.Add(new FilterOr());
						}
						filterPropertyPro.Add(new FilterUserAdProperty(aDPropertyCompareCriterion, personType));
					}

					filterPro = filterPropertyPro;
				}
				else if (filter2007 is CUserFilterAdUser)
				{
					CUserFilterAdUser filterAdUser = (CUserFilterAdUser)filter2007;
					filterPro = new FilterUserIsAdUser(new AD.CDistinguishedName(filterAdUser.DistinguishedName.Value()), personType);
				}
				else if (filter2007 is CUserFilterExternalUser)
				{
					filterPro = new FilterUserExternal(personType);
				}
				else if (filter2007 is CUserFilterInternalUser)
				{
					filterPro = new FilterUserInternal(personType);
				}
				else if (filter2007 is CUserFilterOrganizationalUnit)
				{
					CUserFilterOrganizationalUnit filterOrganizationalUnit = (CUserFilterOrganizationalUnit)filter2007;
					filterPro = new FilterUserOrganizationalUnit(new AD.CDistinguishedName(filterOrganizationalUnit.DistinguishedName.Value()), personType);
				}
				else if (filter2007 is CUserFilterSmtpAddressRecipients)
				{
					// Checked before the plain SMTP-address type; both are built the same way from
					// the address list's string form.
					CUserFilterSmtpAddressRecipients filterSmtpAddressRecipients = (CUserFilterSmtpAddressRecipients)filter2007;
					filterPro = new FilterUserSmtpAddress(filterSmtpAddressRecipients.Addresses.ToString(), personType);
				}
				else if (filter2007 is CUserFilterSmtpAddress)
				{
					CUserFilterSmtpAddress filterSmtpAddress = (CUserFilterSmtpAddress)filter2007;
					filterPro = new FilterUserSmtpAddress(filterSmtpAddress.Addresses.ToString(), personType);
				}

				// Old filters of any other type produce null and are skipped without adding a
				// FilterOr, so no separator ends up dangling.
				if (filterPro != null)
				{
					if (senderFilterPro.Count > 0)
					{
						senderFilterPro.Add(new FilterOr());
					}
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
				// The path is trimmed before it is shown, then the Copy button state is recomputed
				// for it.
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
				// The Close button is also the form's CancelButton, so pressing Esc ends up here
				// too.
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

		private void UpdateControlsState()
		{
			string config = m_wndConfigFilePathTextBox.Text.Trim();
			// Copy is enabled only when File.Exists finds the trimmed path, which is false for an
			// empty string.
			bool res = config.Length > 0;
			res = File.Exists(config);
			m_wndMigrateButton.Enabled = res;
		}

		private void This_Load(object sender, EventArgs e)
		{
			try
			{
				string configFile = LocateSettingsFile(IDS_ER2007_COMPONENT_GUID);

				if (string.IsNullOrEmpty(configFile))
				{
					// The second component ID is tried only when the first yields no path; if
					// neither does, the warning is shown and the text box gets the empty result.
					configFile = LocateSettingsFile(IDS_ER2010_COMPONENT_GUID);
				}

				if (string.IsNullOrEmpty(configFile))
				{
					MessageBox.Show("Cannot find the settings file created in CalneLia Exchange Rules 2007/2010.\n\nClick OK and then Browse to locate the settings file manually.", IDS_APP_NAME, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}

				m_wndConfigFilePathTextBox.Text = configFile;
				UpdateControlsState();
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, IDS_APP_NAME, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private string LocateSettingsFile(string component)
		{
			const int nMaxCount = 512;
			StringBuilder path = new StringBuilder(nMaxCount);
			uint nPathLen = nMaxCount;

			// The return code is ignored; success is judged only by whether the buffer holds a
			// path.
			MsiLocateComponent(component, path, ref nPathLen);

			string filePath = path.ToString();
			if (string.IsNullOrEmpty(filePath))
			{
				return null;
			}

			// The component's key path is a file, so its folder is taken and the settings file
			// name joined to it, turning C:\App\engine.dll into C:\App\ plus that name.
			filePath = Path.GetDirectoryName(filePath);
			filePath = Path.Combine(filePath, IDS_SETTINGS_FILENAME);
			return filePath;
		}

		/// <summary>
		/// Declared without a CharSet, so the string is marshaled as ANSI; the shell call writes
		/// the local path into the buffer and returns 0 on success.
		/// </summary>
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
			// Null or empty input returns an empty string without creating a text control.
			if (string.IsNullOrEmpty(strRTF))
			{
				return string.Empty;
			}
			string strPlainText;

			using (TXTextControl.ServerTextControl objServerTextControl = new TXTextControl.ServerTextControl(IDS_TX_LICENSE_KEY))
			{
				objServerTextControl.Create();
				objServerTextControl.Load(strRTF, TXTextControl.StringStreamType.RichTextFormat);

				foreach (TXTextControl.TextField objTextField in objServerTextControl.TextFields)
				{
					objTextField.Editable = true;

					// The selection starts one position before the field's Start and covers its
					// length, so the field text is overwritten in place.
					objServerTextControl.Selection.Start = objTextField.Start - 1;
					objServerTextControl.Selection.Length = objTextField.Length;

					string strPlaceholderType = "C2Field";
					// Field text compared without case picks the type: "{RT}" gives C2RTOpen,
					// "{/RT}" C2RTClose and any other field C2Field.
					if (string.Compare(objTextField.Text, @"{/RT}", true) == 0)
					{
						strPlaceholderType = "C2RTClose";
					}
					else if (string.Compare(objTextField.Text, @"{RT}", true) == 0)
					{
						strPlaceholderType = "C2RTOpen";
					}

					string strPlaceholderBlob = objTextField.Name;

					// Yields text of the form "{C2Field/blob}", with the blob taken from the field
					// Name set in AddTextField.
					string strPlaceholderText = string.Format("{{{0}/{1}}}", strPlaceholderType, strPlaceholderBlob);

					objServerTextControl.Selection.Text = strPlaceholderText;
				}

				string strParserReadyPlainText = "";
				objServerTextControl.Save(out strParserReadyPlainText, TXTextControl.StringStreamType.PlainText);

				strPlainText = strParserReadyPlainText;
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

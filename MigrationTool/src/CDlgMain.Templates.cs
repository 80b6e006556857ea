using System.Linq;
using System.Text.RegularExpressions;
using Common;
using ER.Shared.Placeholders;
using ER.Shared.Placeholders.Utils;
using ER.Shared.Settings.Filters;
using Settings;

namespace MigrationTool
{
	/// <summary>
	/// What the current settings ask of a converted rule beyond the old one: its exceptions joined as
	/// alternatives, and templates whose placeholders are found by tag in their layout's collection.
	/// </summary>
	public partial class CDlgMain
	{
		private static readonly Regex s_parserReadyFields = new Regex(@"\{C2(?:Field|RTOpen|RTClose)/([^}]*)\}");
		private static readonly Regex s_htmlFields = new Regex(@"<SPAN id=C2(?:Field|RTOpen|RTClose) alt=""([^""]*)""", RegexOptions.IgnoreCase);

		/// <summary>
		/// Any one exception excludes the message, so each further one starts an alternative.
		/// </summary>
		private static void AddException(RuleDesc rule, Filter exception)
		{
			if (rule.Exceptions.Count > 0)
			{
				rule.Exceptions.Add(new FilterOr());
			}
			rule.Exceptions.Add(exception);
		}

		/// <summary>
		/// Parser-ready text ("{C2Field/blob}" a field) with each field as its placeholder's tag, the
		/// placeholder added to the layout's collection.
		/// </summary>
		private static string TemplateFromParserReady(string strParserReady, PlaceholdersCollection placeholders)
		{
			return s_parserReadyFields.Replace(strParserReady, match => AddPlaceholder(match.Groups[1].Value, placeholders).Tag);
		}

		/// <summary>
		/// Adds the placeholders of the HTML's field spans, whose text is their tag, to the layout's collection.
		/// </summary>
		private static void AddHtmlPlaceholders(string strHtml, PlaceholdersCollection placeholders)
		{
			foreach (Match match in s_htmlFields.Matches(strHtml))
			{
				AddPlaceholder(match.Groups[1].Value, placeholders);
			}
		}

		private static IPlaceholderDesc AddPlaceholder(string strBlob, PlaceholdersCollection placeholders)
		{
			IPlaceholderDesc placeholder = CPlaceholderHelper.PlaceholderFromBlob(strBlob);
			if (!placeholders.Any(p => p.Tag == placeholder.Tag))
			{
				placeholders.Add(placeholder);
			}
			return placeholder;
		}
	}
}

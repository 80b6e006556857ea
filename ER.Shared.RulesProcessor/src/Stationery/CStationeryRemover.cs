/*
 * Parses the HTML and handles each node that Find reports (Find is the same test HasStationery
 * uses). Page elements lose their background attributes and declarations. Style blocks lose
 * background declarations only inside html and body rules. Every other reported node is deleted.
 * The document is then written back out.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using HtmlAgilityPack;

namespace ER.Shared.RulesProcessor.Stationery
{
    /// <summary>
    /// Takes the stationery out of an HTML body: the background and bgcolor attributes and the
    /// background styles of the page (html and body, inline and in style sheets), Outlook's VML
    /// page background (v:background and the conditional comments holding it) and the theme links.
    /// The rest of the HTML is kept as it was.
    /// </summary>
    public class CStationeryRemover
    {
        /// <summary>
        /// Matches one background or background-* declaration up to ';' or '}'. For example,
        /// "color:red; background-color:#fff;" becomes "color:red; ".
        /// </summary>
        private static readonly Regex s_backgroundDeclarations = new Regex(@"background[\w-]*\s*:[^;}]*;?", RegexOptions.IgnoreCase);
        /// <summary>
        /// Group 1 is a selector naming html or body, up to and including '{'; group 2 is the rule
        /// body. The lookbehind skips .body, #html and tbody.
        /// </summary>
        private static readonly Regex s_pageRules = new Regex(@"((?<![\w.#:-])(?:html|body)\b[^{}]*\{)([^}]*)", RegexOptions.IgnoreCase);

        public string Proceed(string strHtml)
        {
            HtmlDocument document = new HtmlDocument();
            document.LoadHtml(strHtml);
            foreach (HtmlNode node in Find(document))
            {
                if (node.NodeType == HtmlNodeType.Element && IsPage(node))
                {
                    node.Attributes.Remove("background");
                    node.Attributes.Remove("bgcolor");
                    string strStyle = s_backgroundDeclarations.Replace(node.GetAttributeValue("style", string.Empty), string.Empty).Trim();
                    // A style attribute left empty is dropped rather than kept as style="".
                    if (strStyle.Length == 0)
                    {
                        node.Attributes.Remove("style");
                    }
                    else
                    {
                        node.SetAttributeValue("style", strStyle);
                    }
                }
                else if (node.Name == "style")
                {
                    // Only group 2 is stripped, so selectors and rules for other elements stay as
                    // they were.
                    node.InnerHtml = s_pageRules.Replace(node.InnerHtml, x => x.Groups[1].Value + s_backgroundDeclarations.Replace(x.Groups[2].Value, string.Empty));
                }
                else
                {
                    // These are v:background elements, comments that mention it, or theme links.
                    // Removing such a comment removes the whole conditional block it holds.
                    node.Remove();
                }
            }
            return document.DocumentNode.OuterHtml;
        }

        internal static bool HasStationery(HtmlDocument document)
        {
            return Find(document).Any();
        }

        /// <summary>
        /// The nodes that carry stationery.
        /// </summary>
        private static IEnumerable<HtmlNode> Find(HtmlDocument document)
        {
            // ToList takes a snapshot, so the removals in Proceed don't disturb the enumeration.
            return document.DocumentNode.Descendants().Where(node =>
                node.NodeType == HtmlNodeType.Element && IsPage(node)
                    && (node.Attributes.Contains("background") || node.Attributes.Contains("bgcolor") || s_backgroundDeclarations.IsMatch(node.GetAttributeValue("style", string.Empty)))
                || node.NodeType == HtmlNodeType.Comment && ((HtmlCommentNode)node).Comment.IndexOf("v:background", StringComparison.OrdinalIgnoreCase) >= 0
                || node.Name == "v:background"
                || node.Name == "link" && Regex.IsMatch(node.GetAttributeValue("rel", string.Empty), "^(themeData|colorSchemeMapping)$", RegexOptions.IgnoreCase)
                || node.Name == "style" && s_pageRules.Matches(node.InnerHtml).Cast<Match>().Any(x => s_backgroundDeclarations.IsMatch(x.Groups[2].Value)))
                .ToList();
        }

        private static bool IsPage(HtmlNode node)
        {
            return node.Name == "body" || node.Name == "html";
        }
    }
}

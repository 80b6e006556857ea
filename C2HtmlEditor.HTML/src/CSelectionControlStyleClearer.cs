/*
 * Removes single inline style properties from marked elements under one root element when a
 * standard formatting command runs. Each Proceed overload maps the lowercased, trimmed command
 * name to one style property. ClearStyle then walks every descendant of the element given to the
 * constructor. For each descendant whose id contains "C2Field" and whose alt attribute is a
 * non-empty string, it removes that property from the inline style. Command names with no matching
 * case return false and leave the document untouched.
 */
using System;
using C2HtmlEditor.HTML.Commands;
using mshtml;

namespace C2HtmlEditor.HTML
{
    internal class CSelectionControlStyleClearer
    {
        private IHTMLElement m_element;

        public CSelectionControlStyleClearer(IHTMLElement element)
        {
            m_element = element;
        }

        /// <summary>
        /// Returns true whenever the name matches a case, even if no element in the subtree
        /// qualified. For example, " Bold " lowercases and trims to "bold", so fontWeight is
        /// removed.
        /// </summary>
        public bool Proceed(CCmdInsertStadardIECommand command)
        {
            switch (command.CommandName.ToLower().Trim())
            {
                case "bold":
                    return ClearStyle(s => s.removeAttribute("fontWeight", 0));

                case "italic":
                    return ClearStyle(s => s.removeAttribute("fontStyle", 0));

                case "strikethrough":
                    return ClearStyle(s => s.removeAttribute("textDecorationLineThrough", 0));

                case "underline":
                    return ClearStyle(s => s.removeAttribute("textDecorationUnderline", 0));
            }
            return false;
        }

        /// <summary>
        /// Same scheme as the overload above, for commands that carry a value. The value itself is
        /// ignored, because the matching property is only removed.
        /// </summary>
        public bool Proceed(CCmdInsertStadardIECommandValue command)
        {
            switch (command.CommandName.ToLower().Trim())
            {
                case "fontname":
                    return ClearStyle(style => style.removeAttribute("fontFamily", 0));

                case "fontsize":
                    return ClearStyle(style => style.removeAttribute("fontSize", 0));

                case "backcolor":
                    return ClearStyle(style => style.removeAttribute("backgroundColor", 0));

                case "forecolor":
                    return ClearStyle(style => style.removeAttribute("color", 0));
            }
            return false;
        }

        /// <summary>
        /// Always reports true; the recursive walk's result is discarded.
        /// </summary>
        private bool ClearStyle(Action<IHTMLStyle> styleChanger)
        {
            ClearStyleForElement(styleChanger, m_element);
            return true;
        }

        /// <summary>
        /// Depth-first recursion through children. A null children collection ends that branch, and
        /// the method always returns false. Matching elements are recursed into as well, so matches
        /// nested inside matches are also cleared.
        /// </summary>
        private bool ClearStyleForElement(
            Action<IHTMLStyle> styleChanger,
            IHTMLElement elementParent)
        {
            var collection = elementParent.children as IHTMLElementCollection;

            if (collection == null)
                return false;
            foreach (IHTMLElement element in collection)
            {

                string id = element.id;
                // The "as string" cast yields null for a missing or non-string attribute, and the
                // IsNullOrEmpty check below then skips the element.
                var altAttribute = element.getAttribute("alt", 0) as string;
                // The null check must come before Contains. Contains is case-sensitive, so
                // "c2field" would not match.
                if (id!=null && 
                    id.Contains("C2Field")
                    && !string.IsNullOrEmpty(altAttribute))
                {
                    var style = element.style;
                    styleChanger(style);
                }

                ClearStyleForElement(styleChanger, element);
            }
            return false;
        }
    }
}

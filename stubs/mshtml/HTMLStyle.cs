// Stands in for IE's inline style object (mshtml.IHTMLStyle): an element's inline declarations through
// AngleSharp.Css. Colours read back as #rrggbb, as IE gives them; a length without a unit is taken as
// pixels, as IE does; the text-decoration flags are the words of text-decoration.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text.RegularExpressions;
using AngleSharp.Css.Dom;
using AngleSharp.Dom;

namespace mshtml
{
    /// <summary>
    /// The inline style of one element.
    /// </summary>
    public class HTMLStyle : IHTMLStyle
    {
        private static readonly HashSet<string> UNITLESS = new HashSet<string> { "z-index", "font-weight", "line-height" };
        private static readonly string[] DECORATIONS = { "underline", "overline", "line-through", "blink", "none" };

        private readonly IElement m_element;

        internal HTMLStyle(IElement element)
        {
            m_element = element;
        }

        private ICssStyleDeclaration Declaration
        {
            get { return m_element.GetStyle(); }
        }

        public string background
        {
            get { return Get("background"); }
            set { Set("background", value); }
        }

        public string backgroundAttachment
        {
            get { return Get("background-attachment"); }
            set { Set("background-attachment", value); }
        }

        public object backgroundColor
        {
            get { return GetColor("background-color"); }
            set { Set("background-color", value); }
        }

        public string backgroundImage
        {
            get { return Get("background-image"); }
            set { Set("background-image", value); }
        }

        public object backgroundPositionX
        {
            get { return Get("background-position-x"); }
            set { Set("background-position-x", value); }
        }

        public object backgroundPositionY
        {
            get { return Get("background-position-y"); }
            set { Set("background-position-y", value); }
        }

        public string backgroundRepeat
        {
            get { return Get("background-repeat"); }
            set { Set("background-repeat", value); }
        }

        public string border
        {
            get { return Get("border"); }
            set { Set("border", value); }
        }

        public string borderBottom
        {
            get { return Get("border-bottom"); }
            set { Set("border-bottom", value); }
        }

        public object borderBottomColor
        {
            get { return GetColor("border-bottom-color"); }
            set { Set("border-bottom-color", value); }
        }

        public string borderBottomStyle
        {
            get { return Get("border-bottom-style"); }
            set { Set("border-bottom-style", value); }
        }

        public object borderBottomWidth
        {
            get { return Get("border-bottom-width"); }
            set { Set("border-bottom-width", value); }
        }

        public string borderColor
        {
            get { return Get("border-color"); }
            set { Set("border-color", value); }
        }

        public string borderLeft
        {
            get { return Get("border-left"); }
            set { Set("border-left", value); }
        }

        public object borderLeftColor
        {
            get { return GetColor("border-left-color"); }
            set { Set("border-left-color", value); }
        }

        public string borderLeftStyle
        {
            get { return Get("border-left-style"); }
            set { Set("border-left-style", value); }
        }

        public object borderLeftWidth
        {
            get { return Get("border-left-width"); }
            set { Set("border-left-width", value); }
        }

        public string borderRight
        {
            get { return Get("border-right"); }
            set { Set("border-right", value); }
        }

        public object borderRightColor
        {
            get { return GetColor("border-right-color"); }
            set { Set("border-right-color", value); }
        }

        public string borderRightStyle
        {
            get { return Get("border-right-style"); }
            set { Set("border-right-style", value); }
        }

        public object borderRightWidth
        {
            get { return Get("border-right-width"); }
            set { Set("border-right-width", value); }
        }

        public string borderStyle
        {
            get { return Get("border-style"); }
            set { Set("border-style", value); }
        }

        public string borderTop
        {
            get { return Get("border-top"); }
            set { Set("border-top", value); }
        }

        public object borderTopColor
        {
            get { return GetColor("border-top-color"); }
            set { Set("border-top-color", value); }
        }

        public string borderTopStyle
        {
            get { return Get("border-top-style"); }
            set { Set("border-top-style", value); }
        }

        public object borderTopWidth
        {
            get { return Get("border-top-width"); }
            set { Set("border-top-width", value); }
        }

        public string borderWidth
        {
            get { return Get("border-width"); }
            set { Set("border-width", value); }
        }

        public string clear
        {
            get { return Get("clear"); }
            set { Set("clear", value); }
        }

        public string clip
        {
            get { return Get("clip"); }
            set { Set("clip", value); }
        }

        public object color
        {
            get { return GetColor("color"); }
            set { Set("color", value); }
        }

        public string cursor
        {
            get { return Get("cursor"); }
            set { Set("cursor", value); }
        }

        public string display
        {
            get { return Get("display"); }
            set { Set("display", value); }
        }

        public string font
        {
            get { return Get("font"); }
            set { Set("font", value); }
        }

        public string fontFamily
        {
            get { return Get("font-family"); }
            set { Set("font-family", value); }
        }

        public object fontSize
        {
            get { return Get("font-size"); }
            set { Set("font-size", value); }
        }

        public string fontStyle
        {
            get { return Get("font-style"); }
            set { Set("font-style", value); }
        }

        public string fontVariant
        {
            get { return Get("font-variant"); }
            set { Set("font-variant", value); }
        }

        public string fontWeight
        {
            get { return Get("font-weight"); }
            set { Set("font-weight", value); }
        }

        public object height
        {
            get { return Get("height"); }
            set { Set("height", value); }
        }

        public object left
        {
            get { return Get("left"); }
            set { Set("left", value); }
        }

        public object letterSpacing
        {
            get { return Get("letter-spacing"); }
            set { Set("letter-spacing", value); }
        }

        public object lineHeight
        {
            get { return Get("line-height"); }
            set { Set("line-height", value); }
        }

        public string listStyle
        {
            get { return Get("list-style"); }
            set { Set("list-style", value); }
        }

        public string listStyleImage
        {
            get { return Get("list-style-image"); }
            set { Set("list-style-image", value); }
        }

        public string listStylePosition
        {
            get { return Get("list-style-position"); }
            set { Set("list-style-position", value); }
        }

        public string listStyleType
        {
            get { return Get("list-style-type"); }
            set { Set("list-style-type", value); }
        }

        public string margin
        {
            get { return Get("margin"); }
            set { Set("margin", value); }
        }

        public object marginBottom
        {
            get { return Get("margin-bottom"); }
            set { Set("margin-bottom", value); }
        }

        public object marginLeft
        {
            get { return Get("margin-left"); }
            set { Set("margin-left", value); }
        }

        public object marginRight
        {
            get { return Get("margin-right"); }
            set { Set("margin-right", value); }
        }

        public object marginTop
        {
            get { return Get("margin-top"); }
            set { Set("margin-top", value); }
        }

        public string overflow
        {
            get { return Get("overflow"); }
            set { Set("overflow", value); }
        }

        public string padding
        {
            get { return Get("padding"); }
            set { Set("padding", value); }
        }

        public object paddingBottom
        {
            get { return Get("padding-bottom"); }
            set { Set("padding-bottom", value); }
        }

        public object paddingLeft
        {
            get { return Get("padding-left"); }
            set { Set("padding-left", value); }
        }

        public object paddingRight
        {
            get { return Get("padding-right"); }
            set { Set("padding-right", value); }
        }

        public object paddingTop
        {
            get { return Get("padding-top"); }
            set { Set("padding-top", value); }
        }

        public string pageBreakAfter
        {
            get { return Get("page-break-after"); }
            set { Set("page-break-after", value); }
        }

        public string pageBreakBefore
        {
            get { return Get("page-break-before"); }
            set { Set("page-break-before", value); }
        }

        public string position
        {
            get { return Get("position"); }
            set { Set("position", value); }
        }

        public string styleFloat
        {
            get { return Get("float"); }
            set { Set("float", value); }
        }

        public string textAlign
        {
            get { return Get("text-align"); }
            set { Set("text-align", value); }
        }

        public string textDecoration
        {
            get { return Get("text-decoration"); }
            set { Set("text-decoration", value); }
        }

        public object textIndent
        {
            get { return Get("text-indent"); }
            set { Set("text-indent", value); }
        }

        public string textTransform
        {
            get { return Get("text-transform"); }
            set { Set("text-transform", value); }
        }

        public object top
        {
            get { return Get("top"); }
            set { Set("top", value); }
        }

        public object verticalAlign
        {
            get { return Get("vertical-align"); }
            set { Set("vertical-align", value); }
        }

        public string visibility
        {
            get { return Get("visibility"); }
            set { Set("visibility", value); }
        }

        public string whiteSpace
        {
            get { return Get("white-space"); }
            set { Set("white-space", value); }
        }

        public object width
        {
            get { return Get("width"); }
            set { Set("width", value); }
        }

        public object wordSpacing
        {
            get { return Get("word-spacing"); }
            set { Set("word-spacing", value); }
        }

        public object zIndex
        {
            get { return GetZIndex(); }
            set { Set("z-index", value); }
        }

        public bool textDecorationBlink
        {
            get { return HasDecoration("blink"); }
            set { SetDecoration("blink", value); }
        }

        public bool textDecorationLineThrough
        {
            get { return HasDecoration("line-through"); }
            set { SetDecoration("line-through", value); }
        }

        public bool textDecorationNone
        {
            get { return HasDecoration("none"); }
            set { SetDecoration("none", value); }
        }

        public bool textDecorationOverline
        {
            get { return HasDecoration("overline"); }
            set { SetDecoration("overline", value); }
        }

        public bool textDecorationUnderline
        {
            get { return HasDecoration("underline"); }
            set { SetDecoration("underline", value); }
        }


        public void setAttribute(string strAttributeName, object AttributeValue, int lFlags)
        {
            PropertyInfo property = FindProperty(strAttributeName);
            if (property == null)
            {
                Set(strAttributeName.ToLowerInvariant(), AttributeValue);
            }
            else if (property.PropertyType == typeof(bool))
            {
                property.SetValue(this, Convert.ToBoolean(AttributeValue, CultureInfo.InvariantCulture), null);
            }
            else
            {
                property.SetValue(this, AttributeValue, null);
            }
        }

        /// <summary>
        /// lFlags is ignored here and in setAttribute and removeAttribute, so names always match in
        /// any case, as with IE's flag 0; in IE, flag 1 asks for a case-sensitive match.
        /// </summary>
        public object getAttribute(string strAttributeName, int lFlags)
        {
            PropertyInfo property = FindProperty(strAttributeName);
            return property != null ? property.GetValue(this, null) : Get(strAttributeName.ToLowerInvariant());
        }

        public bool removeAttribute(string strAttributeName, int lFlags)
        {
            PropertyInfo property = FindProperty(strAttributeName);
            if (property == null)
            {
                return false;
            }
            property.SetValue(this, property.PropertyType == typeof(bool) ? (object)false : null, null);
            return true;
        }

        private static PropertyInfo FindProperty(string strName)
        {
            foreach (PropertyInfo property in typeof(HTMLStyle).GetProperties())
            {
                if (string.Equals(property.Name, strName, StringComparison.OrdinalIgnoreCase))
                {
                    return property;
                }
            }
            return null;
        }

        private string Get(string strName)
        {
            string value = Declaration.GetPropertyValue(strName);
            return string.IsNullOrEmpty(value) ? null : ToHexColors(value);
        }

        private string GetColor(string strName)
        {
            return Get(strName);
        }

        private object GetZIndex()
        {
            int value;
            return int.TryParse(Get("z-index"), out value) ? value : 0;
        }

        private void Set(string strName, object value)
        {
            string text = value == null ? null : Convert.ToString(value, CultureInfo.InvariantCulture).Trim();
            if (string.IsNullOrEmpty(text))
            {
                Declaration.RemoveProperty(strName);
                return;
            }
            double number;
            if (!UNITLESS.Contains(strName) && double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out number) && number != 0)
            {
                text += "px";
            }
            Declaration.SetProperty(strName, text);
        }

        private bool HasDecoration(string strWord)
        {
            return Array.IndexOf(Words(Get("text-decoration")), strWord) >= 0;
        }

        private void SetDecoration(string strWord, bool bOn)
        {
            List<string> words = new List<string>();
            foreach (string word in Words(Get("text-decoration")))
            {
                if (Array.IndexOf(DECORATIONS, word) >= 0 && word != strWord && !(bOn && word == "none"))
                {
                    words.Add(word);
                }
            }
            if (bOn)
            {
                words.Add(strWord);
            }
            Set("text-decoration", string.Join(" ", words.ToArray()));
        }

        private static string[] Words(string value)
        {
            return (value ?? string.Empty).Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        }

        /// <summary>
        /// rgb(r, g, b) and rgba(r, g, b, 1) as #rrggbb.
        /// </summary>
        private static string ToHexColors(string value)
        {
            return Regex.Replace(value, @"rgba?\(\s*(\d+)\s*,\s*(\d+)\s*,\s*(\d+)\s*(,\s*1\s*)?\)", delegate(Match m)
            {
                return string.Format("#{0:x2}{1:x2}{2:x2}", int.Parse(m.Groups[1].Value), int.Parse(m.Groups[2].Value), int.Parse(m.Groups[3].Value));
            });
        }
    }
}

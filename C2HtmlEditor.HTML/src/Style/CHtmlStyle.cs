using System;
using System.Text;
using System.Drawing ;
using System.Text.RegularExpressions;

namespace C2HtmlEditor.HTML.Style
{
    /// <summary>
    /// CHtmlStyle
    /// </summary>
    public class CHtmlStyle 
    {
        #region Public methods
        /// <summary>
        /// Leaves every field at its default: strings null, colours Color.Empty, flags false, so
        /// ToString returns an empty string.
        /// </summary>
        public CHtmlStyle(){}

        public CHtmlStyle(string s)
        {
            FromString(s);
        }

        /// <summary>
        /// Copies the element's current inline style. A null style leaves the same defaults as the
        /// empty constructor.
        /// </summary>
        public CHtmlStyle(mshtml.IHTMLStyle s)
        {
            if (s == null)
                return;

            // Colour properties go through ColorTranslate, because the style object can report
            // them as "rgb(r,g,b)" text. Length-like members are variants, so Convert.ToString
            // turns them into text such as "10px".
            background = s.background;
            backgroundAttachment = s.backgroundAttachment;
            backgroundColor = ColorTranslate(s.backgroundColor);
            backgroundImage = s.backgroundImage;
            backgroundPositionX = Convert.ToString(s.backgroundPositionX);
            backgroundPositionY = Convert.ToString(s.backgroundPositionY);
            backgroundRepeat = s.backgroundRepeat;
            border = s.border;
            borderBottom = s.borderBottom;
            borderBottomColor = ColorTranslate(s.borderBottomColor);
            borderBottomStyle = s.borderBottomStyle;
            borderBottomWidth = Convert.ToString(s.borderBottomWidth);
            borderColor = s.borderColor;
            borderLeft = s.borderLeft;
            borderLeftColor = ColorTranslate(s.borderLeftColor);
            borderLeftStyle = s.borderLeftStyle;
            borderLeftWidth = Convert.ToString( s.borderLeftWidth );
            borderRight = s.borderRight;
            borderRightColor = ColorTranslate(s.borderRightColor);
            borderRightStyle = s.borderRightStyle;
            borderRightWidth = Convert.ToString(s.borderRightWidth);
            borderStyle = s.borderStyle;
            borderTop = s.borderTop;
            borderTopColor = ColorTranslate(s.borderTopColor);
            borderTopStyle = s.borderTopStyle;
            borderTopWidth = Convert.ToString(s.borderTopWidth);
            borderWidth = s.borderWidth;
            clear = s.clear;
            clip = s.clip;
            color = ColorTranslate(s.color);
            cursor = s.cursor;
            display = s.display;
            font = s.font;
            fontFamily = s.fontFamily;
            fontSize = Convert.ToString(s.fontSize);
            fontStyle = s.fontStyle;
            fontVariant = s.fontVariant;
            fontWeight = s.fontWeight;
            height = Convert.ToString(s.height);
            left = Convert.ToString(s.left);
            letterSpacing =Convert.ToString( s.letterSpacing );
            lineHeight = Convert.ToString(s.lineHeight);
            listStyle = s.listStyle;
            listStyleImage = s.listStyleImage;
            listStylePosition = s.listStylePosition;
            margin = s.margin;
            marginBottom = Convert.ToString(s.marginBottom);
            marginLeft = Convert.ToString(s.marginLeft);
            marginRight = Convert.ToString(s.marginRight);
            marginTop = Convert.ToString(s.marginTop);
            overflow = s.overflow;
            padding = s.padding;
            paddingBottom = Convert.ToString(s.paddingBottom);
            paddingLeft = Convert.ToString(s.paddingLeft);
            paddingRight = Convert.ToString(s.paddingRight);
            paddingTop = Convert.ToString(s.paddingTop);
            pageBreakAfter = s.pageBreakAfter;
            pageBreakBefore = s.pageBreakBefore;
            position = s.position;
            styleFloat = s.styleFloat;
            textAlign = s.textAlign;
            textDecoration = s.textDecoration;
            textDecorationBlink = s.textDecorationBlink;
            textDecorationLineThrough = s.textDecorationLineThrough;
            textDecorationNone = s.textDecorationNone;
            textDecorationOverline = s.textDecorationOverline;
            textDecorationUnderline = s.textDecorationUnderline;
            textIndent = Convert.ToString(s.textIndent);
            textTransform = s.textTransform;
            top = Convert.ToString(s.top);
            verticalAlign = Convert.ToString(s.verticalAlign);
            visibility = s.visibility;
            whiteSpace = s.whiteSpace;
            width = Convert.ToString(s.width);
            wordSpacing =Convert.ToString( s.wordSpacing );
            // A z-index of 0 is stored as null, so ToString leaves out "z-index" rather than
            // writing "z-index: 0;".
            zIndex = ((int)s.zIndex == 0) ? null : Convert.ToString( s.zIndex );
        }

        /// <summary>
        /// Parses an inline style string such as "color: red; width: 10px". Each property is looked
        /// up on its own, and a property that is absent ends up null, or Color.Empty for colours.
        /// </summary>
        public void FromString(string s)
        {
            background = RegexMatchString(s, "background");
            backgroundAttachment = RegexMatchString(s, "background-attachment");
            backgroundColor = RegexMatchColor(s, "background-color");
            backgroundImage = RegexMatchString(s, "background-image");
            backgroundPosition = RegexMatchString(s, "background-position");
            backgroundPositionX = RegexMatchString(s, "background-position-x");
            backgroundPositionY = RegexMatchString(s, "background-position-y");
            backgroundRepeat = RegexMatchString(s, "background-repeat");
            // The keyword must start the string or follow whitespace or ';'. So "border" does not
            // pick up "border-top: ..." or "top" inside it, and "color" does not pick up
            // "border-color".
            border = RegexMatchString(s, "border");
            borderBottom = RegexMatchString(s, "border-bottom");
            borderBottomColor = RegexMatchColor(s, "border-bottom-color");
            borderBottomStyle = RegexMatchString(s, "border-bottom-style");
            borderBottomWidth = RegexMatchString(s, "border-bottom-width");
            borderColor = RegexMatchString(s, "border-color");
            borderLeft = RegexMatchString(s, "border-left");
            borderLeftColor = RegexMatchColor(s, "border-left-color");
            borderLeftStyle = RegexMatchString(s, "border-left-style");
            borderLeftWidth = RegexMatchString(s, "border-left-width");
            borderRight = RegexMatchString(s, "border-right");
            borderRightColor = RegexMatchColor(s, "border-right-color");
            borderRightStyle = RegexMatchString(s, "border-right-style");
            borderRightWidth = RegexMatchString(s, "border-right-width");
            borderStyle = RegexMatchString(s, "border-style");
            borderTop = RegexMatchString(s, "border-top");
            borderTopColor = RegexMatchColor(s, "border-top-color");
            borderTopStyle = RegexMatchString(s, "border-top-style");
            borderTopWidth = RegexMatchString(s, "border-top-width");
            borderWidth = RegexMatchString(s, "border-width");
            clear = RegexMatchString(s, "clear");
            clip = RegexMatchString(s, "clip");
            color = RegexMatchColor ( s , "color" );
            cursor = RegexMatchString(s, "cursor");
            display = RegexMatchString(s, "display");
            font = RegexMatchString(s, "font");
            fontFamily = RegexMatchString(s, "font-family");
            fontSize = RegexMatchString(s, "font-size");
            fontStyle = RegexMatchString(s, "font-style");
            fontVariant = RegexMatchString(s, "font-variant");
            fontWeight = RegexMatchString(s, "font-weight");
            height = RegexMatchString(s, "height");
            left = RegexMatchString(s, "left");
            letterSpacing = RegexMatchString(s, "letter-spacing");
            lineHeight = RegexMatchString(s, "line-height");
            listStyle = RegexMatchString(s, "list-style");
            listStyleImage = RegexMatchString(s, "list-style-image");
            listStylePosition = RegexMatchString(s, "list-style-position");
            listStyleType = RegexMatchString(s, "list-style-type");
            margin = RegexMatchString(s, "margin");
            marginBottom = RegexMatchString(s, "margin-bottom");
            marginLeft = RegexMatchString(s, "margin-left");
            marginRight = RegexMatchString(s, "margin-right");
            marginTop = RegexMatchString(s, "margin-top");
            overflow = RegexMatchString(s, "overflow");
            padding = RegexMatchString(s, "padding");
            paddingBottom = RegexMatchString(s, "padding-bottom");
            paddingLeft = RegexMatchString(s, "padding-left");
            paddingRight = RegexMatchString(s, "padding-right");
            paddingTop = RegexMatchString(s, "padding-top");
            pageBreakAfter = RegexMatchString(s, "page-break-after");
            pageBreakBefore = RegexMatchString(s, "page-break-before");
            position = RegexMatchString(s, "position");
            styleFloat = RegexMatchString(s, "float");
            textAlign = RegexMatchString(s, "text-align");
            textDecoration = RegexMatchString(s, "text-decoration");
            // All five flags come from the same text-decoration value, so "underline overline"
            // sets both Underline and Overline.
            textDecorationBlink = RegexFindStyleValue(s, "text-decoration", "blink");
            textDecorationLineThrough = RegexFindStyleValue(s, "text-decoration", "line-through");
            textDecorationNone = RegexFindStyleValue(s, "text-decoration", "none");
            textDecorationOverline = RegexFindStyleValue(s, "text-decoration", "overline");
            textDecorationUnderline = RegexFindStyleValue(s, "text-decoration", "underline");
            textIndent = RegexMatchString(s, "text-indent");
            textTransform = RegexMatchString(s, "text-transform");
            top = RegexMatchString(s, "top");
            verticalAlign = RegexMatchString(s, "vertical-align");
            visibility = RegexMatchString(s, "visibility");
            whiteSpace = RegexMatchString(s, "white-space");
            width = RegexMatchString(s, "width");
            wordSpacing = RegexMatchString(s, "word-spacing");
            zIndex = RegexMatchString(s, "z-index");
        }
        #endregion


        #region Public properties
        public string background  {get;set;}
        public string backgroundAttachment  {get;set;}
        public Color  backgroundColor  {get;set;}
        public string backgroundImage  {get;set;}
        public string backgroundPosition  {get;set;}
        public string backgroundPositionX  {get;set;}
        public string backgroundPositionY  {get;set;}
        public string backgroundRepeat  {get;set;}
        public string border  {get;set;}
        public string borderBottom  {get;set;}
        public Color  borderBottomColor  {get;set;}
        public string borderBottomStyle  {get;set;}
        public string borderBottomWidth  {get;set;}

        public string borderColor  {get;set;}

        public string borderLeft  {get;set;}
        public Color  borderLeftColor  {get;set;}
        public string borderLeftStyle  {get;set;}
        public string borderLeftWidth  {get;set;}

        public string borderRight  {get;set;}
        public Color  borderRightColor  {get;set;}
        public string borderRightStyle  {get;set;}
        public string borderRightWidth  {get;set;}

        public string borderStyle  {get;set;}

        public string borderTop  {get;set;}
        public Color  borderTopColor  {get;set;}
        public string borderTopStyle  {get;set;}
        public string borderTopWidth  {get;set;}

        public string borderWidth  {get;set;}
        public string clear  {get;set;}
        public string clip  {get;set;}
        public Color  color  {get;set;}
        public string cursor  {get;set;}
        public string display  {get;set;}
        public string font  {get;set;}
        public string fontFamily  {get;set;}
        public string fontSize  {get;set;}
        public string fontStyle  {get;set;}
        public string fontVariant  {get;set;}
        public string fontWeight  {get;set;}
        public string height  {get;set;}
        public string left  {get;set;}
        public string letterSpacing  {get;set;}
        public string lineHeight  {get;set;}
        public string listStyle  {get;set;}
        public string listStyleImage  {get;set;}
        public string listStylePosition  {get;set;}
        public string listStyleType  {get;set;}
        public string margin  {get;set;}
        public string marginBottom  {get;set;}
        public string marginLeft  {get;set;}
        public string marginRight  {get;set;}
        public string marginTop  {get;set;}
        public string overflow  {get;set;}
        public string padding  {get;set;}
        public string paddingBottom  {get;set;}
        public string paddingLeft  {get;set;}
        public string paddingRight  {get;set;}
        public string paddingTop  {get;set;}
        public string pageBreakAfter  {get;set;}
        public string pageBreakBefore  {get;set;}
        public string position  {get;set;}
        public string styleFloat  {get;set;}
        public string textAlign  {get;set;}
        public string textDecoration  {get;set;}
        public bool   textDecorationBlink  {get;set;}
        public bool   textDecorationLineThrough  {get;set;}
        public bool   textDecorationNone  {get;set;}
        public bool   textDecorationOverline  {get;set;}
        public bool   textDecorationUnderline  {get;set;}
        public string textIndent  {get;set;}
        public string textTransform  {get;set;}
        public string top  {get;set;}
        public string verticalAlign  {get;set;}
        public string visibility  {get;set;}
        public string whiteSpace  {get;set;}
        public string width  {get;set;}
        public string wordSpacing {get;set;}
        public string zIndex {get;set;}
        #endregion

        /// <summary>
        /// Accepts null, "rgb(r,g,b)" or anything ColorTranslator.FromHtml takes. For example,
        /// "rgb(255,0,0)" gives Color.FromArgb(255, 0, 0), and null gives Color.Empty, which
        /// ToString skips.
        /// </summary>
        public static Color ColorTranslate(object value)
        {
            if (value == null)
                return Color.Empty;

            string s = (string) value;

            // The rgb form is matched only with plain digits and no spaces around the commas. Any
            // other text goes to FromHtml.
            Match m = Regex.Match(s, @"rgb\((?<R>\d+),(?<G>\d+),(?<B>\d+)\)", RegexOptions.IgnoreCase);
            if (m.Success && m.Groups["R"] != null && m.Groups["G"] != null && m.Groups["B"] != null)
            {
                int R = Convert.ToInt32(m.Groups["R"].Value);
                int G = Convert.ToInt32(m.Groups["G"].Value);
                int B = Convert.ToInt32(m.Groups["B"].Value);

                return Color.FromArgb( R, G, B );
            }
            return ColorTranslator.FromHtml(s);            
        }

        /// <summary>
        /// Returns the text after "keyword:" and any leading spaces, up to the next ';' or the end
        /// of the input. It returns null when the property is absent. For example, "color: red;
        /// width: 10px" with "width" gives "10px".
        /// </summary>
        private string RegexMatchString(string input, string keyword)
        {
            string pattern = string.Format(
                @"(^|[\s;]){0}:\s*(?<value>[^;]*?)($|;)",
                 keyword
                );
            Match m = Regex.Match(input, pattern, RegexOptions.IgnoreCase);

            if( m!=null && m.Success )
            {
                Group g = m.Groups["value"];
                if( g!=null && g.Success )
                {
                    return g.Value;
                }
            }
            return null;
        }

        /// <summary>
        /// Unlike RegexMatchString, this match requires a ';' after the value. The value text is
        /// then passed to ColorTranslate, and Color.Empty comes back when there is no
        /// match.
        /// </summary>
        private Color RegexMatchColor(string input, string keyword)
        {
            Match m = Regex.Match(input,
                string.Format(@"(?<=([\s;]|^){0}:\s*)[^;]*?(?=;)", keyword), 
                RegexOptions.IgnoreCase);
            if (!m.Success)
                return Color.Empty;

            return ColorTranslate(m.Value);
        }
        /// <summary>
        /// Returns true when the flag word appears anywhere in the declared text-decoration value.
        /// For example, "underline blink" contains both "underline" and "blink".
        /// </summary>
        private bool RegexFindStyleValue(string input, string property, string value)
        {
            string pattern = string.Format(
                @"text-decoration:\s*(?<value>[^;]*?)($|;)",
                RegexOptions.IgnoreCase
                );
            Match m = Regex.Match(input, pattern, RegexOptions.IgnoreCase);

            if (m.Success)
            {
                Group g = m.Groups["value"];
                if (g != null && g.Success)
                {
                    string v = g.Value;
                    if (v.IndexOf(value) > -1)
                        return true;
                }
            }
            return false;
        }



        /// <summary>
        /// Writes "name: value;" pairs with no separator between them. Null or whitespace-only
        /// strings and Color.Empty colours are left out, and colours are written with
        /// ColorTranslator.ToHtml.
        /// </summary>
        public override string ToString()
        {
            StringBuilder b = new StringBuilder();

            if (background != null         && background         .Trim() != String.Empty) b.Append(string.Format("background: {0};"        , background         )); ;
            if (backgroundAttachment != null && backgroundAttachment.Trim() != String.Empty) b.Append(string.Format("background-attachment: {0};", backgroundAttachment)); ;
            if (backgroundColor      != Color.Empty) b.Append(string.Format("background-color: {0};"      , ColorTranslator.ToHtml(backgroundColor))); ;
            if (backgroundImage != null      && backgroundImage     .Trim() != String.Empty) b.Append(string.Format("background-image: {0};"     , backgroundImage     )); ;
            if (backgroundPosition != null   && backgroundPosition  .Trim() != String.Empty) b.Append(string.Format("background-position: {0};"  , backgroundPosition  )); ;
            if (backgroundPositionX != null  && backgroundPositionX .Trim() != String.Empty) b.Append(string.Format("background-position-x: {0};", backgroundPositionX )); ;
            if (backgroundPositionY != null  && backgroundPositionY .Trim() != String.Empty) b.Append(string.Format("background-position-y: {0};", backgroundPositionY )); ;
            if (backgroundRepeat != null     && backgroundRepeat    .Trim() != String.Empty) b.Append(string.Format("background-repeat: {0};"    , backgroundRepeat    )); ;
            if (border != null               && border              .Trim() != String.Empty) b.Append(string.Format("border: {0};"              , border              )); ;
            if (borderBottom != null         && borderBottom        .Trim() != String.Empty) b.Append(string.Format("border-bottom: {0};"       , borderBottom        )); ;
            if (borderBottomColor    != Color.Empty) b.Append(string.Format("border-bottom-color: {0};"  , ColorTranslator.ToHtml(borderBottomColor ))); ;
            if (borderBottomStyle != null    && borderBottomStyle   .Trim() != String.Empty) b.Append(string.Format("border-bottom-style: {0};" , borderBottomStyle   )); ;
            if (borderBottomWidth != null    && borderBottomWidth   .Trim() != String.Empty) b.Append(string.Format("border-bottom-width: {0};" , borderBottomWidth   )); ;
            if (borderColor != null          && borderColor         .Trim() != String.Empty) b.Append(string.Format("border-color: {0};"        , borderColor         )); ;
            if (borderLeft != null           && borderLeft          .Trim() != String.Empty) b.Append(string.Format("border-left: {0};"         , borderLeft          )); ;
            if (borderLeftColor     != Color.Empty) b.Append(string.Format("border-left-color: {0};"    , ColorTranslator.ToHtml(borderLeftColor    ))); ;
            if (borderLeftStyle != null      && borderLeftStyle     .Trim() != String.Empty) b.Append(string.Format("border-left-style: {0};"   , borderLeftStyle     )); ;
            if (borderLeftWidth != null      && borderLeftWidth     .Trim() != String.Empty) b.Append(string.Format("border-left-width: {0};"   , borderLeftWidth     )); ;
            if (borderRight != null          && borderRight         .Trim() != String.Empty) b.Append(string.Format("border-right: {0};"        , borderRight         )); ;
            if (borderRightColor    != Color.Empty) b.Append(string.Format("border-right-color: {0};"   , ColorTranslator.ToHtml(borderRightColor   ))); ;
            if (borderRightStyle != null     && borderRightStyle    .Trim() != String.Empty) b.Append(string.Format("border-right-style: {0};"  , borderRightStyle    )); ;
            if (borderRightWidth != null     && borderRightWidth    .Trim() != String.Empty) b.Append(string.Format("border-right-width: {0};"  , borderRightWidth    )); ;
            if (borderStyle != null          && borderStyle         .Trim() != String.Empty) b.Append(string.Format("border-style: {0};"        , borderStyle         )); ;
            if (borderTop != null            && borderTop           .Trim() != String.Empty) b.Append(string.Format("border-top: {0};"          , borderTop           )); ;
            if (borderTopColor      != Color.Empty) b.Append(string.Format("border-top-color: {0};"     , ColorTranslator.ToHtml(borderTopColor     ))); ;
            if (borderTopStyle != null       && borderTopStyle      .Trim() != String.Empty) b.Append(string.Format("border-top-style: {0};"    , borderTopStyle      )); ;
            if (borderTopWidth != null       && borderTopWidth      .Trim() != String.Empty) b.Append(string.Format("border-top-width: {0};"    , borderTopWidth      )); ;
            if (borderWidth != null          && borderWidth         .Trim() != String.Empty) b.Append(string.Format("border-width: {0};"        , borderWidth         )); ;
            if (clear != null                && clear               .Trim() != String.Empty) b.Append(string.Format("clear: {0};"               , clear               )); ;
            if (clip != null                 && clip                .Trim() != String.Empty) b.Append(string.Format("clip: {0};"                , clip                )); ;
            if (color               != Color.Empty) b.Append(string.Format("color: {0};"               , ColorTranslator.ToHtml(color              ))); ;
            if (cursor != null               && cursor              .Trim() != String.Empty) b.Append(string.Format("cursor: {0};"              , cursor              )); ;
            if (display != null              && display             .Trim() != String.Empty) b.Append(string.Format("display: {0};"             , display             )); ;
            if (font != null                 && font                .Trim() != String.Empty) b.Append(string.Format("font: {0};"                , font                )); ;
            if (fontFamily != null           && fontFamily          .Trim() != String.Empty) b.Append(string.Format("font-family: {0};"         , fontFamily          )); ;
            if (fontSize != null             && fontSize            .Trim() != String.Empty) b.Append(string.Format("font-size: {0};"           , fontSize            )); ;
            if (fontStyle != null            && fontStyle           .Trim() != String.Empty) b.Append(string.Format("font-style: {0};"          , fontStyle           )); ;
            if (fontVariant != null          && fontVariant         .Trim() != String.Empty) b.Append(string.Format("font-variant: {0};"        , fontVariant         )); ;
            if (fontWeight != null           && fontWeight          .Trim() != String.Empty) b.Append(string.Format("font-weight: {0};"         , fontWeight          )); ;
            if (height != null               && height              .Trim() != String.Empty) b.Append(string.Format("height: {0};"              , height              )); ;
            if (left != null                 && left                .Trim() != String.Empty) b.Append(string.Format("left: {0};"                , left                )); ;
            if (letterSpacing != null        && letterSpacing       .Trim() != String.Empty) b.Append(string.Format("letter-spacing: {0};"      , letterSpacing       )); ;
            if (lineHeight != null           && lineHeight          .Trim() != String.Empty) b.Append(string.Format("line-height: {0};"         , lineHeight          )); ;
            if (listStyle != null            && listStyle           .Trim() != String.Empty) b.Append(string.Format("list-style: {0};"          , listStyle           )); ;
            if (listStyleImage != null       && listStyleImage      .Trim() != String.Empty) b.Append(string.Format("list-style-image: {0};"    , listStyleImage      )); ;
            if (listStylePosition != null    && listStylePosition   .Trim() != String.Empty) b.Append(string.Format("list-style-position: {0};" , listStylePosition   )); ;
            if (listStyleType != null        && listStyleType       .Trim() != String.Empty) b.Append(string.Format("list-style-type: {0};"     , listStyleType       )); ;
            if (margin != null               && margin              .Trim() != String.Empty) b.Append(string.Format("margin: {0};"              , margin              )); ;
            if (marginBottom != null         && marginBottom        .Trim() != String.Empty) b.Append(string.Format("margin-bottom: {0};"       , marginBottom        )); ;
            if (marginLeft != null           && marginLeft          .Trim() != String.Empty) b.Append(string.Format("margin-left: {0};"         , marginLeft          )); ;
            if (marginRight != null          && marginRight         .Trim() != String.Empty) b.Append(string.Format("margin-right: {0};"        , marginRight         )); ;
            if (marginTop != null            && marginTop           .Trim() != String.Empty) b.Append(string.Format("margin-top: {0};"          , marginTop           )); ;
            if (overflow != null             && overflow            .Trim() != String.Empty) b.Append(string.Format("overflow: {0};"            , overflow            )); ;
            if (padding != null              && padding             .Trim() != String.Empty) b.Append(string.Format("padding: {0};"             , padding             )); ;
            if (paddingBottom != null        && paddingBottom       .Trim() != String.Empty) b.Append(string.Format("padding-bottom: {0};"      , paddingBottom       )); ;
            if (paddingLeft != null          && paddingLeft         .Trim() != String.Empty) b.Append(string.Format("padding-left: {0};"        , paddingLeft         )); ;
            if (paddingRight != null         && paddingRight        .Trim() != String.Empty) b.Append(string.Format("padding-right: {0};"       , paddingRight        )); ;
            if (paddingTop != null           && paddingTop          .Trim() != String.Empty) b.Append(string.Format("padding-top: {0};"         , paddingTop          )); ;
            if (pageBreakAfter != null       && pageBreakAfter      .Trim() != String.Empty) b.Append(string.Format("page-break-after: {0};"    , pageBreakAfter      )); ;
            if (pageBreakBefore != null      && pageBreakBefore     .Trim() != String.Empty) b.Append(string.Format("page-break-before: {0};"   , pageBreakBefore     )); ;
            if (position != null             && position            .Trim() != String.Empty) b.Append(string.Format("position: {0};"            , position            )); ;
            if (styleFloat != null           && styleFloat          .Trim() != String.Empty) b.Append(string.Format("float: {0};"               , styleFloat          )); ;
            if (textAlign != null            && textAlign           .Trim() != String.Empty) b.Append(string.Format("text-align: {0};"          , textAlign           )); ;

            // The text-decoration string is rebuilt from the five flags, overwriting whatever was
            // parsed or set. A change must go through the flags to show up in the output.
            textDecoration = TextDecorationBuilder();
            if (textDecoration != null && textDecoration.Trim() != String.Empty) b.Append(string.Format("text-decoration: {0};", textDecoration));
            if (textIndent != null           && textIndent          .Trim() != String.Empty) b.Append(string.Format("text-indent: {0};"         , textIndent          )); ;
            if (textTransform != null        && textTransform       .Trim() != String.Empty) b.Append(string.Format("text-transform: {0};"      , textTransform       )); ;
            if (top != null                  && top                 .Trim() != String.Empty) b.Append(string.Format("top: {0};"                 , top                 )); ;
            if (verticalAlign != null        && verticalAlign       .Trim() != String.Empty) b.Append(string.Format("vertical-align: {0};"      , verticalAlign       )); ;
            if (visibility != null           && visibility          .Trim() != String.Empty) b.Append(string.Format("visibility: {0};"          , visibility          )); ;
            if (whiteSpace != null           && whiteSpace          .Trim() != String.Empty) b.Append(string.Format("white-space: {0};"         , whiteSpace          )); ;
            if (width != null                && width               .Trim() != String.Empty) b.Append(string.Format("width: {0};"               , width               )); ;
            if (wordSpacing != null          && wordSpacing         .Trim() != String.Empty) b.Append(string.Format("word-spacing: {0};"        , wordSpacing         )); ;

            if( zIndex != null               && zIndex              .Trim() != String.Empty) b.Append(string.Format("z-index: {0};", zIndex)); 

            return b.ToString();
        }

        /// <summary>
        /// Joins the set flags, each with a leading space. For example, underline plus blink gives
        /// " underline blink", and no flags gives "", which ToString omits.
        /// </summary>
        private string TextDecorationBuilder()
        {
            string textDecoration = "";
            if (textDecorationUnderline)
            {
                textDecoration += " underline";
            }
            if (textDecorationOverline)
            {
                textDecoration += " overline";
            }
            if (textDecorationLineThrough)
            {
                textDecoration += " line-through";
            }
            if (textDecorationBlink)
            {
                textDecoration += " blink";
            }
            if (textDecorationNone)
            {
                textDecoration += " none";
            }
            return textDecoration;
        }
    }
}

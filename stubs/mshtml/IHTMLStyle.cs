// Stands in for IE's inline style interface (mshtml.IHTMLStyle): IE's property names and types; the
// attribute methods take the property names in any case.
namespace mshtml
{
    /// <summary>
    /// Declares only part of IE's IHTMLStyle: members such as cssText, filter and the pixel and pos
    /// properties are missing here, so code using them does not compile against this stub.
    /// </summary>
    public interface IHTMLStyle
    {
        string background { get; set; }

        string backgroundAttachment { get; set; }

        object backgroundColor { get; set; }

        string backgroundImage { get; set; }

        object backgroundPositionX { get; set; }

        object backgroundPositionY { get; set; }

        string backgroundRepeat { get; set; }

        string border { get; set; }

        string borderBottom { get; set; }

        object borderBottomColor { get; set; }

        string borderBottomStyle { get; set; }

        object borderBottomWidth { get; set; }

        string borderColor { get; set; }

        string borderLeft { get; set; }

        object borderLeftColor { get; set; }

        string borderLeftStyle { get; set; }

        object borderLeftWidth { get; set; }

        string borderRight { get; set; }

        object borderRightColor { get; set; }

        string borderRightStyle { get; set; }

        object borderRightWidth { get; set; }

        string borderStyle { get; set; }

        string borderTop { get; set; }

        object borderTopColor { get; set; }

        string borderTopStyle { get; set; }

        object borderTopWidth { get; set; }

        string borderWidth { get; set; }

        string clear { get; set; }

        string clip { get; set; }

        object color { get; set; }

        string cursor { get; set; }

        string display { get; set; }

        string font { get; set; }

        string fontFamily { get; set; }

        object fontSize { get; set; }

        string fontStyle { get; set; }

        string fontVariant { get; set; }

        string fontWeight { get; set; }

        object height { get; set; }

        object left { get; set; }

        object letterSpacing { get; set; }

        object lineHeight { get; set; }

        string listStyle { get; set; }

        string listStyleImage { get; set; }

        string listStylePosition { get; set; }

        string listStyleType { get; set; }

        string margin { get; set; }

        object marginBottom { get; set; }

        object marginLeft { get; set; }

        object marginRight { get; set; }

        object marginTop { get; set; }

        string overflow { get; set; }

        string padding { get; set; }

        object paddingBottom { get; set; }

        object paddingLeft { get; set; }

        object paddingRight { get; set; }

        object paddingTop { get; set; }

        string pageBreakAfter { get; set; }

        string pageBreakBefore { get; set; }

        string position { get; set; }

        string styleFloat { get; set; }

        string textAlign { get; set; }

        string textDecoration { get; set; }

        object textIndent { get; set; }

        string textTransform { get; set; }

        object top { get; set; }

        object verticalAlign { get; set; }

        string visibility { get; set; }

        string whiteSpace { get; set; }

        object width { get; set; }

        object wordSpacing { get; set; }

        object zIndex { get; set; }

        bool textDecorationBlink { get; set; }

        bool textDecorationLineThrough { get; set; }

        bool textDecorationNone { get; set; }

        bool textDecorationOverline { get; set; }

        bool textDecorationUnderline { get; set; }

        void setAttribute(string strAttributeName, object AttributeValue, int lFlags);

        object getAttribute(string strAttributeName, int lFlags);

        bool removeAttribute(string strAttributeName, int lFlags);
    }
}

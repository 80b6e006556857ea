/*
 * Groups property-change actions and applies them in insertion order to one element or style
 * object. The CHtmlStyle constructor builds sixty actions, one per supported style property:
 * colors go through CChangeStyleColor, the boolean text-decoration flags through CChangeStyleSet,
 * and every other property through CChangeStyleCommon as a string. Because CChangeStyleCommon
 * removes a property whose value is empty, applying a full list also clears the inline properties
 * that the CHtmlStyle leaves blank.
 */
using System.Collections.Generic;
using C2HtmlEditor.Common;
using C2HtmlEditor.HTML.Style;

namespace C2HtmlEditor.HTML.Properties.Commands
{
    public class CChangeStyleList:IPropertyChangeAction
    {
        /// <summary>
        /// Actions run in the order they were added, so a later action on the same property
        /// overwrites an earlier one.
        /// </summary>
        private List<IPropertyChangeAction> m_actions = new List<IPropertyChangeAction>();

        /// <summary>
        /// Starts empty; Proceed on an empty list changes nothing until actions are added with Add.
        /// </summary>
        public CChangeStyleList()
        { }


        /// <summary>
        /// Each value is read from the style here, once, and passed to the action's constructor;
        /// Proceed later applies those values.
        /// </summary>
        public CChangeStyleList(CHtmlStyle style)
        {
            // Names are given in camelCase and upper-cased later by CChangeStyleCommon; for
            // example fontFamily is written as FONTFAMILY.
            Add(new CChangeStyleCommon("fontFamily", style.fontFamily));
            Add(new CChangeStyleCommon("fontSize", style.fontSize));
            Add(new CChangeStyleCommon("fontWeight", style.fontWeight));
            Add(new CChangeStyleCommon("fontStyle", style.fontStyle));
            Add(new CChangeStyleCommon("fontVariant", style.fontVariant));
            Add(new CChangeStyleCommon("textTransform", style.textTransform));
            // color is a Color, so it goes through CChangeStyleColor, which acts only on an
            // element; when the list is applied to a bare style object, this entry does nothing.
            Add(new CChangeStyleColor("color", style.color));
            // The five decoration flags are booleans set by reflection on IHTMLStyle;
            // textDecorationNone is added last of them, so it is written after the other four.
            Add(new CChangeStyleSet("textDecorationUnderline", style.textDecorationUnderline)); 
            Add(new CChangeStyleSet("textDecorationOverline", style.textDecorationOverline));  
            Add(new CChangeStyleSet("textDecorationLineThrough", style.textDecorationLineThrough)); 
            Add(new CChangeStyleSet("textDecorationBlink", style.textDecorationBlink));    
            Add(new CChangeStyleSet("textDecorationNone", style.textDecorationNone));  
            Add(new CChangeStyleCommon("lineHeight", style.lineHeight));
            Add(new CChangeStyleCommon("verticalAlign", style.verticalAlign));
            Add(new CChangeStyleCommon("textAlign", style.textAlign));
            Add(new CChangeStyleCommon("textIndent", style.textIndent));
            Add(new CChangeStyleCommon("whiteSpace", style.whiteSpace));
            Add(new CChangeStyleCommon("wordSpacing", style.wordSpacing));
            Add(new CChangeStyleCommon("letterSpacing", style.letterSpacing));
            // backgroundColor, like the four border colors below, is a Color written through
            // CChangeStyleColor and has the same element-only limit.
            Add(new CChangeStyleColor("backgroundColor", style.backgroundColor));
            Add(new CChangeStyleCommon("backgroundImage", style.backgroundImage));
            Add(new CChangeStyleCommon("backgroundRepeat", style.backgroundRepeat));
            Add(new CChangeStyleCommon("backgroundAttachment", style.backgroundAttachment));
            // The horizontal and vertical background positions are set separately as strings.
            Add(new CChangeStyleCommon("backgroundPositionX", style.backgroundPositionX));
            Add(new CChangeStyleCommon("backgroundPositionY", style.backgroundPositionY));
            Add(new CChangeStyleCommon("borderBottomStyle", style.borderBottomStyle));
            Add(new CChangeStyleCommon("borderRightStyle", style.borderRightStyle));
            Add(new CChangeStyleCommon("borderTopStyle", style.borderTopStyle));
            Add(new CChangeStyleCommon("borderLeftStyle", style.borderLeftStyle));
            Add(new CChangeStyleCommon("borderBottomWidth", style.borderBottomWidth));
            Add(new CChangeStyleCommon("borderRightWidth", style.borderRightWidth));
            Add(new CChangeStyleCommon("borderTopWidth", style.borderTopWidth));
            Add(new CChangeStyleCommon("borderLeftWidth", style.borderLeftWidth));
            Add(new CChangeStyleColor("borderBottomColor", style.borderBottomColor));
            Add(new CChangeStyleColor("borderRightColor", style.borderRightColor));
            Add(new CChangeStyleColor("borderLeftColor", style.borderLeftColor));
            Add(new CChangeStyleColor("borderTopColor", style.borderTopColor));
            Add(new CChangeStyleCommon("paddingTop", style.paddingTop));
            Add(new CChangeStyleCommon("paddingRight", style.paddingRight));
            Add(new CChangeStyleCommon("paddingLeft", style.paddingLeft));
            Add(new CChangeStyleCommon("paddingBottom", style.paddingBottom));
            Add(new CChangeStyleCommon("marginTop", style.marginTop));
            Add(new CChangeStyleCommon("marginBottom", style.marginBottom));
            Add(new CChangeStyleCommon("marginLeft", style.marginLeft));
            Add(new CChangeStyleCommon("marginRight", style.marginRight));
            Add(new CChangeStyleCommon("position", style.position));
            Add(new CChangeStyleCommon("zIndex", style.zIndex));
            Add(new CChangeStyleCommon("width", style.width));
            Add(new CChangeStyleCommon("height", style.height));
            Add(new CChangeStyleCommon("top", style.top));
            Add(new CChangeStyleCommon("left", style.left));
            Add(new CChangeStyleCommon("visibility", style.visibility));
            Add(new CChangeStyleCommon("display", style.display));
            Add(new CChangeStyleCommon("clear", style.clear));
            Add(new CChangeStyleCommon("cursor", style.cursor));
            Add(new CChangeStyleCommon("overflow", style.overflow));
            Add(new CChangeStyleCommon("clip", style.clip));
            Add(new CChangeStyleCommon("listStyleType", style.listStyleType));
            Add(new CChangeStyleCommon("listStyleImage", style.listStyleImage));
            Add(new CChangeStyleCommon("listStylePosition", style.listStylePosition));
        }

        /// <summary>
        /// Accepts any IPropertyChangeAction, including another CChangeStyleList, which then runs
        /// as a single step.
        /// </summary>
        public void Add(IPropertyChangeAction action)
        {
            m_actions.Add(action);
        }

        #region IPropertyChangeAction Members

        /// <summary>
        /// Every action receives the same element; an exception thrown by one action stops the loop
        /// and leaves the earlier changes applied.
        /// </summary>
        public void Proceed(object element)
        {
            foreach (IPropertyChangeAction action in m_actions)
            {
                action.Proceed(element);
            }
        }

        #endregion
    }
}

/*
 * Adds sender-specific grid properties on top of the textual placeholder description: the display
 * name of the sender property, and a case-formatting choice. The formatting is stored on the
 * placeholder object and then saved back into the HTML element.
 */
using System.ComponentModel;
using mshtml;
using C2Common;
using ER.Shared.Placeholders;

namespace C2HtmlEditor.HTML.DesignView.Objects
{
    internal class CObjectDescPlaceholderSender : CObjectDescPlaceholderTextual
    {
        /// <summary>
        /// Kept with its concrete type so Formatting can be read and written; it is the same
        /// instance passed to the base constructor.
        /// </summary>
        private PlaceholderSenderProperty m_placeholder;

        //-----------------------------------------------------------------------------------------
        public CObjectDescPlaceholderSender( IHTMLElement element, PlaceholderSenderProperty placeholder ) : base( element, placeholder )
        {
            m_placeholder = placeholder;
        }

        //-----------------------------------------------------------------------------------------
        [DisplayName("AD Field Name")]
        [Description("An ActiveDirectory property of the message sender.")]
        [Category("Content")]
        [ReadOnly(false)]
        public override string DisplayName { get { return Placeholder.DisplayName; } }
		
        //-----------------------------------------------------------------------------------------
        [DisplayName("Change case")]
        [Description("Change text to UPPERCASE, lowercase or other common capitalizations.")]
        [Category("Content")]
        [TypeConverter(typeof(CEnumPropertyGridConverter))]
        [ReadOnly(false)]
        public EnumTextualPlaceholderFormatting Formatting
        {
            get { return m_placeholder.Formatting; }
            // The placeholder is changed first and only then saved into the element; reversing the
            // two lines would save the old formatting.
            set
            {
                m_placeholder.Formatting = value;
                SavePlaceholderDataInHtmlElement();
            }
        }
    }
}

/*
 * Property-grid description of a message-ID placeholder. It takes its field name from the
 * placeholder and lets only the text-case formatting be edited. Each formatting change is
 * serialized back into the editor field.
 */
using ER.Shared.Placeholders;
using TXTextControl;
using System.ComponentModel;
using C2Common;
using System.Drawing.Design;
using Common;

namespace C2HtmlEditor.HTML.SourceView.Objects {
    class CObjectDescSourcePlaceholderMessageID : 
        CObjectDescSourcePlaceholderTextual {

        /// <summary>
        /// Same instance as the base's m_placeholder, typed so DisplayName and Formatting can be
        /// read without a cast.
        /// </summary>
        ER.Shared.Placeholders.PlaceholderMessageID m_placeholderMessageID;
        public CObjectDescSourcePlaceholderMessageID(TextField field, ER.Shared.Placeholders.PlaceholderMessageID  placeholder)
            : base(field, placeholder) {
            m_placeholderMessageID = placeholder;
        }

        /// <summary>
        /// Overrides the textual base but reads the same source through the typed reference, the
        /// placeholder's own DisplayName.
        /// </summary>
        [Category("Content")]
        [ReadOnly(true)]
        [DisplayName("Field Name")]
        [Description("Message ID")]
        public override string DisplayName {

            get {
                return m_placeholderMessageID.DisplayName;
            }
        }

        [ReadOnly(false)]
        [Description("Change text to UPPERCASE, lowercase or other common capitalizations.")]
        [DisplayName("Change case")]
        [Category("Content")]
        [TypeConverter(typeof(C2Common.CEnumPropertyGridConverter))]
        public  EnumTextualPlaceholderFormatting Formatting {
            get {
                return m_placeholderMessageID.Formatting;
            }
            // Changes the shared placeholder and then re-serializes it into the field's Name so
            // the document keeps the new casing.
            set {
                m_placeholderMessageID.Formatting = value;
                this.UpdateRtfFieldAfterPlaceholderPropertyChange();
            }
        }

    }
}

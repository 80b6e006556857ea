/*
 * Property-grid description of a placeholder that shows the sender's email as a link. Its field
 * name comes from the placeholder and only the text-case formatting is editable. Each change is
 * written back by serializing the whole placeholder into the editor field's Name.
 */
using ER.Shared.Placeholders;
using TXTextControl;
using System.ComponentModel;
using C2Common;
using System.Drawing.Design;
using Common;

namespace C2HtmlEditor.HTML.SourceView.Objects {
    class CObjectDescSourcePlaceholderSenderEmailAsLink : 
        CObjectDescSourcePlaceholderTextual {

        /// <summary>
        /// Refers to the sender email placeholder. Both the base class and this class share the
        /// same instance.
        /// </summary>
        ER.Shared.Placeholders.PlaceholderSenderEmailAsLink m_placeholderEmailAsLink;
        public CObjectDescSourcePlaceholderSenderEmailAsLink(TextField field, ER.Shared.Placeholders.PlaceholderSenderEmailAsLink  placeholder)
            : base(field, placeholder) {
            m_placeholderEmailAsLink = placeholder;
        }

        /// <summary>
        /// Reads the name through the typed reference. Because that reference and the base's
        /// placeholder are one instance, this returns what the textual base would.
        /// </summary>
        [Category("Content")]
        [ReadOnly(true)]
        [Description("Sender’s email displayed as link")]
        [DisplayName("Field Name")]
        public override string DisplayName {

            get {
                return m_placeholderEmailAsLink.DisplayName;
            }
        }

        [Description("Change text to UPPERCASE, lowercase or other common capitalizations.")]
        [ReadOnly(false)]
        [DisplayName("Change case")]
        [TypeConverter(typeof(C2Common.CEnumPropertyGridConverter))]
        [Category("Content")]
        public  EnumTextualPlaceholderFormatting Formatting {
            get {
                return m_placeholderEmailAsLink.Formatting;
            }
            // Changes the shared placeholder and then re-serializes it. Without the second call
            // the field would keep the old blob and the change would be lost when the field is
            // parsed again.
            set {
                m_placeholderEmailAsLink.Formatting = value;
                this.UpdateRtfFieldAfterPlaceholderPropertyChange();
            }
        }
    }
}

/*
 * Property-grid description of a recipient-address placeholder. Its field name comes from the
 * placeholder and only the text-case formatting is editable. Each formatting change is serialized
 * back into the editor field.
 */
using System.ComponentModel;
using System.Drawing.Design;

using TXTextControl;

using ER.Shared.Placeholders;
using C2Common;
using Common;

namespace C2HtmlEditor.HTML.SourceView.Objects {
    class CObjectDescSourcePlaceholderRecipientAddress : 
        CObjectDescSourcePlaceholderTextual {

        /// <summary>
        /// Same object as the base's m_placeholder, typed so Formatting and DisplayName are
        /// reachable without a cast.
        /// </summary>
        PlaceholderRecipientAddress m_placeholderRecipientAddress = null;

        public CObjectDescSourcePlaceholderRecipientAddress(TextField field, PlaceholderRecipientAddress placeholder) :
            base(field,placeholder) {
            m_placeholderRecipientAddress = placeholder;
        }

        /// <summary>
        /// The shown name is read from the placeholder, so the attributes affect only how the grid
        /// labels and describes it.
        /// </summary>
        [Category("Content")]
        [DisplayName("Field Name")]
        [ReadOnly(true)]
        [Description("Comma-separated list of attachment filenames.")]
        public override string DisplayName {
            get {
                return m_placeholderRecipientAddress.DisplayName;
            }
        }

        [DisplayName("Change case")]
        [ReadOnly(false)]
        [TypeConverter(typeof(C2Common.CEnumPropertyGridConverter))]
        [Category("Content")]
        [Description("Change text to UPPERCASE, lowercase or other common capitalizations.")]
        public EnumTextualPlaceholderFormatting Formatting {
            get {
                return m_placeholderRecipientAddress.Formatting;
            }
            // Sets the formatting on the shared placeholder and then rewrites the field's Name
            // from it. The order matters, since serializing first would store the old casing.
            set {
                m_placeholderRecipientAddress.Formatting = value;
                this.UpdateRtfFieldAfterPlaceholderPropertyChange();
            }
        }
    }
}

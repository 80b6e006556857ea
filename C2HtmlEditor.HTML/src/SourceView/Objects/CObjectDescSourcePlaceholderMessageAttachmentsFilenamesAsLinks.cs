/*
 * Property-grid description of a placeholder that inserts attachment filenames as links. Only the
 * text-case formatting is editable, and each change is serialized back into the editor field. The
 * field name is a fixed text.
 */
using ER.Shared.Placeholders;
using TXTextControl;
using System.ComponentModel;
using C2Common;
using Common;

namespace C2HtmlEditor.HTML.SourceView.Objects {
    class CObjectDescSourcePlaceholderMessageAttachmentsFilenamesAsLinks : 
        CObjectDescSourcePlaceholderTextual {

        /// <summary>
        /// Same object as the base's m_placeholder, typed so Formatting is reachable.
        /// </summary>
        PlaceholderMessageAttachmentsFilenamesAsLinks m_placeholderAttachments = null;

        public CObjectDescSourcePlaceholderMessageAttachmentsFilenamesAsLinks(TextField field, PlaceholderMessageAttachmentsFilenamesAsLinks  placeholder) :
            base(field,placeholder) {
            m_placeholderAttachments = placeholder;
        }

        /// <summary>
        /// Shows the same fixed name as the plain attachment-filenames description, so the two
        /// types look alike in the grid apart from their editable properties.
        /// </summary>
        [Category("Content")]
        [DisplayName("Field Name")]
        [ReadOnly(true)]
        [Description("Comma-separated list of attachment filenames.")]
        public  override string DisplayName {
            get {
                return "Attachment filenames";
            }
        }

        [TypeConverter(typeof(C2Common.CEnumPropertyGridConverter))]
        [ReadOnly(false)]
        [DisplayName("Change case")]
        [Category("Content")]
        [Description("Change text to UPPERCASE, lowercase or other common capitalizations.")]
        public EnumTextualPlaceholderFormatting Formatting {
            get {
                return m_placeholderAttachments.Formatting;
            }
            // Sets the formatting on the shared placeholder and then rewrites the field's blob.
            // Skipping the second step would lose the change when the field is parsed again.
            set {
                m_placeholderAttachments.Formatting = value;
                this.UpdateRtfFieldAfterPlaceholderPropertyChange();
            }
        }
    }
}

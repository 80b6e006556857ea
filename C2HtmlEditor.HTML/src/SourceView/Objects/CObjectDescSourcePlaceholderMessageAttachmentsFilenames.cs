/*
 * Property-grid description of an attachment-filenames placeholder. It lets the user edit how the
 * names are inserted and how their text case is changed, and it shows a fixed field name. Both
 * editable properties forward to the same placeholder object. Each set re-serializes that
 * placeholder into the editor field, so the document always holds the latest mode and casing.
 */
using ER.Shared.Placeholders;
using TXTextControl;
using System.ComponentModel;
using C2Common;
using System.Drawing.Design;
using Common;

namespace C2HtmlEditor.HTML.SourceView.Objects {
    class CObjectDescSourcePlaceholderMessageAttachmentsFilenames : 
        CObjectDescSourcePlaceholderTextual {

        /// <summary>
        /// Same instance as the base's m_placeholder, typed so Mode and Formatting can be reached.
        /// </summary>
        PlaceholderMessageAttachmentsFilenames m_placeholderAttachments = null;

        public CObjectDescSourcePlaceholderMessageAttachmentsFilenames(TextField field, PlaceholderMessageAttachmentsFilenames placeholder) :
            base(field,placeholder) {
            m_placeholderAttachments = placeholder;
        }

        /// <summary>
        /// Fixed name, identical to the one shown by the as-links attachments variant.
        /// </summary>
        [Category("Content")]
        [ReadOnly(true)]
        [DisplayName("Field Name")]
        [Description("Comma-separated list of attachment filenames.")]
        public override string DisplayName {
            get {
                return "Attachment filenames";
            }
        }

        /// <summary>
        /// Exposed as WorkingMode but backed by the placeholder's Mode property. The enum converter
        /// controls how the values are listed on the grid.
        /// </summary>
        [DisplayName("Mode")]
        [Category("Content")]
        [TypeConverter(typeof(C2Common.CEnumPropertyGridConverter))]
        [Description("How attachment names are inserted to the template")]
        [ReadOnly(false)]
        public PlaceholderMessageAttachmentsFilenames.EnumMode WorkingMode {
            get {
                return m_placeholderAttachments.Mode;
            }
            // Write-through: the mode is set on the shared placeholder and then the placeholder is
            // serialized into the field.
            set {
                m_placeholderAttachments.Mode = value;
                this.UpdateRtfFieldAfterPlaceholderPropertyChange();
            }
        }

        [ReadOnly(false)]
        [DisplayName("Change case")]
        [Category("Content")]
        [Description("Change text to UPPERCASE, lowercase or other common capitalizations.")]
        [TypeConverter(typeof(C2Common.CEnumPropertyGridConverter))]
        public EnumTextualPlaceholderFormatting Formatting {
            get {
                return m_placeholderAttachments.Formatting;
            }
            // Same write-through as WorkingMode. Each property set produces a fresh blob of the
            // whole placeholder, carrying the current mode as well as the new formatting.
            set {
                m_placeholderAttachments.Formatting = value;
                this.UpdateRtfFieldAfterPlaceholderPropertyChange();
            }
        }
    }
}

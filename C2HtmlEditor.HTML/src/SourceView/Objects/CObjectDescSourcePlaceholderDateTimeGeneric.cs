/*
 * Property-grid description of a generic date/time placeholder. It edits the format with the same
 * date/time editor as the current-time variant. Its field name comes from the placeholder rather
 * than a constant, and each format change is written back into the editor field.
 */
using ER.Shared.Placeholders;
using TXTextControl;
using C2Common;
using System.ComponentModel;
using System.Drawing.Design;
using Common;

namespace C2HtmlEditor.HTML.SourceView.Objects {
    class CObjectDescSourcePlaceholderDateTimeGeneric : 
        CObjectDescSourcePlaceholderTextual {

        /// <summary>
        /// Same object as the base's m_placeholder, typed as the generic date/time placeholder so
        /// Format is reachable.
        /// </summary>
        PlaceholderDateTimeGeneric m_placeholderDateTime = null;

        public CObjectDescSourcePlaceholderDateTimeGeneric(TextField field, PlaceholderDateTimeGeneric placeholder) :
            base(field,placeholder) {
            m_placeholderDateTime = placeholder;
        }

        [DisplayName("Format")]
        [Category("Content")]
        [Editor(typeof(Common.CTypeEditorDateTimeFormat), typeof(UITypeEditor))]
        [ReadOnly(false)]
        public string Format {
            get {
                return m_placeholderDateTime.Format;
            }
            // Updates the shared placeholder and then re-serializes it, so the blob in the field
            // carries the new format.
            set {
                m_placeholderDateTime.Format = value;
                UpdateRtfFieldAfterPlaceholderPropertyChange();
            }
        }

        [Category("Content")]
        [DisplayName("Field Name")]
        [Description("Date/time stamp in the selected format.")]
        [ReadOnly(true)]
        public override string DisplayName {
            get {
                return m_placeholderDateTime.DisplayName;
            }
        }
    }
}

/*
 * Property-grid description of a message-time placeholder. The format string is edited with the
 * same date/time editor used by the date/time placeholders, and the field name comes from the
 * placeholder. Each format change is written back into the editor field.
 */
using ER.Shared.Placeholders;
using TXTextControl;
using System.ComponentModel;
using C2Common;
using System.Drawing.Design;
using Common;

namespace C2HtmlEditor.HTML.SourceView.Objects {
    class CObjectDescSourcePlaceholderMessageTime : 
        CObjectDescSourcePlaceholderTextual {

        /// <summary>
        /// Same instance as the base's m_placeholder, typed so Format and DisplayName are
        /// reachable.
        /// </summary>
        PlaceholderMessageTime  m_placeholderMessageTime;
        public CObjectDescSourcePlaceholderMessageTime(TextField field, PlaceholderMessageTime   placeholder)
            : base(field, placeholder) {
            m_placeholderMessageTime = placeholder;
        }

        [Category("Content")]
        [DisplayName("Format")]
        [Editor(typeof(Common.CTypeEditorDateTimeFormat), typeof(UITypeEditor))]
        [ReadOnly(false)]
        public string Format {
            get {
                return m_placeholderMessageTime.Format;
            }
            // Stores the format as given and then rewrites the field's blob from the whole
            // placeholder.
            set {
                m_placeholderMessageTime.Format = value;
                this.UpdateRtfFieldAfterPlaceholderPropertyChange();
            }
        }

        [Category("Content")]
        [ReadOnly(true)]
        [DisplayName("Field Name")]
        [Description("Date when the message was sent")]
        public override string DisplayName {
            get {
                return m_placeholderMessageTime.DisplayName;
            }
        }
    }
}

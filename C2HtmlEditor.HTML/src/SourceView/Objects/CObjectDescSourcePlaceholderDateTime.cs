/*
 * Property-grid description of a current date/time placeholder. It edits the format string through
 * a dedicated date/time format editor and shows a fixed field name. Each format change is
 * serialized back into the editor field.
 */
using ER.Shared.Placeholders;
using TXTextControl;
using C2Common;
using System.ComponentModel;
using System.Drawing.Design;
using Common;

namespace C2HtmlEditor.HTML.SourceView.Objects {
    class CObjectDescSourcePlaceholderDateTime : 
        CObjectDescSourcePlaceholderTextual {

        /// <summary>
        /// Same object as the base's m_placeholder, kept typed so Format can be read and set.
        /// </summary>
        PlaceholderDateTime m_placeholderDateTime = null;

        public CObjectDescSourcePlaceholderDateTime(TextField field, PlaceholderDateTime placeholder) :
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
            // The value is stored as given, with no validation here, and the whole placeholder is
            // then re-serialized into the field's Name.
            set {
                m_placeholderDateTime.Format = value;
                UpdateRtfFieldAfterPlaceholderPropertyChange();
            }
        }

        [Category("Content")]
        [DisplayName("Field Name")]
        [Description("Current date/time stamp in the selected format.")]
        [ReadOnly(true)]
        public override string DisplayName {
            get {
                return "Current Date/Time";
            }
        }
    }
}

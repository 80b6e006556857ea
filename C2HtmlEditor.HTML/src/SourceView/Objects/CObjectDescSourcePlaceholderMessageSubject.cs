/*
 * Property-grid description of a message-subject placeholder. Its field name comes from the
 * placeholder and only the text-case formatting is editable. Each formatting change is serialized
 * back into the editor field.
 */
using ER.Shared.Placeholders;
using TXTextControl;
using System.ComponentModel;
using C2Common;
using Common;

namespace C2HtmlEditor.HTML.SourceView.Objects {
    class CObjectDescSourcePlaceholderMessageSubject :
        CObjectDescSourcePlaceholderTextual {

        /// <summary>
        /// Same object as the base's m_placeholder, typed so DisplayName and Formatting are
        /// reachable.
        /// </summary>
        ER.Shared.Placeholders.PlaceholderMessageSubject m_placeholderSubject;
        public CObjectDescSourcePlaceholderMessageSubject(TextField field, ER.Shared.Placeholders.PlaceholderMessageSubject placeholder)
            : base(field, placeholder) {
            m_placeholderSubject = placeholder;
        }

        /// <summary>
        /// Returns the placeholder's own DisplayName through the typed reference, matching what the
        /// textual base would return.
        /// </summary>
        [Description("Message subject")]
        [DisplayName("Field Name")]
        [ReadOnly(true)]
        [Category("Content")]
        public  override string DisplayName {
            get {
                return m_placeholderSubject.DisplayName;
            }
        }

        /// <summary>
        /// Browsable is set to true explicitly, matching the default. The enum converter shapes how
        /// the formatting choices appear on the grid.
        /// </summary>
        [ReadOnly(false)]
        [TypeConverter(typeof(C2Common.CEnumPropertyGridConverter))]
        [Description("Change text to UPPERCASE, lowercase or other common capitalizations.")]
        [DisplayName("Change case")]
        [Category("Content")]
        [Browsable(true)]
        public  EnumTextualPlaceholderFormatting Formatting {
            get {
                return m_placeholderSubject.Formatting;
            }
            // Write-through: the shared placeholder is changed first and then serialized into the
            // field.
            set {
                m_placeholderSubject.Formatting = value;
                this.UpdateRtfFieldAfterPlaceholderPropertyChange();
            }
        }
    }
}

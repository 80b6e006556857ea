/*
 * Property-grid description of a counter placeholder. It exposes the counter's reset mode for
 * editing and shows a fixed, read-only field name. Each change to the reset mode is written
 * straight back into the editor field.
 */
using ER.Shared.Placeholders;
using TXTextControl;
using C2Common;
using System.ComponentModel;
using Common;

namespace C2HtmlEditor.HTML.SourceView.Objects {
    class CObjectDescSourcePlaceholderCounter : 
        CObjectDescSourcePlaceholderTextual {

        /// <summary>
        /// Points to the same object as the base's m_placeholder, typed so that ResetMode is
        /// reachable without a cast.
        /// </summary>
        PlaceholderCounter m_placeholderCounter = null;

        public CObjectDescSourcePlaceholderCounter(TextField field, PlaceholderCounter placeholder) :
            base(field,placeholder) {
            m_placeholderCounter = placeholder;
        }

        [DisplayName("Reset counter")]
        [Category("Content")]
        [ReadOnly(false)]
        [Description("Choose how often the counter will reset.")]
        public PlaceholderCounter.EnumResetMode ResetMode {
            get {
                return m_placeholderCounter.ResetMode;
            }
            // Changes the shared placeholder first and then re-serializes it. Reversing the two
            // steps would store the old mode in the field.
            set {
                m_placeholderCounter.ResetMode = value;
                UpdateRtfFieldAfterPlaceholderPropertyChange();
            }
        }

        [Category("Content")]
        [DisplayName("Field Name")]
        [Description("Incremental counter.")]
        [ReadOnly(true)]
        public override string DisplayName {
            get {
                return "Counter";
            }
        }
    }
}

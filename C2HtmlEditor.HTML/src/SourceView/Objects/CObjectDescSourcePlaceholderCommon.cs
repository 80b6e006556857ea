/*
 * Base for placeholder descriptions shown on a property grid. It keeps the editor text field, the
 * parsed placeholder and a copy of the field's ID. Subclasses change the placeholder through their
 * own typed reference to the same object and then call
 * UpdateRtfFieldAfterPlaceholderPropertyChange. That call serializes the placeholder back into the
 * field's Name, which is where the factory parses it from.
 */
using System.ComponentModel;
using System.Drawing.Design;
using ER.Shared.Placeholders;
using ER.Shared.Placeholders.Utils;
using C2Common;
using TXTextControl;
using Common;

namespace C2HtmlEditor.HTML.SourceView.Objects {
    class CObjectDescSourcePlaceholderCommon : 
        IObjectDescPlaceholder, C2HtmlEditor.Common.ISelectedObjectDesc {

        /// <summary>
        /// Starts at -1 and is replaced by field.ID in the constructor. The ID setter changes only
        /// this copy, never the field.
        /// </summary>
        protected int m_iID = -1;

        [Browsable(false)]
        public int ID { get => m_iID; set => m_iID = value; }

        protected TextField m_field = null;

        protected IPlaceholderDesc m_placeholder = null;

        [Browsable(false)]
        public C2HtmlEditor.Common.ISelectedObjectDesc Parent { get; set; }

        public CObjectDescSourcePlaceholderCommon(TextField field, IPlaceholderDesc placeholder) {

            m_field = field;
            m_placeholder = placeholder;
            // Dereferences field, so a null field fails here before any subclass code runs.
            m_iID = field.ID;
        }

        /// <summary>
        /// Every property setter in the subclasses calls this after changing the placeholder.
        /// Without the call the edit stays in memory and the field keeps the old blob.
        /// </summary>
        protected void UpdateRtfFieldAfterPlaceholderPropertyChange() {

            string strBlob = CPlaceholderHelper.PlaceholderToBlob(m_placeholder);

            m_field.Name = strBlob;
        }

        protected IPlaceholderDesc GetPlaceholder() {

            return this.m_placeholder;
        }
    }
}

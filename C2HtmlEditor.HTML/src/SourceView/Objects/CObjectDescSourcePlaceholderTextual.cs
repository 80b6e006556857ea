/*
 * Base for the placeholder descriptions that show a field name on the property grid. It adds a
 * read-only DisplayName taken from the stored placeholder, and subclasses override it with a fixed
 * text or a read through their own typed reference.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using ER.Shared.Placeholders;
using ER.Shared.Placeholders.Utils;
using C2Common;
using TXTextControl;
using Common;

namespace C2HtmlEditor.HTML.SourceView.Objects {
    class CObjectDescSourcePlaceholderTextual : 
        CObjectDescSourcePlaceholderCommon {

        public CObjectDescSourcePlaceholderTextual(TextField field,IPlaceholderDesc placeholder) :
            base(field,placeholder) {
        }

        [Category("Content")]
        [ReadOnly(false)]
        [DisplayName("Field Name")]
        [Description("Name of the dynamic field.")]
        public virtual String DisplayName {
            // GetPlaceholder returns the same object the subclasses keep typed, so this default
            // and their overrides read one placeholder.
            get {
                return GetPlaceholder().DisplayName; 
            }
        }
    }
}

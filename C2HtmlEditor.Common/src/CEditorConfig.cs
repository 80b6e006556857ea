/*
 * Holds the fixed user-facing text of the template editor as static members: the product name, the
 * tab captions, and the prompts, button labels and tooltips of the library tab.
 */
namespace C2HtmlEditor.Common
{
    public static class CEditorConfig
    {
        /// <summary>
        /// A get-only property that returns the same literal on every read, while the texts below
        /// are static readonly fields assigned once when the class is initialized.
        /// </summary>
        public static string ProductName
        {
            get { return "Signature/Disclaimer Template Editor"; }
            
        }

        #region Editor Tabs Captions
        public static readonly string IDS_LOSING_CHANGES_CONTINUE         = "You are about to lose your changes. Do you want to continue?";
        public static readonly string IDS_HTML_TAB_CAPTION                = "HTML";
        public static readonly string IDS_RTF_TAB_CAPTION                 = "RTF";
        public static readonly string IDS_PLAIN_TEXT_TAB_CAPTION          = "Plain Text";
        public static readonly string IDS_LIBRARY_TAB_CAPTION             = "Library";
        #endregion

        #region Library tab constants
        public static readonly string IDS_LIBRARY_LOAD_TEMPLATE_QUESTION   = "You are about to lose your current template. Do you want to continue?";

        /// <summary>
        /// These verbatim strings contain no backslashes or quotes, so the @ prefix leaves their
        /// text unchanged.
        /// </summary>
        public static readonly string IDS_LIBRARY_LOAD_DELETE_GROUP_NAME  = @"Load/Delete";
        public static readonly string IDS_LIBRARY_LOAD_TEMPLATE_BUTTON    = @"Load selected template";
        /// <summary>
        /// The tooltip texts come in pairs: a short title plus a longer description.
        /// </summary>
        public static readonly string IDS_LIBRARY_LOAD_TEMPLATE_TOOLTIP_TITLE = @"Load Template";
        public static readonly string IDS_LIBRARY_LOAD_TEMPLATE_TOOLTIP = @"Load template from library";

        public static readonly string IDS_LIBRARY_DELETE_TEMPLATE_BUTTON  = @"Delete selected template";
        public static readonly string IDS_LIBRARY_DELETE_TEMPLATE_BUTTON_TOOLTIP_TITLE = @"Delete";
        public static readonly string IDS_LIBRARY_DELETE_TEMPLATE_BUTTON_TOOLTIP = @"Delete template from library";
        public static readonly string IDS_LIBRARY_DELETE_TEMPLATE_QUESTION = "Are you sure you want to delete the selected item?";
        #endregion
    }
}

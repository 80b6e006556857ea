/*
 * Captures the state of the source view at construction: whether dynamic fields and the
 * remove-text-tag action may be inserted, and a description of the selected text field. The
 * constructor stores placement and document first, builds the description only when a field is
 * selected, computes both Enable* flags, and then forces them off depending on the caret position
 * in the text. CanUndo and CanRedo are not set by the constructor, so they stay false unless a
 * caller assigns them.
 */
using C2Common;
using TXTextControl;
using C2HtmlEditor.Common;
using C2HtmlEditor.HTML.SourceView.Objects;
using C2HtmlEditor.HTML.SourceView;

namespace C2HtmlEditor.HTML.Commands
{
    public class CCmdStateHtmlSourceView  :ICmd
    {
        #region Instance enums

        private enum state
        {
            open,
            close,
            text
        }

        #endregion

        #region Properties

        private IEWebBrowser.HtmlDocument HtmlDocument { get; set; }
        public bool CanUndo { get; set; }
        public bool CanRedo { get; set; }
        public bool EnableInsertDynamicFields { get; set; }
        public bool EnableInsertRemoveTextTag { get; set; }
        public ISelectedObjectDesc SelectedObjectDesc { get; set; }
        public SignaturePart Placement { get; set; }
        #endregion

        #region Constructors

        public CCmdStateHtmlSourceView(
            string text, 
            Selection selection,
            TextField textFieldSelected,
            IEWebBrowser.HtmlDocument htmlDocument, 
            SignaturePart placement
            )
        {
            Placement = placement;
            HtmlDocument = htmlDocument;

            // When no field is selected, SelectedObjectDesc stays null; the factory's Result is
            // read only after Proceed has run on the field.
            if ( textFieldSelected != null )
            {
                CObjectDescSourceFactoryPlaceholders f = new CObjectDescSourceFactoryPlaceholders();
                f.Proceed(textFieldSelected);
                SelectedObjectDesc = f.Result;
            }

            // Both flags are computed first and may then be overridden by the caret check below,
            // so that check takes precedence.
            EnableInsertDynamicFields = CanInsertDynamicFields(selection, textFieldSelected);
            EnableInsertRemoveTextTag = CanInsertRemoveTextTag(selection, textFieldSelected);


            // selection.Start is used as a position in text, so text must be the same content that
            // the selection refers to.
            if (!CHtmlTagsHelper.IsOutsideHtmlTag(text, selection.Start) )
            {//если курсор в области неподдерживаемых тэгов - не показывать диалоги
                EnableInsertDynamicFields = false;
                EnableInsertRemoveTextTag = false;
            }

        }
        #endregion

        #region Private methods

        /// <summary>
        /// Only a selected field whose text is "{RT}" or "{/RT}", compared without case, blocks the
        /// action; no field allows it.
        /// </summary>
        private bool CanInsertRemoveTextTag(Selection selection, TextField textFieldSelected)
        {
            if (textFieldSelected == null)
            {
                return true;
            }

            if ( string.Compare(textFieldSelected.Text, "{RT}", true) == 0 ||
                 string.Compare(textFieldSelected.Text, "{/RT}", true) == 0)
            {
                return false;
            }
            
            return true;

        }

        /// <summary>
        /// Allowed only at a bare caret: a selected field, or any selected text such as a length of
        /// 3, disables insertion.
        /// </summary>
        private bool CanInsertDynamicFields(Selection selection, TextField textFieldSelected)
        {

            if ( textFieldSelected != null || selection.Length > 0)
            {
                return false;
            }

            return true;

        }

        private void FindSelectedTag(string text, int currentSelection)
        {

        }



        #endregion
    }

}

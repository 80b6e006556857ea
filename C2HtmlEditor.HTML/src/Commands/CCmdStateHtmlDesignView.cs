/*
 * Takes a snapshot of the formatting and editing state of an MSHTML document when it is
 * constructed. The constructor reads the font size through a native helper, then the selected
 * element, then each formatting flag, the font name and the colors through queryCommandValue, and
 * undo/redo availability through queryCommandEnabled. GetSelectedElement also sets every Enable*
 * flag as a side effect, so those flags keep their default of false whenever it returns early.
 * Nothing here refreshes the values, so a later change to the document needs a new instance.
 */
using System;
using C2Common;
using C2HtmlEditor.Common;
using mshtml;
using C2HtmlEditor.HTML.DesignView.Objects;


namespace C2HtmlEditor.HTML.Commands
{
    public class CCmdStateHtmlDesignView : ICmd
    {
        public int FontSize { get; set; }
        public string FontFamily { get; set; }
        public bool Bold { get; set; }
        public bool Italic { get; set; }
        public bool Underline { get; set; }
        public bool Strikethrough { get; set; }
        public bool JustifyLeft { get; set; }
        public bool JustifyCenter { get; set; }
        public bool JustifyRight { get; set; }
        public bool JustifyFull { get; set; }
        public bool InsertUnorderedList { get; set; }
        public bool InsertOrderedList { get; set; }
        public ISelectedObjectDesc SelectedObjectDesc { get; set; }
        public bool CanUndo { get; set; }
        public bool CanRedo { get; set; }

        public Int32 BackColor { get; set; }
        public Int32 ForeColor { get; set; }

        public bool EnableInsertPicture { get; set; }
        public bool EnableInsertTable  { get; set; }
        public bool EnableInsertHyperlink  { get; set; }
        public bool EnableInsertHorizontalLine  { get; set; }
        public bool EnableInsertSpecialCharacter  { get; set; }
        public bool EnableInsertRemoveTextTag { get; set; }
        public bool EnableInsertDynamicFields { get; set; }
        public SignaturePart Placement { get; set;}


        public CCmdStateHtmlDesignView(IHTMLDocument2 document, SignaturePart placement)
        {
            Placement = placement;
             // The wrapper around the document is disposed as soon as the size has been read,
             // before any other query runs.
             using (CMarshalUnknown unknown = new CMarshalUnknown(document)) 
             {
                int size = C2HtmlEditorSupport.CControlHtmlDesignViewFontSupport.GetSelectedFontSize(unknown.UnknownPtr); 

                // The helper's result is treated as unknown when it is zero or less and is
                // replaced by 12; for example -1 becomes 12, while 3 is kept.
                if ( size <= 0 )
                    size = 12;

                FontSize = size;
             }

             // This runs before the command queries; besides returning the description, it fills
             // in all seven Enable* flags.
             SelectedObjectDesc = GetSelectedElement(document);

             // Each result is unboxed to bool; a null or non-bool result makes the cast throw and
             // falls back to false.
             Bold = TryCastToBool(document.queryCommandValue("Bold"), false);
             Italic = TryCastToBool(document.queryCommandValue("Italic"), false);
             Underline = TryCastToBool(document.queryCommandValue("Underline"), false);
             Strikethrough = TryCastToBool(document.queryCommandValue("Strikethrough"), false);
             JustifyLeft = TryCastToBool(document.queryCommandValue("JustifyLeft"), false);
             JustifyCenter = TryCastToBool(document.queryCommandValue("JustifyCenter"), false);
             JustifyRight = TryCastToBool(document.queryCommandValue("JustifyRight"), false);
             JustifyFull = TryCastToBool(document.queryCommandValue("JustifyFull"), false);
             InsertUnorderedList = TryCastToBool(document.queryCommandValue("InsertUnorderedList"), false);
             InsertOrderedList = TryCastToBool(document.queryCommandValue("InsertOrderedList"), false);
             // A string result is used as is; a null result passes through as null instead of the
             // empty default, and only a non-string result gives the empty string.
             FontFamily = TryCastToString(document.queryCommandValue("FontName"), "");
             // -1 marks a color that could not be unboxed as an int, for example when the query
             // returns null.
             BackColor = TryCastToInt(document.queryCommandValue("BackColor"), -1);
             ForeColor = TryCastToInt(document.queryCommandValue("ForeColor"), -1);

             // Undo and redo come from queryCommandEnabled, which returns a bool directly, so they
             // need no cast helper.
             CanUndo = document.queryCommandEnabled("Undo");
             CanRedo = document.queryCommandEnabled("Redo");
        }


        #region Private methods
        /// <summary>
        /// Unboxes to int; any failure, such as null or a boxed value of another type like a long,
        /// returns defaultValue.
        /// </summary>
        private int TryCastToInt(object obj, int defaultValue)
        {
            try
            {
                return (int)obj;
            }
            catch (Exception)
            {
                             
            }
            return defaultValue;
        }

        /// <summary>
        /// Unboxes to bool; a null or non-bool argument returns defaultValue.
        /// </summary>
        private bool TryCastToBool(object obj, bool defaultValue)
        {
            try
            {
                return (bool) obj;
            }
            catch (Exception)
            {
            }
            return defaultValue;
        }


        /// <summary>
        /// A plain reference cast: null stays null, while a non-string object throws and yields
        /// defaultValue.
        /// </summary>
        private String TryCastToString(object obj, string defaultValue)
        {
            try
            {
                return (String) obj;
            }
            catch (Exception)
            {
            }
            return defaultValue;
        }





        /// <summary>
        /// Returns a description of the element under the selection, or null when there is no
        /// selection or the range is neither a text range nor a control range.
        /// </summary>
        private ISelectedObjectDesc GetSelectedElement(IHTMLDocument2 document)
        {
            IHTMLSelectionObject selection = document.selection;
            if (selection == null)
            {
                return null;
            }

            // A text range contributes its innermost enclosing element through parentElement; a
            // control range contributes only its first item, so with several controls selected
            // only item 0 counts.
            object range = selection.createRange();
            IHTMLTxtRange txt = range as IHTMLTxtRange;
            IHTMLControlRange ctrl = range as IHTMLControlRange;


            IHTMLElement element = null;
            if (txt != null)
            {
                element = txt.parentElement();
            }
            else if (ctrl != null)
            {
                element = ctrl.item(0);
            }
            else return null;

            // Every insert action shares one rule: all of them are disabled inside the tags listed
            // in CanInsertSectionBeEnabled and inside a field.
            bool enable = CanInsertSectionBeEnabled(element.tagName) && !CanInsertRemoveTextTag(element);
            EnableInsertPicture =  enable;
            EnableInsertTable =  enable;
            EnableInsertHyperlink =  enable;
            EnableInsertHorizontalLine =  enable;
            EnableInsertSpecialCharacter =  enable;
            EnableInsertRemoveTextTag = enable;
            EnableInsertDynamicFields = enable;

            // Inside a field, remove-text-tag can still be enabled when it is the field span tested
            // below.
            if (!EnableInsertRemoveTextTag)
            {
                EnableInsertRemoveTextTag = CanInsertRemoveTextTag(element);
            }

            // The description is built from the same element that the Enable* flags were computed
            // from.
            return CObjectDescFactory.Create(document, element);
        }


        /// <summary>
        /// Case is ignored through ToLower, so "TABLE" and "table" both give false, and a null tag
        /// name gives true. For example, "TD" has no case in the switch, so insertion stays allowed
        /// inside a table cell.
        /// </summary>
        private bool CanInsertSectionBeEnabled(string tagName)
        {
            if (tagName == null)
            {
                return true;
            }


            switch (tagName.ToLower())
            {
                case "img":
                case "table":
                case "tr":
                case "hr":
                case "a":
                case "input":
                    return false;
            }

            return true;
        }

        /// <summary>
        /// True only for a span element whose id is "C2Field", both compared without case.
        /// </summary>
        private bool CanInsertRemoveTextTag(IHTMLElement element)
        {
            if (string.Compare(element.tagName, "span", true) != 0)
            {
                return false;
            }

            if (string.Compare(element.id, "C2Field", true) != 0)
            {
                return false;
            }
            return true;
        }
        #endregion
    }
}

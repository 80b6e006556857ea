/*
 * Turns the text control into an HTML source editor in which each placeholder is shown as a
 * read-only text field labelled "{DisplayName}". The field's Name holds the placeholder's
 * serialized blob. Sync loads a browser's document through SetText, which parses the HTML and
 * rebuilds text and fields. GetText turns the fields back into HTML code and then restores the
 * display. Keyboard shortcuts, the context menu and outside callers all send commands to the
 * public ProcessCommand, which dispatches them by runtime type to the private overloads registered
 * in the constructor and then publishes a command-state notification. The undo manager, the
 * one-shot notification block flag and the field ID counter are shared across these paths.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using C2Common;
using C2Common.Multimethods;
using C2HtmlEditor.Common;
using C2HtmlEditor.Common.Commands;
using C2HtmlEditor.Common.HTML.Parser;
using C2HtmlEditor.Common.UndoManager;
using C2HtmlEditor.HTML.Commands;
using C2HtmlEditor.HTML.SourceView.ContextMenu;
using C2HtmlEditorSupport;
using C2WinControls;
using Common;
using ER.Shared.Html;
using ER.Shared.Placeholders;
using ER.Shared.Placeholders.Utils;
using TXTextControl;
using DataObject = System.Windows.Forms.DataObject;
using Font = System.Drawing.Font;

namespace C2HtmlEditor.HTML
{
    public class CControlHtmlSourceView : TextControl, IDirtyIndicatorHost
    {
        /// <summary>
        /// Custom clipboard format name under which ClipboardCopy stores the converted RTF and
        /// ClipboardPaste looks for it first.
        /// </summary>
        private const string ID_ERPRO_EDITORS_CLIPBOARD_DATA = "{675DE855-83CE-4180-BEEC-EBF75CFCDCF1}";
        /// <summary>
        /// Minimum gap in milliseconds between m_notifyTime and a key release for This_KeyUp to
        /// notify state and re-highlight.
        /// </summary>
        private const int NOTIFY_TIME_INTERVAL = 500;
        private string m_commandDispatcherType = CCommandDispatchers.ID_EDITOR;
        private SignaturePart m_placement = SignaturePart.Auto;
        private CUndoManager m_undoManager;
        private int m_uniqueIdCounter;
        private CControlHtmlDesignViewSupport m_support = new CControlHtmlDesignViewSupport();
        /// <summary>
        /// One-shot flag: when set, the next NotifyCommandStateChange call only clears it and sends
        /// nothing.
        /// </summary>
        private bool m_fBlockUpdateStateChange;
        /// <summary>
        /// Maps each command type to its ProcessCommand overload, so the public ProcessCommand can
        /// route any ICmd without a type switch.
        /// </summary>
        private CMethodsContainer<ICmd> m_multimethods = new CMethodsContainer<ICmd>();
        private C2HtmlEditor.HTML.SourceView.ContextMenu.CContextMenuManager m_contextMenuManager;
        private CSyntaxHighlighter m_syntaxHighlighter = new CSyntaxHighlighter();

        private DateTime m_notifyTime = DateTime.MinValue;

        public CControlHtmlSourceView()
        {
            Disposed += This_Disposed;
            InitializeComponent();
            Click += This_Click;
            KeyUp += This_KeyUp;
            KeyDown += This_KeyDown;
            MouseDown += This_MouseDown;
            TextFieldEntered += OnTxField_Entered;
            TextFieldLeft += OnTxField_Left;
            TextFieldClicked += OnTxField_Clicked;

            // Each registration binds one concrete command class to the private overload taking
            // it. A command type that is not listed here has no handler in the table.
            m_multimethods.Add(new CMethodPtr<CCmdUndoRedo, ICmd>(ProcessCommand));
            m_multimethods.Add(new CMethodPtr<CCmdInsertPlaceholder, ICmd>(ProcessCommand));
            m_multimethods.Add(new CMethodPtr<CCmdInsertRemoveTextTag, ICmd>(ProcessCommand));
            m_multimethods.Add(new CMethodPtr<CCmdClipboard, ICmd>(ProcessCommand));
            m_multimethods.Add(new CMethodPtr<CCmdMisc, ICmd>(ProcessCommand));
            m_multimethods.Add(new CMethodPtr<CCmdFieldProperties, ICmd>(ProcessCommand));
            m_multimethods.Add(new CMethodPtr<CCmdNew, ICmd>(ProcessCommand));

            // The base control's own undo is turned off. CUndoManager takes over, with Ctrl+Z and
            // Ctrl+Y handled in This_KeyUp.
            AllowUndo = false;
            m_undoManager = new CUndoManager(this);
            DirtyIndicator = new CDirtyIndicator();


            // The context menu shares the undo manager and sends its menu clicks into the same
            // ProcessCommand used by all other commands.
            m_contextMenuManager = new CContextMenuManager(this, m_undoManager);
            m_contextMenuManager.OnMenuItemClick += ProcessCommand;
        }


        public string CommandDispatcherType
        {
            get { return m_commandDispatcherType; }
            set { m_commandDispatcherType = value; }
        }

        public SignaturePart Placement { get => m_placement; set => m_placement = value; }

        /// <summary>
        /// On a right-click, moves the caret to the clicked point unless the point lies inside the
        /// current selection. In that case the selection is kept so a context menu command acts on
        /// it.
        /// </summary>
        private void This_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                // Left and middle clicks are left entirely to the base control.
                if (e.Button != MouseButtons.Right)
                    return;

                Point point = new Point(e.X, e.Y);
                int scrollPositionY = ScrollLocation.Y;
                int scrollPositionX = ScrollLocation.X;
                using (Graphics graphics = CreateGraphics())
                {
                    // Converts mouse pixels to twips (1440 per inch) and adds the scroll location.
                    // At 96 DPI the factor is 15, so pixel (10, 20) becomes (150, 300) before the
                    // scroll offset is added. The factor is rounded to an integer by
                    // Convert.ToInt32.
                    point.X = point.X * System.Convert.ToInt32(1440f / graphics.DpiX) + scrollPositionX;
                    point.Y = point.Y * System.Convert.ToInt32(1440f / graphics.DpiY) + scrollPositionY;
                }
                InputPosition inputPosition = new InputPosition(point);
                // Setting InputPosition collapses the selection, so start and length are saved
                // first and written back when the click falls inside. With start 10 and length 5,
                // positions 10 to 15 keep the selection and 16 moves the caret.
                if (Selection.Length > 0)
                {
                    int iSelectionStart = Selection.Start;
                    int iSelectionLength = Selection.Length;
                    InputPosition = inputPosition;
                    if (InputPosition.TextPosition >= iSelectionStart && InputPosition.TextPosition <= iSelectionStart + iSelectionLength)
                    {
                        Selection.Start = iSelectionStart;
                        Selection.Length = iSelectionLength;
                        return;
                    }
                }
                this.InputPosition = inputPosition;
                Focus();

            }
            catch { }
        }

        /// <summary>
        /// Drops the browser document reference and disposes the context menu manager created in
        /// the constructor.
        /// </summary>
        private void This_Disposed(object sender, EventArgs e)
        {
            m_htmlDocument = null;
            if (m_contextMenuManager != null)
                m_contextMenuManager.Dispose();
        }

        /// <summary>
        /// Handles undo and redo shortcuts, marks undo points at word and line boundaries, and
        /// refreshes command state and highlighting.
        /// </summary>
        private void This_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                // Only the exact Ctrl+Z and Ctrl+Y combinations count; adding Shift or Alt skips
                // undo and redo.
                if (e.Control && !e.Alt && !e.Shift)
                {
                    if (e.KeyCode == Keys.Z)
                    {
                        ProcessCommand(new CCmdUndoRedo(UndoRedoCmd.Undo));
                    }
                    else if (e.KeyCode == Keys.Y)
                    {
                        ProcessCommand(new CCmdUndoRedo(UndoRedoCmd.Redo));
                    }
                }
                // Space, Enter, Backspace and Delete each push an undo point, so typed text is
                // undone in chunks rather than per character.
                if (e.KeyCode == Keys.Space || e.KeyCode == Keys.Enter || e.KeyCode == Keys.Back || e.KeyCode == Keys.Delete)
                {
                    m_undoManager.PushOnUndoStack();
                }
                // The notification and re-highlighting run only when more than
                // NOTIFY_TIME_INTERVAL milliseconds separate now from m_notifyTime.
                if (DateTime.Now - m_notifyTime > TimeSpan.FromMilliseconds(NOTIFY_TIME_INTERVAL))
                {
                    NotifyCommandStateChange(FindActiveTextField());
                    HighlightSyntax();
                }
            }
            catch { }
        }

        private void HighlightSyntax()
        {
            m_syntaxHighlighter.Proceed(this);
        }


        /// <summary>
        /// Returns the field containing the caret, or null when text is selected or the caret is in
        /// no field. A field's Start is one above the matching selection index, as GetText's Start
        /// - 1 shows. So a field with Start 5 and Length 6 matches caret positions 5 through 9.
        /// </summary>
        private TextField FindActiveTextField()
        {
            if (Selection.Length > 0)
                return null;
            int caretPos = Selection.Start;
            foreach (TextField txField in TextFields)
            {
                int fieldStart = txField.Start;
                int fieldEnd = fieldStart + txField.Length - 2;
                if ((fieldStart <= caretPos) && (caretPos <= fieldEnd))
                {
                    return txField;
                }
            }
            return null;
        }

        /// <summary>
        /// Every key press marks the document dirty before any further handling. Shortcut
        /// processing is only entered for letter keys pressed without Alt.
        /// </summary>
        private void This_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (DirtyIndicator != null)
                    DirtyIndicator.IsDirty = true;
                if (e.KeyCode >= Keys.A && e.KeyCode <= Keys.Z && e.Alt == false)
                {
                    ProcessSelectAll(e);

                    ProcessClipboardActions(e);

                    ProcessDeleteKeyAction(e);
                }
            }
            catch { }
        }

        /// <summary>
        /// Builds the range a Backspace or Delete would affect and removes any text field it
        /// touches. Backspace starts one position left of the caret and Delete starts at the caret.
        /// When a field is removed without a selection, the key press is suppressed so no extra
        /// character is deleted.
        /// </summary>
        private void ProcessDeleteKeyAction(KeyEventArgs e)
        {
            switch (e.KeyData)
            {
                case Keys.Back:
                    {
                        int startIndexToDelet = Selection.Start - 1;
                        int endIndexToDelete = startIndexToDelet + Selection.Length + 1;
                        e.SuppressKeyPress = RemoveSelectedTextFields(startIndexToDelet, endIndexToDelete);
                        break;
                    }
                case Keys.Delete:
                    {
                        int startIndexToDelet = Selection.Start;
                        int endIndexToDelete = startIndexToDelet + Selection.Length + 1;
                        e.SuppressKeyPress = RemoveSelectedTextFields(startIndexToDelet, endIndexToDelete);
                        break;
                    }
            }
        }

        /// <summary>
        /// Routes Ctrl+V, Ctrl+C and Ctrl+X to the clipboard command. The key press is suppressed
        /// for every Ctrl+letter that reaches here, including Ctrl+W and the letters falling to
        /// default.
        /// </summary>
        private void ProcessClipboardActions(KeyEventArgs e)
        {
            if (e.Control == false)
                return;
            switch (e.KeyCode)
            {
                case Keys.V:
                    ProcessCommand(new CCmdClipboard(ClipboardCmd.Paste));

                    break;
                case Keys.C:
                    ProcessCommand(new CCmdClipboard(ClipboardCmd.Copy));
                    break;
                case Keys.X:
                    ProcessCommand(new CCmdClipboard(ClipboardCmd.Cut));
                    break;
                case Keys.W:
                    break;
                default:
                    break;
            }
            e.SuppressKeyPress = true;
        }

        /// <summary>
        /// Ctrl+A becomes a SelectAll command, so it takes the same dispatch and notification path
        /// as the menu command.
        /// </summary>
        private void ProcessSelectAll(KeyEventArgs e)
        {
            if (e.Control == true && e.KeyCode == Keys.A)
                ProcessCommand(new CCmdMisc(MiscCmd.SelectAll));
        }

        /// <summary>
        /// Removes the field under the caret. It does nothing when text is selected or the caret is
        /// outside every field.
        /// </summary>
        private void DeleteActiveTxField()
        {
            TextField txFieldActiveField = FindActiveTextField();
            if (txFieldActiveField == null)
                return;
            TextFields.Remove(txFieldActiveField);
        }

        /// <summary>
        /// Collects the fields touched by the range and removes them after the loop, because
        /// removing during the foreach would change the collection being enumerated. With a
        /// selection, a field counts if the range covers it, begins inside it or ends inside it.
        /// Without one, only the begin index is checked.
        /// </summary>
        private bool RemoveSelectedTextFields(int selectionBegin, int selectionEnd)
        {
            bool res = false;
            List<TextField> removedItems = new List<TextField>();
            foreach (TextField txField in TextFields)
            {
                // For Start 5 and Length 6 this gives fieldStart 4 and fieldEnd 10. A Delete with
                // the caret at 4 has begin 4, which lies in [4, 10), so the field is removed and
                // the method returns true.
                int fieldStart = txField.Start - 1;
                int fieldEnd = txField.Start + txField.Length - 1;
                if (Selection.Length > 0)
                {
                    // In this branch fields are removed but res is left unchanged.
                    if ((selectionBegin <= fieldStart && selectionEnd >= fieldEnd)
                        ||
                        (selectionBegin >= fieldStart && selectionBegin < fieldEnd)
                        ||
                        (selectionEnd < fieldEnd && selectionEnd > fieldStart))
                    {
                        removedItems.Add(txField);
                    }
                }
                else
                {
                    if (selectionBegin >= fieldStart && selectionBegin < fieldEnd)
                    {
                        removedItems.Add(txField);
                        res = true;
                    }
                }

            }
            foreach (TextField item in removedItems)
            {
                TextFields.Remove(item);
            }
            return res;
        }

        /// <summary>
        /// Produces the HTML source by swapping each field for its generated HTML code and reading
        /// Text. It then reloads the saved RTF so the fields reappear on screen. The RTF must be
        /// saved before the swap, because the swap rewrites the document in place.
        /// </summary>
        public string GetText()
        {
            // With no field collection there is nothing to expand, so the plain text is already
            // the result.
            if (TextFields == null)
                return Text;
            string resultHtml = string.Empty;
            try
            {
                LockWindowUpdate(Handle);
                SendMessage(Handle, 1169, 2, System.IntPtr.Zero);
                string strRTF = string.Empty;
                Save(out strRTF, StringStreamType.RichTextFormat);


                foreach (TextField txField in TextFields)
                {
                    // The field is made editable so its text can be overwritten through the
                    // selection.
                    txField.Editable = true;
                    Selection.Start = txField.Start - 1;
                    Selection.Length = txField.Length;
                    string strBlob = txField.Name;
                    string htmlCode = "";
                    // The blob in Name is decoded back to a placeholder. Open and close rich-text
                    // tags get their own tag markup, and every other placeholder is generated from
                    // its display name and blob.
                    IPlaceholderDesc pl = CPlaceholderHelper.PlaceholderFromBlob(strBlob);
                    if (pl is PlaceholderRtOpenTag)
                    {
                        htmlCode = m_support.GenerateRtOpenTagHtmlCode(strBlob);
                    }
                    else if (pl is PlaceholderRtCloseTag)
                    {
                        htmlCode = m_support.GenerateRtCloseTagHtmlCode(strBlob);
                    }
                    else
                    {
                        htmlCode = m_support.GeneratePlaceholderHtmlCode(pl.DisplayName, strBlob);
                    }
                    Selection.Text = htmlCode;
                }
                // Text is read while the fields are still expanded, before the Load below brings
                // back the field view.
                resultHtml = Text;
                Load(strRTF, StringStreamType.RichTextFormat);
            }
            finally
            {
                LockWindowUpdate(IntPtr.Zero);
                base.UpdateTextField();
                SendMessage(Handle, 1169, 16384, System.IntPtr.Zero);
            }
            return resultHtml;
        }

        // Windows' user32 is not there under Mono: the locked window's layout is suspended instead.
        private static Control s_lockedWindow;

        /// <summary>
        /// Only one window can be locked at a time. A new call first resumes the previously locked
        /// window, and IntPtr.Zero just releases it. Control.FromHandle yields null for a handle
        /// that belongs to no control in this process, and then nothing is suspended. The return
        /// value is true in every case.
        /// </summary>
        public static bool LockWindowUpdate(IntPtr hwndLock)
        {
            if (s_lockedWindow != null)
            {
                s_lockedWindow.ResumeLayout();
            }
            s_lockedWindow = hwndLock == IntPtr.Zero ? null : Control.FromHandle(hwndLock);
            if (s_lockedWindow != null)
            {
                s_lockedWindow.SuspendLayout();
            }
            return true;
        }

        // The text control's event-mask message (1169) has no counterpart in the stand-in's control.
        private static IntPtr SendMessage(IntPtr hWnd, int msg, int wParam, IntPtr lParam)
        {
            return IntPtr.Zero;
        }

        /// <summary>
        /// Browser document from the last Sync. It is passed into every command-state object and
        /// cleared on dispose.
        /// </summary>
        private IEWebBrowser.HtmlDocument m_htmlDocument { get; set; }

        /// <summary>
        /// Rebuilds the control from HTML. It clears all fields and text, then appends the parser's
        /// fragments in order, with placeholder fragments added as fields and everything else as
        /// plain text. Afterwards it applies the default font, highlights the syntax and resets the
        /// undo history, so the load itself cannot be undone.
        /// </summary>
        private void SetText(string strHtml)
        {
            try
            {
                LockWindowUpdate(Handle);
                SendMessage(Handle, 1169, 2, System.IntPtr.Zero);

                // Fields are cleared first so the full-text selection and delete below start from
                // an empty document.
                TextFields.Clear(false);
                this.Selection.Start = 0;
                this.Selection.Length = Text.Length;
                this.Selection.Text = string.Empty;

                int iLeadingSpanIndex = 0;
                CHtmlParser parser = new CHtmlParser();
                IEnumerable<ITextFragment> textFragments = parser.Proceed(strHtml);
                foreach (ITextFragment textFragment in textFragments)
                {
                    CTextFragmentPlaceholder span = textFragment as CTextFragmentPlaceholder;
                    if (span != null && span.Placeholder != null)
                    {
                        AddTextField(iLeadingSpanIndex, span.InnerLeadingHtml, span.Placeholder, span.InnerClosingHtml);
                        // After each fragment the insert index moves to the end of the text, so
                        // each next fragment is appended after the previous one.
                        iLeadingSpanIndex = Text.Length;
                    }
                    else
                    {
                        this.Selection.Start = iLeadingSpanIndex;
                        this.Selection.Text = textFragment.Value;
                        iLeadingSpanIndex = Text.Length;
                        this.Selection.Text = string.Empty;
                    }
                }
                SetDefaultFontOnDocument();
                HighlightSyntax();
                m_undoManager.Reset();
            }
            finally
            {
                LockWindowUpdate(IntPtr.Zero);
                SendMessage(Handle, 1169, 16384, System.IntPtr.Zero);
            }
        }

        /// <summary>
        /// Inserts optional leading HTML, then a read-only field showing "{DisplayName}", then
        /// optional closing HTML. For a display name "Date" the field text is "{Date}". The
        /// placeholder is stored as a blob in the field's Name for GetText and the clipboard.
        /// </summary>
        private void AddTextField(int iStartIndex, string strLeadingHtmlCode, IPlaceholderDesc placeholder, string strClosingHtmlCode)
        {
            if (string.IsNullOrEmpty(strLeadingHtmlCode) == false)
            {
                this.Selection.Start = iStartIndex;
                this.Selection.Text = strLeadingHtmlCode;
                // After the leading code, the field position becomes the end of the text. This
                // matches SetText's append order, and every other caller passes an empty leading
                // string.
                iStartIndex = Text.Length;
                this.Selection.Text = string.Empty;
            }

            TextField txField = new TextField();
            txField.Editable = false;
            // These flags set how the field behaves in the editor. Editable is false, so its label
            // cannot be typed over.
            txField.DoubledInputPosition = true;
            txField.ShowActivated = true;
            string strBlob = CPlaceholderHelper.PlaceholderToBlob(placeholder);
            txField.Name = strBlob;
            this.InputPosition = new InputPosition(iStartIndex);
            txField.Text = string.Format("{{{0}}}", placeholder.DisplayName);

            TextFields.Add(txField);
            // Converts the field's Start back to a selection index and adds its length, giving the
            // position just past the field where the closing HTML goes.
            iStartIndex = txField.Start - 1 + txField.Length;

            if (string.IsNullOrEmpty(strClosingHtmlCode) == false)
            {
                this.Selection.Start = iStartIndex;
                this.Selection.Text = strClosingHtmlCode;
                iStartIndex = Text.Length;
                this.Selection.Text = string.Empty;
            }
        }

        /// <summary>
        /// Notifies with the clicked field and then sets the block flag. The next notification,
        /// whatever triggers it, is then skipped once.
        /// </summary>
        private void OnTxField_Clicked(object sender, TextFieldEventArgs e)
        {
            try
            {

                NotifyCommandStateChange(e.TextField);
                m_fBlockUpdateStateChange = true;
            }
            catch { }
        }

        private void OnTxField_Entered(object sender, TextFieldEventArgs e)
        {
            try
            {
                // Each entry gives the field a fresh ID from the counter. SetUniqueIdCounter keeps
                // the counter above IDs already present after a Sync.
                e.TextField.ID = ++m_uniqueIdCounter;
                NotifyCommandStateChange(e.TextField);
                m_fBlockUpdateStateChange = true;
            }
            catch (System.Exception ex)
            {
                CDlgErrorReport.Show("Failed to select html element.", ex, this);
            }
        }

        /// <summary>
        /// Leaving a field publishes a state with no selected field.
        /// </summary>
        private void OnTxField_Left(object sender, TextFieldEventArgs e)
        {
            try
            {
                NotifyCommandStateChange(null);
            }
            catch (System.Exception ex)
            {
                CDlgErrorReport.Show("Failed to select html element.", ex, this);
            }
        }

        /// <summary>
        /// Publishes the current text, selection, field, document, placement and undo/redo
        /// availability to the dispatcher chosen by CommandDispatcherType. When the block flag is
        /// set, it clears the flag and sends nothing.
        /// </summary>
        private void NotifyCommandStateChange(TextField textFieldSelected)
        {
            if (m_fBlockUpdateStateChange)
            {
                m_fBlockUpdateStateChange = false;
                return;
            }
            CCmdStateHtmlSourceView cmdStateChanged = new CCmdStateHtmlSourceView(Text, Selection, textFieldSelected, m_htmlDocument, m_placement);
            cmdStateChanged.CanUndo = m_undoManager.CanUndo;
            cmdStateChanged.CanRedo = m_undoManager.CanRedo;
            CCommandDispatchers.Instance[m_commandDispatcherType].SendCommand(this, cmdStateChanged);
        }

        private void This_Click(object sender, EventArgs e)
        {
            try
            {
                NotifyCommandStateChange(null);
            }
            catch (System.Exception ex)
            {
                CDlgErrorReport.Show("Failed to select html element.", ex, this);
            }
        }

        /// <summary>
        /// Sets the source view's monospace font.
        /// </summary>
        private void InitializeComponent()
        {
            SuspendLayout();

            Font = new Font("Courier New", 9.75f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            ResumeLayout(false);
        }

        /// <summary>
        /// SetText must run before the document is stored and the ID counter is raised, because the
        /// counter scan reads the fields SetText creates.
        /// </summary>
        public void Sync(IEWebBrowser.WebBrowser browser)
        {
            SetText(browser.DocumentText);
            m_htmlDocument = browser.Document;
            SetUniqueIdCounter();
        }

        /// <summary>
        /// Entry point for all commands, whether from keys, the context menu or outside. The
        /// multimethod table picks the overload by the command's runtime type. Focus returns to the
        /// editor and the new state is published.
        /// </summary>
        public void ProcessCommand(object sender, ICmd command)
        {
            m_multimethods.Invoke(command);
            Focus();
            NotifyCommandStateChange(null);
        }

        private void ProcessCommand(CCmdUndoRedo cmd)
        {
            switch (cmd.Cmd)
            {
                case UndoRedoCmd.Undo:
                    m_undoManager.Undo();
                    break;
                case UndoRedoCmd.Redo:
                    m_undoManager.Redo();
                    break;
            }
            // This overload notifies as well, so an undo or redo sent through the public
            // ProcessCommand publishes state twice, unless the block flag swallows one.
            NotifyCommandStateChange(null);
        }

        private void ProcessCommand(CCmdNew cmd)
        {
            this.Clear();
        }

        /// <summary>
        /// Opens the properties dialog for the field under the caret, using the selected-object
        /// description built by a command-state object. It does nothing when no field is active.
        /// </summary>
        private void ProcessCommand(CCmdFieldProperties cmd)
        {
            TextField txField = FindActiveTextField();
            if (txField == null)
                return;
            CCmdStateHtmlSourceView scmdState = new CCmdStateHtmlSourceView(Text, Selection, txField, m_htmlDocument, m_placement);
            using (CDlgFieldProperties dlg = new CDlgFieldProperties(scmdState.SelectedObjectDesc))
            {
                dlg.ShowDialog();
            }
        }

        /// <summary>
        /// An undo point is pushed before the clipboard action. Each action first tries the
        /// field-specific path and falls back to text handling only when that path returns false.
        /// </summary>
        private void ProcessCommand(CCmdClipboard cmd)
        {
            m_undoManager.PushOnUndoStack();
            switch (cmd.Cmd)
            {
                case ClipboardCmd.Cut:
                    {
                        if (ClipboardTryCutActiveTxField())
                            break;
                        ClipboardCut();
                        break;
                    }
                case ClipboardCmd.Copy:
                    {
                        if (ClipboardTryCopyActiveTxField())
                            break;
                        ClipboardCopy();
                        break;
                    }
                case ClipboardCmd.Paste:
                    {
                        if (ClipboardTryPasteTxField())
                            break;
                        ClipboardPaste();
                        break;
                    }
            }
        }

        private void ClipboardCut()
        {
            ClipboardCopy();
            this.Selection.Text = string.Empty;
        }

        /// <summary>
        /// Puts two formats on the clipboard: raw plain text under the string type for other
        /// applications, and converted RTF under the custom format for this editor. The last
        /// "\par\par " sequence is cut from the converted RTF before storing. The true argument
        /// keeps the data on the clipboard after the application exits.
        /// </summary>
        private void ClipboardCopy()
        {
            string strRTF = string.Empty;
            Selection.Save(out strRTF, StringStreamType.RichTextFormat);
            string strEnhancedRtf = C2HtmlEditor.Common.CConverter.ConvertFromRtfToPureTextFormat(strRTF);
            int wordIndex = strEnhancedRtf.LastIndexOf("\\par\\par ");
            if (wordIndex >= 0)
                strEnhancedRtf = strEnhancedRtf.Remove(wordIndex, "\\par\\par ".Length);
            string strPlainText = C2HtmlEditor.Common.CConverter.ConvertFromRtfToRawPlainText(strRTF);
            DataObject dataObj = new DataObject();
            dataObj.SetData(typeof(string), strPlainText);
            dataObj.SetData(ID_ERPRO_EDITORS_CLIPBOARD_DATA, strEnhancedRtf);
            Clipboard.SetDataObject(dataObj, true);
        }

        /// <summary>
        /// Pastes the custom-format RTF when present and otherwise plain text. Images and
        /// hyperlinks are not loaded. The default font is then reapplied and highlighting rerun, so
        /// pasted text does not keep foreign formatting.
        /// </summary>
        private void ClipboardPaste()
        {
            using (CWindowUpdateLocker lockWindowUpdate = new CWindowUpdateLocker(Handle))
            {
                string strData = string.Empty;
                StringStreamType streamType = StringStreamType.PlainText;
                if (Clipboard.ContainsData(ID_ERPRO_EDITORS_CLIPBOARD_DATA) == false)
                {
                    strData = Clipboard.GetText();
                    streamType = StringStreamType.PlainText;
                }
                else
                {
                    strData = Clipboard.GetData(ID_ERPRO_EDITORS_CLIPBOARD_DATA) as string;
                    streamType = StringStreamType.RichTextFormat;
                }
                LoadSettings loadSettings1 = new LoadSettings();
                loadSettings1.LoadImages = false;
                loadSettings1.LoadHypertextLinks = false;
                this.Selection.Load(strData, streamType, loadSettings1);
                SetDefaultFontOnSelection();
            }
            HighlightSyntax();
        }

        /// <summary>
        /// Selects the whole text, applies the default font and colours, and restores the previous
        /// selection.
        /// </summary>
        private void SetDefaultFontOnDocument()
        {
            int selectionStart = Selection.Start;
            int selectionLength = Selection.Length;
            Selection.Start = 0;
            Selection.Length = Text.Length;
            SetDefaultFontOnSelection();
            Selection.Start = selectionStart;
            Selection.Length = selectionLength;
        }

        /// <summary>
        /// Applies the font and colours to the whole text, not just the current selection, and then
        /// restores the selection's start and length. A null Text is treated as empty.
        /// </summary>
        private void SetDefaultFontOnSelection()
        {
            if (Selection == null)
                return;
            int selectionStart = Selection.Start;
            int selectionLength = Selection.Length;
            Selection.Start = 0;
            Selection.Length = Text == null ? 0 : Text.Length;
            Selection.FontName = "Courier New";
            Selection.FontSize = 200;
            Selection.ForeColor = Color.Black;
            Selection.TextBackColor = Color.White;
            Selection.Start = selectionStart;
            Selection.Length = selectionLength;
        }

        /// <summary>
        /// Pastes a field stored under the "TxField" format. When the caret is inside an HTML tag
        /// it returns true without inserting, which also blocks the plain paste. Any exception
        /// returns false, so ClipboardPaste runs instead.
        /// </summary>
        private bool ClipboardTryPasteTxField()
        {
            try
            {
                if (Clipboard.ContainsData("TxField") == false)
                    return false;
                if (C2HtmlEditor.HTML.SourceView.CHtmlTagsHelper.IsOutsideHtmlTag(Text, InputPosition.TextPosition) == false)
                    return true;
                string strBlob = Clipboard.GetData("TxField") as string;
                IPlaceholderDesc placeholder = CPlaceholderHelper.PlaceholderFromBlob(strBlob);
                AddTextField(InputPosition.TextPosition, "", placeholder, "");
                return true;
            }
            catch { }
            return false;
        }

        /// <summary>
        /// Copies only the active field's blob under "TxField", replacing the clipboard content. It
        /// returns false when there is no active field, so a normal copy happens.
        /// </summary>
        private bool ClipboardTryCopyActiveTxField()
        {
            TextField txField = FindActiveTextField();
            if (txField == null)
                return false;
            string strBlob = txField.Name;
            Clipboard.SetData("TxField", strBlob);
            return true;
        }

        /// <summary>
        /// Same as the copy path but also removes the field. Only the field is removed, so a cut
        /// never deletes surrounding text.
        /// </summary>
        private bool ClipboardTryCutActiveTxField()
        {
            TextField txField = FindActiveTextField();

            if (txField == null)
                return false;

            string strBlob = txField.Name;

            Clipboard.SetData("TxField", strBlob);

            TextFields.Remove(txField);
            return true;
        }

        private void ProcessCommand(CCmdMisc cmd)
        {
            switch (cmd.Cmd)
            {
                case MiscCmd.SelectAll:
                    SelectAll();
                    break;
                case MiscCmd.DeleteField:
                    DeleteActiveTxField();
                    break;
            }
        }

        /// <summary>
        /// The prototype is cloned so each inserted field gets its own placeholder instance rather
        /// than sharing the command's one.
        /// </summary>
        private void ProcessCommand(CCmdInsertPlaceholder command)
        {
            m_undoManager.PushOnUndoStack();
            IPlaceholderDesc placeholderDesc = command.PlaceholderDescPrototype.Clone();
            AddTextField(InputPosition.TextPosition, "", placeholderDesc, "");
            HighlightSyntax();
        }

        /// <summary>
        /// When the caret is inside a field, the field is replaced at the caret by an open tag, the
        /// same placeholder and a close tag. Otherwise an open tag is placed at the selection
        /// start, followed by a space, and a close tag is placed after the selection.
        /// </summary>
        private void ProcessCommand(CCmdInsertRemoveTextTag command)
        {
            m_undoManager.PushOnUndoStack();
            PlaceholderRtOpenTag open_tag = new PlaceholderRtOpenTag();
            PlaceholderRtCloseTag close_tag = new PlaceholderRtCloseTag();
            TextField activeTxField = null;
            foreach (TextField txField in TextFields)
            {
                // Uses the same field range as FindActiveTextField, but it does not first reject
                // an active selection.
                if (InputPosition.TextPosition >= txField.Start && InputPosition.TextPosition < txField.Start + txField.Length - 1)
                {
                    activeTxField = txField;
                    break;
                }
            }
            if (activeTxField != null)
            {
                string blob = activeTxField.Name;
                TextFields.Remove(activeTxField, false);
                IPlaceholderDesc placeholder = CPlaceholderHelper.PlaceholderFromBlob(blob);
                AddTextField(InputPosition.TextPosition, "", open_tag, "");
                AddTextField(InputPosition.TextPosition, "", placeholder, "");
                AddTextField(InputPosition.TextPosition, "", close_tag, "");
            }
            else
            {
                int selectionStart = Selection.Start;
                // The close tag goes after the selection plus five positions, which allows for the
                // four-character open tag field and the space inserted after it.
                int closeTagIndex = Selection.Start + Selection.Length + 5;
                AddTextField(selectionStart, "", open_tag, " ");
                AddTextField(closeTagIndex, "", close_tag, "");
            }

            HighlightSyntax();
        }

        public CDirtyIndicator DirtyIndicator { get; set; }

        /// <summary>
        /// Empties the control and the undo history together, so undo cannot restore the cleared
        /// content.
        /// </summary>
        public void ClearText()
        {
            this.ResetContents();
            m_undoManager.Reset();
        }

        /// <summary>
        /// Raises the ID counter to the highest ID among the current fields, so IDs assigned on
        /// field entry do not repeat existing ones. If reading the fields throws, the counter
        /// starts from a random non-negative value instead.
        /// </summary>
        private void SetUniqueIdCounter()
        {
            try
            {
                foreach (TextField txField in TextFields)
                {
                    if (txField.ID > m_uniqueIdCounter)
                        m_uniqueIdCounter = txField.ID;
                }
            }
            catch
            {
                m_uniqueIdCounter = new Random((int)System.DateTime.Now.Ticks).Next(Int32.MaxValue);
            }
        }
    }
}

using System;
using System.Text;
using System.Windows.Forms;
using C2Common;
using C2HtmlEditor.Common;
using C2HtmlEditor.Common.Commands;
using Common;
using ER.Shared.Placeholders.Utils;
using TXTextControl;

namespace C2HtmlEditor.PureText
{
    /// <summary>
    /// Plain text with dynamic fields. A field shows "{name}" and keeps its placeholder's blob as its
    /// name; it is read-only and goes whole. The view takes the commands sent on its own dispatcher
    /// (CommandDispatcherType). ParserReadyPlainText is the text with each field as "{C2Field/blob}"
    /// ("{C2RTOpen/blob}" and "{C2RTClose/blob}" for the remove-text tags), as the engine parses it.
    /// </summary>
    public class CControlPureTextDesignView : TextControl
    {
        private const string RT_OPEN_TEXT = "{RT}";
        private const string RT_CLOSE_TEXT = "{/RT}";

        private string m_commandDispatcherType = string.Empty;
        private bool m_contextMenuActive;
        private CDirtyIndicator m_dirtyIndicator = new CDirtyIndicator();
        private readonly ContextMenuStrip m_contextMenu = new ContextMenuStrip();

        public CControlPureTextDesignView()
        {
            m_contextMenu.Items.Add("Cut", null, delegate { Cut(); });
            m_contextMenu.Items.Add("Copy", null, delegate { Copy(); });
            m_contextMenu.Items.Add("Paste", null, delegate { Paste(); });
            m_contextMenu.Items.Add(new ToolStripSeparator());
            m_contextMenu.Items.Add("Select all", null, delegate { SelectAll(); });
        }

        /// <summary>
        /// The id of the dispatcher whose commands this view processes.
        /// </summary>
        public string CommandDispatcherType
        {
            get { return m_commandDispatcherType; }
            set
            {
                if (m_commandDispatcherType.Length > 0)
                {
                    CCommandDispatchers.Instance[m_commandDispatcherType].OnCommandReceived -= ProcessCommand;
                }
                m_commandDispatcherType = value ?? string.Empty;
                if (m_commandDispatcherType.Length > 0)
                {
                    CCommandDispatchers.Instance[m_commandDispatcherType].OnCommandReceived += ProcessCommand;
                }
            }
        }

        /// <summary>
        /// Whether a right click opens the view's Cut/Copy/Paste menu.
        /// </summary>
        public bool ContextMenuActive
        {
            get { return m_contextMenuActive; }
            set
            {
                m_contextMenuActive = value;
                ContextMenuStrip = value ? m_contextMenu : null;
            }
        }

        /// <summary>
        /// Set dirty by every change of the text.
        /// </summary>
        public CDirtyIndicator DirtyIndicator
        {
            get { return m_dirtyIndicator; }
            set { m_dirtyIndicator = value ?? new CDirtyIndicator(); }
        }

        public SignaturePart Placement { get; set; }

        /// <summary>
        /// The text and fields as RTF; setting null or "" clears the view.
        /// </summary>
        public string RTF
        {
            get
            {
                string strRtf;
                Save(out strRtf, StringStreamType.RichTextFormat);
                return strRtf;
            }
            set { Load(value ?? string.Empty, StringStreamType.RichTextFormat); }
        }

        /// <summary>
        /// The text as shown, fields as "{name}"; setting it loads text without fields.
        /// </summary>
        public string PlainText
        {
            get { return Text; }
            set { Load(value ?? string.Empty, StringStreamType.PlainText); }
        }

        public string ParserReadyPlainText
        {
            get
            {
                string text = Text;
                StringBuilder result = new StringBuilder();
                int position = 0;
                foreach (TextField textField in TextFields)
                {
                    int start = textField.Start - 1;
                    result.Append(text, position, start - position);
                    string fieldType = "C2Field";
                    if (string.Compare(textField.Text, RT_CLOSE_TEXT, true) == 0)
                    {
                        fieldType = "C2RTClose";
                    }
                    else if (string.Compare(textField.Text, RT_OPEN_TEXT, true) == 0)
                    {
                        fieldType = "C2RTOpen";
                    }
                    result.AppendFormat("{{{0}/{1}}}", fieldType, textField.Name);
                    position = start + textField.Length;
                }
                result.Append(text, position, text.Length - position);
                return result.ToString();
            }
        }

        /// <summary>
        /// The field the caret is in or at the edge of, or null.
        /// </summary>
        public TextField FindActiveTextField()
        {
            int position = Selection.Start + 1;
            foreach (TextField field in TextFields)
            {
                if (position >= field.Start && position <= field.Start + field.Length)
                {
                    return field;
                }
            }
            return null;
        }

        /// <summary>
        /// Inserts a placeholder command's placeholder at the caret, as a field holding a copy of the
        /// prototype. Other commands are not for this view.
        /// </summary>
        public void ProcessCommand(object sender, ICmd cmd)
        {
            CCmdInsertPlaceholder insertCmd = cmd as CCmdInsertPlaceholder;
            if (insertCmd == null)
            {
                return;
            }
            IPlaceholderDesc placeholder = insertCmd.PlaceholderDescPrototype.Clone();
            TextField field = new TextField("{" + placeholder.DisplayName + "}");
            field.Name = CPlaceholderHelper.PlaceholderToBlob(placeholder);
            field.Editable = false;
            TextFields.Add(field);
            Focus();
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            m_dirtyIndicator.IsDirty = true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                CommandDispatcherType = string.Empty;
                m_contextMenu.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}

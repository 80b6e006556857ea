// Stands in for TX Text Control's editor (TXTextControl.TextControl): a RichTextBox whose text fields are
// tracked through every edit, typing inside a read-only field is refused, Backspace or Delete at its edge
// removes it whole, and Load/Save read and write the text with its fields as RTF or plain text.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace TXTextControl
{
    /// <summary>
    /// A text editor holding text fields. Formatting is not kept: the RTF it saves holds the text and
    /// the fields.
    /// </summary>
    public partial class TextControl : RichTextBox
    {
        private static readonly Color FIELD_COLOR = Color.FromArgb(0, 0, 160);

        private readonly TextFieldCollection m_fields;
        private readonly Selection m_selection;
        private readonly PageMargins m_pageMargins = new PageMargins();
        private string m_lastText = string.Empty;
        private bool m_suspendTracking;
        private int m_lastInputPosition = -1;

        public event EventHandler InputPositionChanged;

        public TextControl()
        {
            m_fields = new TextFieldCollection(this);
            m_selection = new Selection(this);
            DetectUrls = false;
        }

        public TextFieldCollection TextFields
        {
            get { return m_fields; }
        }

        public Selection Selection
        {
            get { return m_selection; }
        }

        public PageMargins PageMargins
        {
            get { return m_pageMargins; }
        }

        public ViewMode ViewMode { get; set; }

        public new BorderStyle BorderStyle
        {
            get { return base.BorderStyle == System.Windows.Forms.BorderStyle.None ? BorderStyle.None : BorderStyle.FixedSingle; }
            set { base.BorderStyle = value == BorderStyle.None ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.FixedSingle; }
        }

        public new ScrollBars ScrollBars
        {
            get
            {
                switch (base.ScrollBars)
                {
                    case RichTextBoxScrollBars.Vertical:
                    case RichTextBoxScrollBars.ForcedVertical:
                        return ScrollBars.Vertical;
                    case RichTextBoxScrollBars.Horizontal:
                    case RichTextBoxScrollBars.ForcedHorizontal:
                        return ScrollBars.Horizontal;
                    case RichTextBoxScrollBars.None:
                        return ScrollBars.None;
                    default:
                        return ScrollBars.Both;
                }
            }
            set
            {
                switch (value)
                {
                    case ScrollBars.Vertical:
                        base.ScrollBars = RichTextBoxScrollBars.Vertical;
                        break;
                    case ScrollBars.Horizontal:
                        base.ScrollBars = RichTextBoxScrollBars.Horizontal;
                        break;
                    case ScrollBars.None:
                        base.ScrollBars = RichTextBoxScrollBars.None;
                        break;
                    default:
                        base.ScrollBars = RichTextBoxScrollBars.Both;
                        break;
                }
            }
        }

        /// <summary>
        /// The text with each line break as "\r\n", as TX Text Control gives it; its positions, as
        /// TextLength, count a line break as one character.
        /// </summary>
        public override string Text
        {
            get { return base.Text.Replace("\n", "\r\n"); }
        }

        public override int TextLength
        {
            get { return base.Text.Length; }
        }

        /// <summary>
        /// The text as the positions count it.
        /// </summary>
        internal string PositionText
        {
            get { return base.Text; }
        }

        /// <summary>
        /// Replaces the text and fields with the document given.
        /// </summary>
        public void Load(string data, StringStreamType type)
        {
            List<TextField> fields = new List<TextField>();
            string text = type == StringStreamType.RichTextFormat ? CRtf.Read(data ?? string.Empty, fields) : (data ?? string.Empty);
            m_suspendTracking = true;
            try
            {
                m_fields.Items.Clear();
                base.Text = text;
                m_lastText = base.Text;
                foreach (TextField field in fields)
                {
                    field.Owner = this;
                    m_fields.Items.Add(field);
                }
                PaintFields();
            }
            finally
            {
                m_suspendTracking = false;
            }
        }

        public void Save(out string data, StringStreamType type)
        {
            data = type == StringStreamType.RichTextFormat ? CRtf.Write(PositionText, m_fields.Items, Font) : Text;
        }

        /// <summary>
        /// Puts the field's text in place of the selection; fields the selection covered go.
        /// </summary>
        internal void InsertField(TextField field)
        {
            string fieldText = field.Text;
            int start = SelectionStart;
            SelectedText = fieldText;
            field.Owner = this;
            field.StartIndex = start;
            field.FieldLength = fieldText.Length;
            int index = 0;
            while (index < m_fields.Items.Count && m_fields.Items[index].StartIndex < start)
            {
                index++;
            }
            m_fields.Items.Insert(index, field);
            PaintFields();
            Select(start + fieldText.Length, 0);
        }

        internal void RemoveField(TextField field)
        {
            m_fields.Items.Remove(field);
            Select(field.StartIndex, field.FieldLength);
            SelectedText = string.Empty;
            field.Owner = null;
        }

        internal void ReplaceFieldText(TextField field, string text)
        {
            int start = field.StartIndex;
            m_fields.Items.Remove(field);
            Select(start, field.FieldLength);
            SelectedText = text;
            field.StartIndex = start;
            field.FieldLength = text.Length;
            m_fields.Items.Add(field);
            m_fields.Items.Sort(delegate(TextField a, TextField b) { return a.StartIndex.CompareTo(b.StartIndex); });
            PaintFields();
        }

        private TextField FindField(int start, int end, bool bInside)
        {
            foreach (TextField field in m_fields.Items)
            {
                int fieldEnd = field.StartIndex + field.FieldLength;
                if (bInside ? (start > field.StartIndex && start < fieldEnd) || (end > field.StartIndex && end < fieldEnd)
                            : start < fieldEnd && end > field.StartIndex)
                {
                    return field;
                }
            }
            return null;
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            if ((e.KeyCode == Keys.Back || e.KeyCode == Keys.Delete) && SelectionLength == 0)
            {
                int position = e.KeyCode == Keys.Back ? SelectionStart - 1 : SelectionStart;
                TextField field = FindField(position, position + 1, false);
                if (field != null && !field.Editable)
                {
                    RemoveField(field);
                    e.Handled = true;
                    e.SuppressKeyPress = true;
                    return;
                }
            }
            base.OnKeyDown(e);
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            TextField field = FindField(SelectionStart, SelectionStart + SelectionLength, true);
            if (field != null && !field.Editable && !char.IsControl(e.KeyChar))
            {
                e.Handled = true;
                return;
            }
            base.OnKeyPress(e);
        }

        /// <summary>
        /// Finds what changed from the caret (text after it is taken as kept), moves the fields after
        /// the change and drops those it cut into.
        /// </summary>
        protected override void OnTextChanged(EventArgs e)
        {
            if (!m_suspendTracking)
            {
                string text = base.Text;
                int suffix = Math.Min(text.Length - Math.Min(SelectionStart, text.Length), m_lastText.Length);
                if (string.CompareOrdinal(text, text.Length - suffix, m_lastText, m_lastText.Length - suffix, suffix) != 0)
                {
                    suffix = 0;
                    while (suffix < Math.Min(text.Length, m_lastText.Length) && text[text.Length - 1 - suffix] == m_lastText[m_lastText.Length - 1 - suffix])
                    {
                        suffix++;
                    }
                }
                int prefix = 0;
                int maxPrefix = Math.Min(text.Length, m_lastText.Length) - suffix;
                while (prefix < maxPrefix && text[prefix] == m_lastText[prefix])
                {
                    prefix++;
                }
                int oldEnd = m_lastText.Length - suffix;
                int delta = text.Length - m_lastText.Length;
                foreach (TextField field in new List<TextField>(m_fields.Items))
                {
                    if (field.StartIndex + field.FieldLength <= prefix)
                    {
                        continue;
                    }
                    if (field.StartIndex >= oldEnd)
                    {
                        field.StartIndex += delta;
                        continue;
                    }
                    m_fields.Items.Remove(field);
                    field.Owner = null;
                }
                m_lastText = text;
            }
            base.OnTextChanged(e);
        }

        /// <summary>
        /// Fields loaded before the control is shown get their colour once it shows; the rest of the
        /// text keeps the colours it was given.
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (Visible && m_fields.Count > 0)
            {
                PaintFields(true);
            }
        }

        protected override void OnSelectionChanged(EventArgs e)
        {
            base.OnSelectionChanged(e);
            if (SelectionStart != m_lastInputPosition)
            {
                m_lastInputPosition = SelectionStart;
                if (InputPositionChanged != null)
                {
                    InputPositionChanged(this, EventArgs.Empty);
                }
            }
            if (!m_suspendTracking)
            {
                UpdateActiveField();
            }
        }

        /// <summary>
        /// Shows the fields in their own colour, and unless bFieldsOnly the rest of the text in the
        /// control's; leaves the caret where it was.
        /// </summary>
        private void PaintFields(bool bFieldsOnly = false)
        {
            bool bSuspended = m_suspendTracking;
            m_suspendTracking = true;
            int start = SelectionStart;
            int length = SelectionLength;
            if (!bFieldsOnly)
            {
                Select(0, TextLength);
                ColorSelection(ForeColor);
            }
            foreach (TextField field in m_fields.Items)
            {
                Select(field.StartIndex, field.FieldLength);
                ColorSelection(FIELD_COLOR);
            }
            Select(start, length);
            ColorSelection(ForeColor);
            m_lastText = base.Text;
            m_suspendTracking = bSuspended;
        }

        /// <summary>
        /// Colours the selection. Mono's RichTextBox mixes up the runs of a wrapped line whose colour
        /// changes, and its next layout then loops for good joining the lines; so the lines are
        /// unwrapped while colours go on, and wrap again once the control is idle.
        /// </summary>
        internal void ColorSelection(Color color)
        {
            if (WordWrap && IsHandleCreated)
            {
                WordWrap = false;
                BeginInvoke((MethodInvoker)WrapAgain);
            }
            SelectionColor = color;
        }

        /// <summary>
        /// Wraps the lines again. A caret past the view's right edge while they were unwrapped scrolled
        /// the view sideways, which wrapping doesn't undo; moving the caret to its line's start brings
        /// the view back to the lines' first character.
        /// </summary>
        private void WrapAgain()
        {
            int start = SelectionStart;
            int length = SelectionLength;
            WordWrap = true;
            Select(GetFirstCharIndexOfCurrentLine(), 0);
            Select(start, length);
        }
    }
}

// Part of the TX Text Control stand-in: the input position, the field events, the selection's format, and
// saving and loading a part of the text (TXTextControl: InputPosition, TextFieldEventArgs, LoadSettings and
// the TextControl and Selection members the HTML source view calls).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace TXTextControl
{
    public delegate void TextFieldEventHandler(object sender, TextFieldEventArgs e);

    /// <summary>
    /// The field an event is about.
    /// </summary>
    public class TextFieldEventArgs : EventArgs
    {
        public TextFieldEventArgs(TextField textField)
        {
            TextField = textField;
        }

        public TextField TextField { get; private set; }
    }

    /// <summary>
    /// A caret position: a 0-based text position, or a point in twips of the control's client area
    /// (scrolling is already in the client area, so the stand-in's ScrollLocation is always 0,0).
    /// </summary>
    public class InputPosition
    {
        private readonly int m_textPosition = -1;
        private readonly Point m_location;

        public InputPosition(int textPosition)
        {
            m_textPosition = textPosition;
        }

        public InputPosition(Point location)
        {
            m_location = location;
        }

        public int TextPosition
        {
            get { return m_textPosition; }
        }

        internal int Resolve(TextControl control)
        {
            if (m_textPosition >= 0)
            {
                return Math.Min(m_textPosition, control.TextLength);
            }
            using (Graphics graphics = control.CreateGraphics())
            {
                Point pixels = new Point((int)(m_location.X * graphics.DpiX / 1440f), (int)(m_location.Y * graphics.DpiY / 1440f));
                return control.GetCharIndexFromPosition(pixels);
            }
        }
    }

    /// <summary>
    /// What a load takes in besides the text.
    /// </summary>
    public class LoadSettings
    {
        public bool LoadImages { get; set; }

        public bool LoadHypertextLinks { get; set; }
    }

    public partial class TextControl
    {
        private TextField m_activeField;

        public event TextFieldEventHandler TextFieldEntered;

        public event TextFieldEventHandler TextFieldLeft;

        public event TextFieldEventHandler TextFieldClicked;

        /// <summary>
        /// The built-in undo of the control; an editor with its own undo turns it off.
        /// </summary>
        public bool AllowUndo { get; set; } = true;

        public InputPosition InputPosition
        {
            get { return new InputPosition(SelectionStart); }
            set { Select(value.Resolve(this), 0); }
        }

        public Point ScrollLocation
        {
            get { return Point.Empty; }
        }

        public bool CanCopy
        {
            get { return SelectionLength > 0; }
        }

        public new bool CanPaste
        {
            get { return Clipboard.ContainsText(); }
        }

        /// <summary>
        /// Empties the document: text and fields.
        /// </summary>
        public void ResetContents()
        {
            Load(string.Empty, StringStreamType.PlainText);
        }

        /// <summary>
        /// Shows the fields again after their text was changed from outside.
        /// </summary>
        public void UpdateTextField()
        {
            PaintFields();
        }

        /// <summary>
        /// The text and fields of [start, start + length) as RTF or plain text.
        /// </summary>
        internal string SaveRange(int start, int length, StringStreamType type)
        {
            string text = PositionText.Substring(start, length);
            if (type == StringStreamType.PlainText)
            {
                return text;
            }
            List<TextField> fields = new List<TextField>();
            foreach (TextField field in m_fields.Items)
            {
                if (field.StartIndex >= start && field.StartIndex + field.FieldLength <= start + length)
                {
                    TextField copy = new TextField();
                    copy.Name = field.Name;
                    copy.Editable = field.Editable;
                    copy.StartIndex = field.StartIndex - start;
                    copy.FieldLength = field.FieldLength;
                    fields.Add(copy);
                }
            }
            return CRtf.Write(text, fields, Font);
        }

        /// <summary>
        /// Puts a document in place of the selection, its fields with it.
        /// </summary>
        internal void LoadAtSelection(string data, StringStreamType type)
        {
            List<TextField> fields = new List<TextField>();
            string text = type == StringStreamType.RichTextFormat ? CRtf.Read(data ?? string.Empty, fields) : (data ?? string.Empty);
            int start = SelectionStart;
            SelectedText = text;
            foreach (TextField field in fields)
            {
                field.Owner = this;
                field.StartIndex += start;
                m_fields.Items.Add(field);
            }
            m_fields.Items.Sort(delegate(TextField a, TextField b) { return a.StartIndex.CompareTo(b.StartIndex); });
            PaintFields();
            Select(start + text.Length, 0);
        }

        /// <summary>
        /// The field the caret is inside of, or null.
        /// </summary>
        private TextField FieldAtCaret()
        {
            int position = SelectionStart;
            foreach (TextField field in m_fields.Items)
            {
                if (position > field.StartIndex && position < field.StartIndex + field.FieldLength)
                {
                    return field;
                }
            }
            return null;
        }

        /// <summary>
        /// Raises TextFieldLeft and TextFieldEntered as the caret moves out of and into fields.
        /// </summary>
        private void UpdateActiveField()
        {
            TextField field = FieldAtCaret();
            if (field == m_activeField)
            {
                return;
            }
            TextField left = m_activeField;
            m_activeField = field;
            if (left != null && TextFieldLeft != null)
            {
                TextFieldLeft(this, new TextFieldEventArgs(left));
            }
            if (field != null && TextFieldEntered != null)
            {
                TextFieldEntered(this, new TextFieldEventArgs(field));
            }
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            TextField field = FieldAtCaret();
            if (field != null && TextFieldClicked != null)
            {
                TextFieldClicked(this, new TextFieldEventArgs(field));
            }
        }
    }

    public partial class TextField
    {
        public int ID { get; set; }

        /// <summary>
        /// Whether the caret stops once more just before and just after the field.
        /// </summary>
        public bool DoubledInputPosition { get; set; }

        /// <summary>
        /// Whether the field is shown marked while the caret is in it.
        /// </summary>
        public bool ShowActivated { get; set; }
    }

    public partial class TextFieldCollection
    {
        /// <summary>
        /// Removes the field; its text goes too unless bKeepText.
        /// </summary>
        public bool Remove(TextField field, bool bKeepText)
        {
            if (!bKeepText)
            {
                return Remove(field);
            }
            if (!m_fields.Remove(field))
            {
                return false;
            }
            field.Owner = null;
            m_owner.UpdateTextField();
            return true;
        }

        public void Clear(bool bKeepText)
        {
            foreach (TextField field in new List<TextField>(m_fields))
            {
                Remove(field, bKeepText);
            }
        }
    }

    public partial class Selection
    {
        public string FontName
        {
            get { return m_owner.SelectionFont != null ? m_owner.SelectionFont.Name : m_owner.Font.Name; }
            set { m_owner.SelectionFont = new Font(value, m_owner.SelectionFont != null ? m_owner.SelectionFont.Size : m_owner.Font.Size); }
        }

        /// <summary>
        /// In twips (20 a point).
        /// </summary>
        public int FontSize
        {
            get { return (int)((m_owner.SelectionFont != null ? m_owner.SelectionFont.SizeInPoints : m_owner.Font.SizeInPoints) * 20); }
            set { m_owner.SelectionFont = new Font(FontName, value / 20f); }
        }

        public Color ForeColor
        {
            get { return m_owner.SelectionColor; }
            set { m_owner.ColorSelection(value); }
        }

        public Color TextBackColor
        {
            get { return m_owner.SelectionBackColor; }
            set { m_owner.SelectionBackColor = value; }
        }

        public void Save(out string data, StringStreamType type)
        {
            data = m_owner.SaveRange(Start, Length, type);
        }

        public void Load(string data, StringStreamType type, LoadSettings settings)
        {
            m_owner.LoadAtSelection(data, type);
        }
    }
}

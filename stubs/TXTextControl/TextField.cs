// Stands in for TX Text Control's text fields (TXTextControl.TextField, TextFieldCollection): named runs
// of text that move with the text around them and, unless editable, can only be removed whole.
using System.Collections;
using System.Collections.Generic;

namespace TXTextControl
{
    /// <summary>
    /// A named run of a text control's text. Start is 1-based, as in TX Text Control.
    /// </summary>
    public partial class TextField
    {
        private string m_text = string.Empty;

        public TextField()
        {
        }

        public TextField(string text)
        {
            m_text = text ?? string.Empty;
        }

        internal TextControl Owner { get; set; }

        internal int StartIndex { get; set; }

        public int Start
        {
            get { return StartIndex + 1; }
        }

        public int Length
        {
            get { return Owner != null ? FieldLength : m_text.Length; }
        }

        public string Name { get; set; } = string.Empty;

        public bool Editable { get; set; } = true;

        public string Text
        {
            get { return Owner != null ? Owner.PositionText.Substring(StartIndex, Length) : m_text; }
            set
            {
                m_text = value ?? string.Empty;
                if (Owner != null)
                {
                    Owner.ReplaceFieldText(this, m_text);
                }
            }
        }

        internal int FieldLength { get; set; }
    }

    /// <summary>
    /// The fields of a text control, in text order. Add puts a field's text at the input position.
    /// </summary>
    public partial class TextFieldCollection : IEnumerable<TextField>
    {
        private readonly TextControl m_owner;
        private readonly List<TextField> m_fields = new List<TextField>();

        internal TextFieldCollection(TextControl owner)
        {
            m_owner = owner;
        }

        public int Count
        {
            get { return m_fields.Count; }
        }

        internal List<TextField> Items
        {
            get { return m_fields; }
        }

        public bool Add(TextField field)
        {
            m_owner.InsertField(field);
            return true;
        }

        /// <summary>
        /// Removes the field and its text.
        /// </summary>
        public bool Remove(TextField field)
        {
            if (!m_fields.Contains(field))
            {
                return false;
            }
            m_owner.RemoveField(field);
            return true;
        }

        public IEnumerator<TextField> GetEnumerator()
        {
            return new List<TextField>(m_fields).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}

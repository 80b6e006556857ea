using System.Collections.Generic;
using TXTextControl;

namespace C2HtmlEditor.Common.UndoManager
{
    /// <summary>
    /// Undo and redo for a text control whose own undo is off: a step is the document (text and fields,
    /// as RTF) and the caret, kept when PushOnUndoStack is called before or after an edit.
    /// </summary>
    public class CUndoManager
    {
        /// <summary>
        /// A kept state of the document.
        /// </summary>
        private class CStep
        {
            public string Rtf;
            public int Caret;
        }

        private readonly TextControl m_textControl;
        private readonly Stack<CStep> m_undo = new Stack<CStep>();
        private readonly Stack<CStep> m_redo = new Stack<CStep>();

        public CUndoManager(TextControl textControl)
        {
            m_textControl = textControl;
        }

        public bool CanUndo
        {
            get { return m_undo.Count > 0 && (m_undo.Count > 1 || m_undo.Peek().Rtf != Current().Rtf); }
        }

        public bool CanRedo
        {
            get { return m_redo.Count > 0; }
        }

        /// <summary>
        /// Keeps the document as it is now, unless it is what was kept last; a new step drops the
        /// steps undone before it.
        /// </summary>
        public void PushOnUndoStack()
        {
            CStep step = Current();
            if (m_undo.Count > 0 && m_undo.Peek().Rtf == step.Rtf)
            {
                return;
            }
            m_undo.Push(step);
            m_redo.Clear();
        }

        /// <summary>
        /// Goes back to the last kept state that differs from the document now.
        /// </summary>
        public void Undo()
        {
            CStep current = Current();
            while (m_undo.Count > 0 && m_undo.Peek().Rtf == current.Rtf)
            {
                m_undo.Pop();
            }
            if (m_undo.Count == 0)
            {
                return;
            }
            m_redo.Push(current);
            Restore(m_undo.Pop());
        }

        public void Redo()
        {
            if (m_redo.Count == 0)
            {
                return;
            }
            m_undo.Push(Current());
            Restore(m_redo.Pop());
        }

        public void Reset()
        {
            m_undo.Clear();
            m_redo.Clear();
        }

        private CStep Current()
        {
            CStep step = new CStep();
            m_textControl.Save(out step.Rtf, StringStreamType.RichTextFormat);
            step.Caret = m_textControl.Selection.Start;
            return step;
        }

        private void Restore(CStep step)
        {
            m_textControl.Load(step.Rtf, StringStreamType.RichTextFormat);
            m_textControl.Selection.Start = System.Math.Min(step.Caret, m_textControl.Text.Length);
            m_textControl.Selection.Length = 0;
        }
    }
}

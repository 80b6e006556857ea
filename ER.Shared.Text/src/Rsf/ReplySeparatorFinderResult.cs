namespace ER.Shared.Text.Rsf
{
    /// <summary>
    /// Where the quoted earlier message starts in the searched body; -1 when it holds none.
    /// </summary>
    public class ReplySeparatorFinderResult
    {
        private int m_iPosition;

        public ReplySeparatorFinderResult(int iPosition)
        {
            m_iPosition = iPosition;
        }

        public int Position
        {
            get { return m_iPosition; }
        }
    }
}

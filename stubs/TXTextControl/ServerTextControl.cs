// Stands in for TX Text Control's windowless text control (TXTextControl.ServerTextControl) with its
// FindOptions: the stand-in's text control, never shown, used to load plain text or RTF,
// find text, put text fields in and save the result.
namespace TXTextControl
{
    public enum FindOptions
    {
        NoMessageBox = 0x10,
        MatchCase = 0x4
    }

    /// <summary>
    /// A text control without a window; the licence key is not checked.
    /// </summary>
    public class ServerTextControl : TextControl
    {
        public ServerTextControl()
        {
        }

        public ServerTextControl(string licenseKey)
        {
        }

        public void Create()
        {
        }

        /// <summary>
        /// The 0-based position of the text's first occurrence from start on, case-insensitive
        /// unless MatchCase is given; -1 when there is none.
        /// </summary>
        public int Find(string text, int start, FindOptions options)
        {
            string content = PositionText;
            if (string.IsNullOrEmpty(text) || start < 0 || start >= content.Length)
            {
                return -1;
            }
            return content.IndexOf(text, start, (options & FindOptions.MatchCase) != 0 ? System.StringComparison.Ordinal : System.StringComparison.OrdinalIgnoreCase);
        }
    }
}

using System.Collections.Generic;

namespace ER.Shared.Text
{
    /// <summary>
    /// Finds keywords in a text.
    /// </summary>
    public interface IKeywordsSearcher
    {
        /// <summary>
        /// Every match, in order of start; none for null or empty text.
        /// </summary>
        IEnumerable<KeywordsSearcherResult> Proceed(string strText);
    }
}

/*
 * Searches and edits the text of an HTML fragment. It uses the fragment's entity-free form when
 * one exists and the raw value otherwise. Ranges found in the entity-free text are widened back to
 * raw positions before any content is removed.
 */
using ER.Shared.Html;

namespace ER.Engine.Processor.Text
{
    static class ExtensionsCHtmlFragmentText
    {
        public static CTextSearcherCategoryResult SearchPhrases(this CHtmlFragmentText fragment, CTextSearcherCategory searcher)
        {
            string str;

            CHtmlEntitiesRemoverResult result = fragment.PureText;
            if (result != null)
                str = result.PureText;
            else
                str = fragment.Value;

            // Null or empty text gives null rather than an empty result.
            if (string.IsNullOrEmpty(str))
                return null;

            return searcher.Proceed(str);
        }

        public static void RemoveFromHtml(this CHtmlFragmentText fragment, CTextRange range, global::Settings.Actions.ActionRemoveContentOptions options)
        {
            int iStartIndex = range.StartIndex;
            int iLength = range.Length;

            CHtmlEntitiesRemoverResult result = fragment.PureText;
            if (result != null)
            {
                int iCompressedSize;

                // Compressed characters inside the range lengthen it, and those before it shift
                // its start, so both values end up counting raw characters.
                iCompressedSize = result.CompressedCharsInRange(iStartIndex, iLength);
                iLength += iCompressedSize;

                iCompressedSize = result.CompressedCharsInRange(0, iStartIndex);
                iStartIndex += iCompressedSize;
            }

            fragment.Value = fragment.Value.RemoveSensitiveContent(iStartIndex, iLength, options);
        }
    }
}

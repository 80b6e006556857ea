/*
 * Removes, masks or replaces a range of a string according to the removal mode in the options. Any
 * other mode returns the text unchanged.
 */
using System.Collections.Generic;

namespace ER.Engine.Processor.Text
{
    static class ExtensionsString
    {
        public static string RemoveSensitiveContent(this string strText, int iStartIndex, int iLength, global::Settings.Actions.ActionRemoveContentOptions options)
        {
            // Only the length is clamped to the string's length; a start index plus length that
            // runs past the end still makes Remove or Substring throw.
            if (iLength > strText.Length)
                iLength = strText.Length;

            string strResult;

            switch (options.RemovalMode)
            {
                case global::Settings.Actions.ActionRemoveContentOptions.EnumRemovalMode.modeRemoveText:
                    {
                        // For 'a bad word' with start 2 and length 3, this leaves 'a  word' with
                        // both spaces.
                        strResult = strText.Remove(iStartIndex, iLength);
                        break;
                    }

                case global::Settings.Actions.ActionRemoveContentOptions.EnumRemovalMode.modeReplaceWithAsterix:
                    {
                        // A range of zero or one character is removed rather than masked.
                        if (iLength <= 1)
                        {
                            strResult = strText.Remove(iStartIndex, iLength);
                        }
                        else
                        {
                            string strPrefix = strText.Substring(0, iStartIndex);
                            string strSensitiveWord = strText.Substring(iStartIndex, iLength);
                            string strSuffix = strText.Substring(iStartIndex + iLength);
                            int iSensitiveWordLength = strSensitiveWord.Length;

                            // The first character stays and the rest become stars, so 'secret'
                            // turns into 's*****'.
                            strSensitiveWord = strSensitiveWord[0] + new string('*', iSensitiveWordLength - 1);

                            strResult = strPrefix + strSensitiveWord + strSuffix;
                        }

                        break;
                    }

                case global::Settings.Actions.ActionRemoveContentOptions.EnumRemovalMode.modeReplaceWithPhrase:
                    {
                        string strPrefix = strText.Substring(0, iStartIndex);
                        string strSuffix = strText.Substring(iStartIndex + iLength);

                        // With start 2, length 3 and the phrase '[x]', 'a bad word' becomes 'a [x]
                        // word'.
                        strResult = strPrefix + options.ReplacementPhrase + strSuffix;

                        break;
                    }

                default:
                    strResult = strText;
                    break;
            }

            return strResult;
        }
    }
}

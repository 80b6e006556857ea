/*
 * Decides whether a message matches a keyword filter. The filter's non-empty keywords become
 * wildcard regex keywords in one searcher, and Proceed runs it over the subject and then the body
 * as the filter's location flags allow, returning true at the first hit. The body is searched by
 * format: HTML fragment by fragment with style content skipped, RTF as extracted text, plain text
 * as is. Progress and matches are logged only at the high-detail level.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using ER.Engine.MessageModel;
using ER.Shared.Text;
using Settings.Filters;
using ER.Shared.Text.Rtf;
using ER.Shared.Html;
using Settings.Phrases;
using Common;


namespace ER.Engine.Processor.Text
{
    class CTextClassifierKeyword
    {
        /// <summary>
        /// Built once in the constructor with every keyword and reused for the subject, the body
        /// and each HTML fragment.
        /// </summary>
        private KeywordsSearcherRegex m_searcher;
        private EnumTextSearchLocation m_location;
        private IAgentLogFile m_logFile;
        /// <summary>
        /// Compared through Contains with default string equality, so only a tag name of exactly
        /// "style" in lowercase matches.
        /// </summary>
        private static string[] s_forbiddenTags = new string[] { "style" };

        /// <summary>
        /// Keywords with a null or empty value are dropped and every kept one matches following
        /// whitespace; a filter with no usable keywords still gets a searcher, over an empty list.
        /// </summary>
        public CTextClassifierKeyword(FilterFindKeyword filter)
        {
            m_location = filter.Location;
            var allKeywords = new List<CKeyword>();
            foreach (FilterFindKeyword.Keyword keyword in filter.Keywords)
            {
                if (!string.IsNullOrEmpty(keyword.Value))
                {
                    var keywordDesc = CKeyword.CreateRegexWildcardKeyword(keyword.Value, 0);
                    keywordDesc.MatchFollowingWhitespaces = true;
                    allKeywords.Add(keywordDesc);
                }
            }

            m_searcher = new KeywordsSearcherRegex(allKeywords);
        }
        /// <summary>
        /// Returns true as soon as a keyword is found in a searched location, and false when
        /// nothing matches or the flags select neither subject nor body. The log file passed here
        /// is stored in a field for LogDetails and stays set after the call.
        /// </summary>
        public bool Proceed(IMessageProperties message, IAgentLogFile logFile)
        {
            m_logFile = logFile;
            // Flipped by each fragment whose tag name is style, so text after one such tag is
            // skipped until the next one flips it back.
            bool forbiddenTag = false;

            LogDetails("finding searcher");

            // Location is a flag set, so both parts can be searched; the subject goes first and a
            // hit there skips the body.
            if ((m_location & EnumTextSearchLocation.locationSubject) != 0)
            {
                LogDetails("Searching in subject");
                var result = m_searcher.Proceed(message.Subject);
                if(result.Count() > 0)
                {
                    LogDetails(string.Format("Searching in subject - Found keywords in subject '{0}': '{1}'.", message.Subject, SearchResultToString(result)));
                    return true;
                }
                LogDetails("Searching in subject finished: not found.");
            }

            if ((m_location & EnumTextSearchLocation.locationBody) != 0)
            {
                LogDetails("Searching in body - format: " + message.Body.Format);
                IMessageBody body = message.Body;
                if (body == null)
                {
                    throw new ArgumentException("Message body is null.");
                }

                // A format not listed here gets no body search and ends at the not-found log.
                switch (message.Body.Format)
                {
                    case EnumMailFormat.HighlyFormatted:
                        string strHtmlBody = body.Text;
                        LogDetails("Searching in body - body has been read from message");
                        LogDetails("Searching in body - creating CHtmlStripper");
                        var stripper = new CHtmlStripper();
                        LogDetails("Searching in body - stripping");
                        stripper.Proceed(strHtmlBody);
                        
                        LogDetails("Searching in body - getting listTextFragments");
                        List<IPositionedTextFragment> listTextFragments = stripper.Result;
                        LogDetails("Searching in body - listTextFragments.Count: " + listTextFragments.Count.ToString());

                        // Only fragments that are CHtmlFragmentText are searched; style tag
                        // fragments are consumed by the toggle.
                        foreach(var clFrag in listTextFragments)
                        {
                            if (clFrag is CHtmlFragmentTag)
                            {
                                var tagFrag = clFrag as CHtmlFragmentTag;
                                if (s_forbiddenTags.Contains(tagFrag.TagName))
                                {
                                    forbiddenTag = !forbiddenTag;
                                    continue;
                                }
                            }

                            if(!forbiddenTag)
                            {
                                CHtmlFragmentText textFrag = clFrag as CHtmlFragmentText;
                                if(textFrag!=null)
                                {
                                    // The entity-decoded text is preferred when the fragment
                                    // produces one; otherwise the raw fragment value is searched.
                                    textFrag.GeneratePureTextRepresentation();
                                    string strFragmentText = textFrag.Value;
                                    CHtmlEntitiesRemoverResult resultPureText = textFrag.PureText;
                                    if (resultPureText!=null)
                                    {
                                        strFragmentText = resultPureText.PureText;
                                    }

                                    // Each fragment is searched on its own, so a keyword whose
                                    // text is split across two fragments is not found there; empty
                                    // fragments are skipped.
                                    if (strFragmentText.Length > 0)
                                    {
                                        var result = m_searcher.Proceed(strFragmentText);
                                        if (result.Count() > 0)
                                        {
                                            // Newlines become '|' so the log entry stays on one
                                            // line.
                                            LogDetails(string.Format("Searching in body finished: Found keywords in html fragment '{0}': '{1}'.", strFragmentText.Replace('\n', '|'), SearchResultToString(result)));
                                            return true;
                                        }
                                    }
                                }
                            }
                        }
                        break;
                    case EnumMailFormat.RichText:
                        LogDetails("Searching in body - creating CRtfProcessor");
                        // RTF is searched in the text extracted from the raw payload, not in
                        // body.Text.
                        CRtfProcessor rtfProc = new CRtfProcessor(body.Payload);
                        LogDetails("Searching in body - getting text body from CRtfProcessor");
                        string strText = rtfProc.GetText();
                        LogDetails("Searching in body - searching in text body");
                        var resultRtf = m_searcher.Proceed(strText);
                        if (resultRtf.Count() > 0)
                        {
                            LogDetails(string.Format("Searching in body finished: Found keywords in rtf body : '{0}'.", SearchResultToString(resultRtf)));
                            return true;
                        }
                        break;
                    case EnumMailFormat.PlainText:
                        LogDetails("Searching in body - searching in plain text body");
                        string strResText = body.Text;
                        var resultText = m_searcher.Proceed(strResText);
                        if (resultText.Count() > 0)
                        {
                            LogDetails(string.Format("Searching in body finished: Found keywords in text body : '{0}'.", SearchResultToString(resultText)));
                            return true;
                        }
                        break;
                }
               
                // Reached after any format's search ends without a hit.
                LogDetails("Searching in body finished: not found");
            }
            return false;
        }

        /// <summary>
        /// Joins the original values of the matched keywords with commas for logging, e.g.
        /// "cat,dog"; null or empty results give an empty string.
        /// </summary>
        string SearchResultToString( IEnumerable<KeywordsSearcherResult> result)
        {
            if (result == null || result.Count() <= 0)
                return "";
            StringBuilder sb = new StringBuilder();
            foreach(var searchRes in result)
            {
                if( sb.Length > 0)
                {
                    sb.Append(",");
                }
                sb.Append(searchRes.Keyword.OriginalValue);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Writes only when a log file is set and its level is exactly HighDetails, so at any other
        /// level every message is dropped.
        /// </summary>
        private void LogDetails(string textToLog)
        {
            if (m_logFile != null)
            {

                if (m_logFile.LogLevel == C2Common.LogFile.EnumC2LogFileLevel.HighDetails)
                {
                    m_logFile.LogInfoMessage(textToLog, C2Common.LogFile.EnumC2LogFileLevel.HighDetails);
                }
            }
        }
    }
}

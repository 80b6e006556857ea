/*
 * Removes keyword matches from a message's subject and body. Either constructor turns the
 * configured keywords into wildcard regex keywords and builds a subject searcher and a body
 * searcher, leaving one null when its location has no keywords. Proceed searches each location
 * that has a searcher, normalizes the matches into text ranges, cuts them out, writes the new
 * subject or a new body object into the message and raises the matching change event.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using ER.Engine.MessageModel;
using ER.Shared.Text;
using ER.Shared.Text.Rtf;
using ER.Shared.Html;
using System.IO;
using Settings.Actions;
using Settings.Phrases;
using Common;
using Settings.Filters;
using ER.Engine.Processor.Preprocessor;

namespace ER.Engine.Processor.Text
{
    class CTextRemoverKeyword
    {
        #region Text Fields
        /// <summary>
        /// Null when no keyword applies to that location; Proceed then leaves that location
        /// unchanged.
        /// </summary>
        private KeywordsSearcherRegex m_searcherSubject;
        private KeywordsSearcherRegex m_searcherBody;
        #endregion

        /// <summary>
        /// Raised with the new subject or body after it is written into the message; may be left
        /// null.
        /// </summary>
        public Action<string> EventSubjectChanged;
        public Action<ER.Engine.MessageModel.CBody> EventBodyChanged;
        public CTextRemoverKeyword(ActionRemoveKeyword action)
        {
           
            var allKeywordsSubject = new List<CKeyword>();
            // Keywords are split by their own location flags, so one with both flags is put in
            // both lists.
            BuildKeywordsList(action.Keywords.Where(x => 0 != (x.SearchLocation & EnumTextSearchLocation.locationSubject)), allKeywordsSubject);
            if(allKeywordsSubject.Count()>0)
            {
                m_searcherSubject = new KeywordsSearcherRegex(allKeywordsSubject);
            }

            var allKeywordsBody = new List<CKeyword>();
            BuildKeywordsList(action.Keywords.Where(x => 0 != (x.SearchLocation & EnumTextSearchLocation.locationBody)), allKeywordsBody);

            if(allKeywordsBody.Count()>0)
            {
                m_searcherBody = new KeywordsSearcherRegex(allKeywordsBody);
            }
        }

         /// <summary>
         /// For action keywords the descriptor's Trim flag decides whether following whitespace is
         /// matched too; unlike the other overload, empty keyword values are not skipped.
         /// </summary>
         protected void BuildKeywordsList(IEnumerable<KeywordDesc> enumDescriptors, List<CKeyword> listKeywords)
        {
            foreach(var item in enumDescriptors)
            {
                var builtDescriptor = CKeyword.CreateRegexWildcardKeyword(item.Keyword, 0);
                builtDescriptor.MatchFollowingWhitespaces = item.Trim;
                listKeywords.Add(builtDescriptor);
            }
        }
         /// <summary>
         /// Filter keywords skip null or empty values and always match following whitespace.
         /// </summary>
         protected void BuildKeywordsList(IEnumerable<FilterFindKeyword.Keyword> enumKeywords, List<CKeyword> listKeywords)
         {
             foreach (var keyword in enumKeywords)
             {
                 if (!string.IsNullOrEmpty(keyword.Value))
                 {
                     var keywordDesc = CKeyword.CreateRegexWildcardKeyword(keyword.Value, 0);
                     keywordDesc.MatchFollowingWhitespaces = true;
                     listKeywords.Add(keywordDesc);
                 }
             }
         }
         /// <summary>
         /// Uses only keywords flagged RemoveFromMessage, with one list for both locations chosen
         /// by the conditions' flags rather than per keyword. With no conditions or no flagged
         /// keywords, both searchers stay null and Proceed changes nothing.
         /// </summary>
         public CTextRemoverKeyword(CPreprocessorActionRemoveKeyword action)
         {
             var conditions = action.Conditions;
             if (conditions != null)
             {
                 // The query is deferred and runs again in BuildKeywordsList and in Count().
                 var keywords = conditions.Keywords.Where(x => x.RemoveFromMessage);                  
                 var allKeywords = new List<CKeyword>();
                 BuildKeywordsList(keywords, allKeywords);
                 // Counts the flagged keywords, not the built list, so flagged keywords that all
                 // have empty values still get searchers over an empty list.
                 if (keywords.Count() > 0)
                 {
                     // Each location the conditions search gets a searcher; with both set, the
                     // keywords are removed from the subject and the body.
                     if ((conditions.Location & EnumTextSearchLocation.locationSubject) != 0)
                     {
                         m_searcherSubject = new KeywordsSearcherRegex(allKeywords);
                     }
                     if ((conditions.Location & EnumTextSearchLocation.locationBody) != 0)
                     {
                         m_searcherBody = new KeywordsSearcherRegex(allKeywords);
                     }
                 }
             }
         }

        /// <summary>
        /// The subject is handled before the body, and each changes only when its searcher finds
        /// something; body formats outside the switch are left as they are.
        /// </summary>
        public void Proceed(CMessage message, IAgentLogFile logFile)
        {
            if (m_searcherSubject != null)
            {
                var searchResults = m_searcherSubject.Proceed(message.Subject);
                if (searchResults.Count() > 0)
                {
                    // Matches are normalized into ranges before being cut from the subject.
                    message.Subject = RemoveFromText(message.Subject, CTextSearcherResultNormalizer.Proceed(searchResults,logFile));
                    if (EventSubjectChanged != null)
                    {
                        EventSubjectChanged(message.Subject);
                    }
                }
            }

            if (m_searcherBody != null)
            {
                switch (message.Body.Format)
                {
                    case EnumMailFormat.PlainText:
                        string strMessageBody = message.Body.Text;
                        var searchResults = m_searcherBody.Proceed(strMessageBody);
                        if (searchResults.Count() > 0)
                        {
                            var resultTextAfterRemove = RemoveFromText(strMessageBody, CTextSearcherResultNormalizer.Proceed(searchResults,logFile));
                            // The new plain-text body is built with Unicode encoding and assigned
                            // through BodyEx.
                            var cBody = new CBody(resultTextAfterRemove, EnumMailFormat.PlainText, System.Text.Encoding.Unicode);
                            message.BodyEx = cBody;
                            if (EventBodyChanged != null) EventBodyChanged(cBody);
                        }
                        break;
                    case EnumMailFormat.HighlyFormatted:
                        string strHtml = message.Body.Text;
                        // HTML is searched in the processor's extracted text, so the ranges index
                        // that text and are removed through the same processor, which then
                        // rebuilds the HTML.
                        CHtmlProcessor processor = new CHtmlProcessor();
                        processor.PutHtml(strHtml, true);
                        string strText = processor.GetText();

                        var searchResultsHtml = m_searcherBody.Proceed(strText);
                        if (searchResultsHtml.Count() > 0)
                        {

                            List<CTextRange> listMatches = CTextSearcherResultNormalizer.Proceed(searchResultsHtml,logFile).ToList();
                            foreach (CTextRange range in listMatches)
                            {
                                // Ranges are applied in the order the normalizer returns them;
                                // each removal changes the text that later ranges index into.
                                processor.RemoveText(range.StartIndex, range.Length, true);
                            }


                            string strModifiedHtml = processor.GetHtml();
                            var cBody = new CBody(strModifiedHtml, EnumMailFormat.HighlyFormatted, System.Text.Encoding.Unicode);
                            message.BodyEx = cBody;
                            if (EventBodyChanged != null) EventBodyChanged(cBody);
                        }
                        break;
                    case EnumMailFormat.RichText:
                        // RTF text is extracted from the raw payload; its ranges are removed
                        // through the same processor, which then writes the RTF stream.
                        CRtfProcessor rtfProc = new CRtfProcessor(message.Body.Payload);
                        string strBodyText = rtfProc.GetText();
                        var searchResultsBodyRtf = m_searcherBody.Proceed(strBodyText);
                        if (searchResultsBodyRtf.Count() > 0)
                        {
                            List<CTextRange> listMatches = CTextSearcherResultNormalizer.Proceed(searchResultsBodyRtf, logFile).ToList();

                            foreach (CTextRange range in listMatches)
                            {
                                rtfProc.RemoveText(range.StartIndex, range.Length);
                            }

                            // The new body and the change event both run while the stream is open;
                            // it is disposed after the handlers return.
                            using (Stream streamRtf = rtfProc.GetRtfStream())
                            {
                                var cBody = new CBody(streamRtf,rtfProc.Encoding ,EnumMailFormat.RichText);
                                message.BodyEx = cBody;

                                if (EventBodyChanged != null) EventBodyChanged(cBody);
                            }
                        }
                        break;

                }
            }
        }

        /// <summary>
        /// Removes each range in turn from the already shortened string: ranges (1,2) then (3,1)
        /// turn "abcdef" into "adef" and then "ade". A range past the end makes String.Remove throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        private string RemoveFromText(string strText, IEnumerable<CTextRange> ranges)
        {
            foreach (CTextRange range in ranges)
            {
                int startIndex = range.StartIndex;
                int length = range.Length;
                strText = strText.Remove(startIndex, length);
            }
            return strText;
        }
    }


}

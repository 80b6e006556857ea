/*
 * Applies a remove-content action to a message. It scores the subject and body against phrase
 * categories, picks the active categories whose combined score reaches their minimum, and deletes
 * or masks the matched text. Proceed resets the NewSubject and NewBody outputs, then hands off to
 * an HTML, RTF or plain-text path depending on the body format. Each path searches with the shared
 * CTextSearcherCategory and merges overlapping matches through CTextSearcherResultNormalizer. It
 * writes the edited subject straight onto the message and publishes a rebuilt body through both
 * message.BodyEx and NewBody. Every Proceed call overwrites both outputs, so read them before
 * processing the next message.
 */
using ER.Engine.MessageModel;
using ER.Shared.Html;
using ER.Shared.Text;
using ER.Shared.Text.Rtf;
using Settings.Actions;
using Settings.Phrases;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace ER.Engine.Processor.Text
{
   internal class CTextRemoverSensitiveContent
   {
      #region Fields

      /// <summary>
      /// Built once in the constructor and reused for every message, so the searchers it creates
      /// lazily on first use persist across Proceed calls.
      /// </summary>
      CTextSearcherCategory m_searcher;
      /// <summary>
      /// Stays empty unless the subject was edited during the last Proceed call, in which case it
      /// holds the edited subject.
      /// </summary>
      string m_strNewSubject = string.Empty;
      /// <summary>
      /// Stays null unless the last Proceed call rebuilt the body; the same object is assigned to
      /// message.BodyEx.
      /// </summary>
      CBody m_newBody = null;

      #endregion

      #region Constructor

      public CTextRemoverSensitiveContent( global::Settings.Phrases.PhrasesDatabase phrasesDatabase)
      {
         m_searcher = new CTextSearcherCategory(phrasesDatabase);
      }

      #endregion

      #region Properties
      public string NewSubject { get { return m_strNewSubject; } }
      internal ER.Engine.MessageModel.CBody NewBody { get { return m_newBody; } }
      #endregion

      #region Methods
      /**
      * Proceed the phrases removing action.
      */
      private string RemoveFromText(string strText, IEnumerable<CTextRange> ranges,  ActionRemoveContentOptions options)
      {
         // Ranges are applied in the order given. The normalizer returns them by descending start,
         // so each edit lies to the right of those still pending, and their start indices stay
         // valid even when a replacement changes the text length.
         foreach (CTextRange r in ranges)
         {
            int iStart = r.StartIndex;
            int iLength =  r.Length;
            strText = ExtensionsString.RemoveSensitiveContent(strText, iStart, iLength, options);
         }
         return strText;
      }

      /// <summary>
      /// A body format other than the three handled ones leaves the message untouched and both
      /// outputs at their reset values.
      /// </summary>
      public void Proceed(global::Settings.Actions.ActionRemoveContent action, CMessage message, global::Common.IAgentLogFile logFile)
      {
         // Reset first so that results from a previous message never leak into this one.
         m_strNewSubject = string.Empty;
         m_newBody = null;

         switch (message.Body.Format)
         {
            case global::Common.EnumMailFormat.HighlyFormatted: ProceedHtml(action, message, logFile); break;
            case global::Common.EnumMailFormat.RichText: ProceedRtf(action, message, logFile); break;
            case global::Common.EnumMailFormat.PlainText: ProceedText(action, message, logFile); break;
         }
      }

      /// <summary>
      /// Searches each HTML text fragment on its own, so match indices are relative to that
      /// fragment and removals can happen inside it without touching markup. The subject is
      /// searched as plain text, and fragment results are also merged into one total that is used
      /// only for scoring.
      /// </summary>
      private void ProceedHtml(global::Settings.Actions.ActionRemoveContent action, CMessage message, global::Common.IAgentLogFile logFile)
      {
         CTextSearcherCategoryResult subjectSearcherResult = m_searcher.Proceed(message.Subject);

         if (logFile.LogLevel == C2Common.LogFile.EnumC2LogFileLevel.eDebug)
         {
            logFile.LogInfoMessage(string.Format("Category matches in subject '{0}'.", message.Subject));
            logFile.LogInfoMulitiline(subjectSearcherResult.ToString(), C2Common.LogFile.EnumC2LogFileLevel.eDebug);
         }
         Dictionary<CHtmlFragmentText, CTextSearcherCategoryResult> htmlSearcherResultset = new Dictionary<CHtmlFragmentText, CTextSearcherCategoryResult>();

         CTextSearcherCategoryResult totalBodyHtmlResult = new CTextSearcherCategoryResult();

         string strBody = message.Body.Text;

         // Searching text in Html
         CHtmlStripper htmlStripper = new CHtmlStripper();
         // The stripper splits the HTML into positioned fragments; only CHtmlFragmentText ones are
         // searched, and the rest are kept so the document can be reassembled later.
         htmlStripper.Proceed(strBody);
         List<IPositionedTextFragment> res = htmlStripper.Result;

         foreach (IPositionedTextFragment f in res)
         {
            CHtmlFragmentText htmlFragment = f as CHtmlFragmentText;
            if (htmlFragment != null)
            {
               htmlFragment.GeneratePureTextRepresentation();
               CTextSearcherCategoryResult htmlResult = htmlFragment.SearchPhrases(m_searcher);
               // Fragments with no matches are not stored, so the removal loop below visits only
               // fragments that matched.
               if (htmlResult != null && htmlResult.Empty == false)
               {
                  htmlSearcherResultset.Add(htmlFragment, htmlResult);
                  totalBodyHtmlResult.Add(htmlResult);
                  if (logFile.LogLevel == C2Common.LogFile.EnumC2LogFileLevel.eDebug)
                  {
                     logFile.LogInfoMessage(string.Format( "Category matches in HTML fragment: '{0}'", htmlFragment.Value.Replace("\n", "|")));
                     logFile.LogInfoMulitiline(totalBodyHtmlResult.ToString(), C2Common.LogFile.EnumC2LogFileLevel.eDebug);
                  }
               }
            }
         }

         // Build categories list which should be removed - Body

         List<string> categoryToRemove = new List<string>();

         // A category is classified when it is active and its subject and body scores together
         // reach MinimalScore. For example, subject 2 plus body 3 against a minimum of 5 is
         // classified, while against a minimum of 6 it is not.
         foreach (var kvp in action.Phrases)
         {
            ContentCategoryDesc desc = kvp.Value;
            if (desc.Active)
            {
               int iSubjectCategoryScore = subjectSearcherResult.GetCategoryScore(desc.CategoryName);
               int iBodyCategoryScore = totalBodyHtmlResult.GetCategoryScore(desc.CategoryName);

               if (iSubjectCategoryScore + iBodyCategoryScore >= kvp.Value.MinimalScore)
               {
                  logFile.LogInfoMessage(string.Format("Category {0}/{1} classified: subject score {2}, body html score {3}", desc.CategoryName, kvp.Value.MinimalScore, iSubjectCategoryScore, iBodyCategoryScore), C2Common.LogFile.EnumC2LogFileLevel.eDebug);
                  categoryToRemove.Add(desc.CategoryName);
               }
               else
               {
                  logFile.LogInfoMessage(string.Format("Category {0}/{1} not classified: subject score {2}, body html score {3}", desc.CategoryName, kvp.Value.MinimalScore, iSubjectCategoryScore, iBodyCategoryScore), C2Common.LogFile.EnumC2LogFileLevel.eDebug);
               }
            }
         }

         // Only items of classified categories are removed; subject matches belonging to other
         // categories are left in place.
         IEnumerable<CTextSearcherCategoryResultItem> results = subjectSearcherResult.GetItemsOfCategories(categoryToRemove);
         if (results.Count() > 0)
         {
            message.Subject = RemoveFromText(message.Subject, CTextSearcherResultNormalizer.Proceed(results.Cast<KeywordsSearcherResult>(), logFile), action.Options);
            m_strNewSubject = message.Subject;
         }

         bool bChange = false;

         // Each stored fragment is edited in place using its own normalized ranges, whose indices
         // refer to that fragment's text.
         foreach (var kvp in htmlSearcherResultset)
         {
            try
            {
               CTextSearcherCategoryResult x = kvp.Value;
               results = x.GetItemsOfCategories(categoryToRemove);
               if (results.Count() > 0)
               {
                  IEnumerable<CTextRange> normalizedResult = CTextSearcherResultNormalizer.Proceed(results.Cast<KeywordsSearcherResult>(), logFile);
                  CHtmlFragmentText htmlFragment = kvp.Key;
                  foreach (CTextRange r in normalizedResult)
                  {
                     ExtensionsCHtmlFragmentText.RemoveFromHtml(htmlFragment, r, action.Options);
                     bChange = true;
                  }
               }
            }
            catch (Exception e)
            {
               // A failure in one fragment is logged and the loop continues, so the remaining
               // fragments are still edited; the null check on the key keeps the log call from
               // failing too.
               string strVal = "";
               if (kvp.Key != null)
               {
                  strVal = kvp.Key.Value;
               }
               logFile.LogErrorMessage(string.Format("Failed to remove classified content from text fragment. Error: '{0}'. Text: '{1}'", e.Message, strVal));
            }
         }

         // The body is rebuilt only when at least one range was removed; otherwise BodyEx and
         // NewBody are left untouched.
         if (bChange)
         {
            StringBuilder builder = new StringBuilder();
            // Concatenates every fragment, markup included, in original order. The edited text
            // fragments are the same objects taken from res, so their current values go into the
            // new HTML.
            foreach (IPositionedTextFragment ptf in res)
            {
               builder.Append(ptf.Value);
            }
            string strNewHtml = builder.ToString();
            // The rebuilt HTML body is stored with Unicode encoding.
            m_newBody = new CBody( strNewHtml, global::Common.EnumMailFormat.HighlyFormatted, Encoding.Unicode);
            message.BodyEx = m_newBody;
         }
      }

      /// <summary>
      /// Searches the plain text extracted from the RTF payload, so match indices refer to that
      /// extracted text. Edits are sent to the same CRtfProcessor instance that produced the text.
      /// </summary>
      private void ProceedRtf(global::Settings.Actions.ActionRemoveContent action, CMessage message, global::Common.IAgentLogFile logFile)
      {
         CRtfProcessor p = new CRtfProcessor(message.Body.Payload);

         string strBody = p.GetText();
         CTextSearcherCategoryResult subjectSearcherResult = m_searcher.Proceed(message.Subject);
         CTextSearcherCategoryResult bodySearcherResult   = m_searcher.Proceed(strBody);

         if (logFile.LogLevel == C2Common.LogFile.EnumC2LogFileLevel.eDebug)
         {
            logFile.LogInfoMessage(string.Format("Category matches in subject '{0}'.", message.Subject));
            logFile.LogInfoMulitiline(subjectSearcherResult.ToString(), C2Common.LogFile.EnumC2LogFileLevel.eDebug);
            logFile.LogInfoMessage("Category matches in body.");
            logFile.LogInfoMulitiline(bodySearcherResult.ToString(), C2Common.LogFile.EnumC2LogFileLevel.eDebug);
         }
         // Build categories list which should be removed - Body
         List<string> categoryToRemove = new List<string>();

         foreach (var kvp in action.Phrases)
         {
            ContentCategoryDesc desc = kvp.Value;
            if (desc.Active)
            {
               int iSubjectCategoryScore = subjectSearcherResult.GetCategoryScore(desc.CategoryName);
               int iBodyCategoryScore = bodySearcherResult.GetCategoryScore(desc.CategoryName);

               if (iSubjectCategoryScore + iBodyCategoryScore >= kvp.Value.MinimalScore)
               {
                  logFile.LogInfoMessage(string.Format("Category {0}/{1} classified: subject score {2}, body rtf score {3}", desc.CategoryName, kvp.Value.MinimalScore, iSubjectCategoryScore, iBodyCategoryScore), C2Common.LogFile.EnumC2LogFileLevel.eDebug);
                  categoryToRemove.Add(desc.CategoryName);
               }
               else
               {
                  logFile.LogInfoMessage(string.Format("Category {0}/{1} not classified: subject score {2}, body rtf score {3}", desc.CategoryName, kvp.Value.MinimalScore, iSubjectCategoryScore, iBodyCategoryScore), C2Common.LogFile.EnumC2LogFileLevel.eDebug);
               }
            }
         }

         IEnumerable<CTextSearcherCategoryResultItem> subjectResults = subjectSearcherResult.GetItemsOfCategories(categoryToRemove);
         IEnumerable<CTextSearcherCategoryResultItem> bodyResults = bodySearcherResult.GetItemsOfCategories(categoryToRemove);

         // Returns early, leaving both outputs at their reset values, when no item of a classified
         // category occurs in either the subject or the body.
         if (subjectResults.Count() < 1 && bodyResults.Count() < 1)
         {
            return; // Nothing to process
         }

         IEnumerable<CTextRange> normalizedResultSubject = CTextSearcherResultNormalizer.Proceed(subjectResults.Cast<KeywordsSearcherResult>(), logFile);

         // The subject is edited only when normalization yields ranges; a body-only match leaves
         // the subject and NewSubject unchanged.
         if (normalizedResultSubject.Count() > 0)  // Subject
         {
            message.Subject = RemoveFromText(message.Subject, CTextSearcherResultNormalizer.Proceed(subjectResults.Cast<KeywordsSearcherResult>(), logFile), action.Options);
            m_strNewSubject = message.Subject;
         }

         IEnumerable<CTextRange> normalizedResultRtfBody = CTextSearcherResultNormalizer.Proceed( bodyResults.Cast<KeywordsSearcherResult>(), logFile);

         if (normalizedResultRtfBody.Count() > 0) // Rtf body
         {
            foreach (CTextRange r in normalizedResultRtfBody)
            {
               int iStart = r.StartIndex;
               int iLength = r.Length;

               // RemovalMode selects asterisks or a fixed replacement phrase; any other mode
               // deletes the range outright.
               switch (action.Options.RemovalMode)
               {
                  case global::Settings.Actions.ActionRemoveContentOptions.EnumRemovalMode.modeReplaceWithAsterix:
                     p.ReplaceWithAsteriks(iStart, iLength);
                     break;

                  case global::Settings.Actions.ActionRemoveContentOptions.EnumRemovalMode.modeReplaceWithPhrase: 
                     p.ReplaceWithText(iStart, iLength, action.Options.ReplacementPhrase);
                     break;

                  default:
                     p.RemoveText(iStart, iLength);
                     break;
               }
            }
            // The stream is disposed as soon as the using block ends, so the new body is built
            // from it inside the block.
            using (System.IO.Stream s = p.GetRtfStream())
            {
               m_newBody = new CBody(s, p.Encoding, global::Common.EnumMailFormat.RichText);
               message.BodyEx = m_newBody;
            }
         }
      }

      /// <summary>
      /// Follows the same flow as the RTF path but works on the raw body text; the edited text
      /// becomes a new plain-text body with Unicode encoding.
      /// </summary>
      private void ProceedText(global::Settings.Actions.ActionRemoveContent action, CMessage message, global::Common.IAgentLogFile logFile)
      {
         CTextSearcherCategoryResult subjectSearcherResult = m_searcher.Proceed(message.Subject);
         CTextSearcherCategoryResult bodySearcherResult = m_searcher.Proceed(message.Body.Text);

         if (logFile.LogLevel == C2Common.LogFile.EnumC2LogFileLevel.eDebug)
         {
            logFile.LogInfoMessage(string.Format("Category matches in subject '{0}'.", message.Subject));
            logFile.LogInfoMulitiline(subjectSearcherResult.ToString(), C2Common.LogFile.EnumC2LogFileLevel.eDebug);
            logFile.LogInfoMessage("Category matches in body.");
            logFile.LogInfoMulitiline(bodySearcherResult.ToString(), C2Common.LogFile.EnumC2LogFileLevel.eDebug);
         }
         // Build categories list which should be removed - Body
         List<string> categoryToRemove = new List<string>();
         
         foreach (var kvp in action.Phrases)
         {
            ContentCategoryDesc desc = kvp.Value;
            if (desc.Active)
            {
               int iSubjectCategoryScore = subjectSearcherResult.GetCategoryScore(desc.CategoryName);
               int iBodyCategoryScore = bodySearcherResult.GetCategoryScore(desc.CategoryName);

               if (iSubjectCategoryScore + iBodyCategoryScore >= kvp.Value.MinimalScore)
               {
                  logFile.LogInfoMessage(string.Format("Category {0}/{1} classified: subject score {2}, body text score {3}", desc.CategoryName, kvp.Value.MinimalScore, iSubjectCategoryScore, iBodyCategoryScore), C2Common.LogFile.EnumC2LogFileLevel.eDebug);
                  categoryToRemove.Add(desc.CategoryName);
               }
               else
               {
                  logFile.LogInfoMessage(string.Format("Category {0}/{1} not classified: subject score {2}, body text score {3}", desc.CategoryName, kvp.Value.MinimalScore, iSubjectCategoryScore, iBodyCategoryScore), C2Common.LogFile.EnumC2LogFileLevel.eDebug);
               }
            }
         }

         // Search in subject
         IEnumerable<CTextSearcherCategoryResultItem> subjectResults = subjectSearcherResult.GetItemsOfCategories(categoryToRemove);
         // Search in body
         IEnumerable<CTextSearcherCategoryResultItem> bodyResults = bodySearcherResult.GetItemsOfCategories(categoryToRemove);

         // Nothing classified was found in either place, so the message and both outputs stay as
         // they are.
         if (subjectResults.Count() < 1 && bodyResults.Count() < 1)
         {
            return; // Nothing to process
         }

         IEnumerable<CTextRange> normalizedResultSubject = CTextSearcherResultNormalizer.Proceed(subjectResults.Cast<KeywordsSearcherResult>(), logFile);

         if (normalizedResultSubject.Count() > 0)  // Subject
         {
            message.Subject = RemoveFromText(message.Subject, CTextSearcherResultNormalizer.Proceed(subjectResults.Cast<KeywordsSearcherResult>(), logFile), action.Options);
            m_strNewSubject = message.Subject;
         }


         IEnumerable<CTextRange> normalizedResultBody = CTextSearcherResultNormalizer.Proceed(bodyResults.Cast<KeywordsSearcherResult>(), logFile);

         // The body is replaced only when its normalized ranges are non-empty; otherwise NewBody
         // stays null even if the subject was edited.
         if (normalizedResultBody.Count() > 0) // Body
         {
            string strNewText = RemoveFromText(message.Body.Text, CTextSearcherResultNormalizer.Proceed(bodyResults.Cast<KeywordsSearcherResult>(), logFile), action.Options);
            m_newBody = new CBody(strNewText, global::Common.EnumMailFormat.PlainText, Encoding.Unicode);
            message.BodyEx = m_newBody;
         }
      }
      #endregion
   }
}

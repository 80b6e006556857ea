/*
 * Finds phrase matches in a string and groups them by phrase category, weighting each match with
 * its phrase's weight. The constructor sorts the phrases of a PhrasesDatabase into three keyword
 * containers according to phrase type, so the phrase set is fixed once construction ends. The
 * searchers over those containers are built on the first Proceed call and then reused. Proceed
 * runs the Fa, regex and algorithm searches in that order and collects every hit into a single
 * CTextSearcherCategoryResult.
 */
using ER.Shared.Html;
using ER.Shared.Text;
using Settings.Phrases;
using System;
using System.Collections.Generic;
using System.Linq;


namespace ER.Engine.Processor.Text
{
   internal class CTextSearcherCategory
   {
      #region Fields

      private CKeywordsContainer m_keywordsFa = new CKeywordsContainer();
      private CKeywordsContainer m_keywordsRegex = new CKeywordsContainer();
      private CKeywordsContainer m_keywordsAlgorithms = new CKeywordsContainer();

      /// <summary>
      /// Searchers stay null until the first Proceed call builds them from the matching container.
      /// </summary>
      private KeywordsSearcherFa2 m_searcherFa = null;
      private KeywordsSearcherRegex m_searcherRegex = null;
      private Dictionary<string, IKeywordsSearcher> m_searcherAlgorithms = null;

      #endregion

      #region Constructor

      /// <summary>
      /// Phrases whose type matches none of the four cases are ignored.
      /// </summary>
      public CTextSearcherCategory(global::Settings.Phrases.PhrasesDatabase settings)
      {
         foreach (global::Settings.Phrases.PhrasesContainer container in settings)
         {
            string strContainerName = container.Name;
            foreach (global::Settings.Phrases.Phrase phrase in container.Phrases)
            {
               switch (phrase.Type)
               {
                  case global::Settings.Phrases.EnumPhraseType.phraseWildcard:
                     // Both plain phrase types share one container; the last argument says
                     // whether wildcards are parsed.
                     m_keywordsFa.Add(phrase, true, true);
                     break;
                  case global::Settings.Phrases.EnumPhraseType.phraseRegex:
                     m_keywordsRegex.Add(phrase, false, false);
                     break;
                  case global::Settings.Phrases.EnumPhraseType.phraseExact:
                     m_keywordsFa.Add(phrase, true, false);
                     break;
                  case global::Settings.Phrases.EnumPhraseType.phraseAlgorithm:
                     m_keywordsAlgorithms.Add(phrase, false, false);
                     break;
               }
            }
         }
      }
      #endregion
      
      #region Methods

      /// <summary>
      /// Null, empty, or text made only of spaces, carriage returns and line feeds gives an empty
      /// result without running any searcher. Tabs are not trimmed, so text made only of tabs is
      /// still searched.
      /// </summary>
      public CTextSearcherCategoryResult Proceed(string strText)
      {
         CTextSearcherCategoryResult resultset = new CTextSearcherCategoryResult();
         if (string.IsNullOrEmpty(strText))
         {
            return resultset;
         }
         if (string.IsNullOrEmpty(strText.Trim(' ', '\r', '\n')))
         {
            return resultset;
         }

         // Search for phrases
         SearchFa(strText, resultset);
         SearchRegex(strText, resultset);
         SearchAlgorithm(strText, resultset);

         return resultset;
      }

      private void SearchRegex(string strText, CTextSearcherCategoryResult resultset)
      {
         if (m_searcherRegex == null)
         {
            m_searcherRegex = new KeywordsSearcherRegex(m_keywordsRegex);
         }

         IEnumerable<KeywordsSearcherResult> results = m_searcherRegex.Proceed(strText);
         // A keyword can belong to several phrases, and each of them adds its own item under its
         // own category and weight. One hit can therefore score in more than one category, or more
         // than once in the same category.
         foreach (KeywordsSearcherResult result in results)
         {
            CKeyword keyword = result.Keyword;
            IEnumerable<Phrase> phrases = m_keywordsRegex.FindFoundPhrases(keyword);
            if (phrases != null && phrases.Count() > 0)
            {
               foreach (Phrase phrase in phrases)
               {
                  resultset.Add(phrase.Category, new CTextSearcherCategoryResultItem(result, phrase.Weight));
               }
            }
         }
      }

      private void SearchFa(string strText, CTextSearcherCategoryResult resultset)
      {
         if (m_searcherFa == null)
         {
            m_searcherFa = new KeywordsSearcherFa2( m_keywordsFa);
         }

         IEnumerable<KeywordsSearcherResult> results = m_searcherFa.Proceed(strText);
         foreach (KeywordsSearcherResult result in results)
         {
            CKeyword keyword = result.Keyword;
            IEnumerable<Phrase> phrases = m_keywordsFa.FindFoundPhrases(keyword);
            if (phrases != null && phrases.Count() > 0)
            {
               foreach (Phrase phrase in phrases)
               {
                  resultset.Add(phrase.Category, new CTextSearcherCategoryResultItem(result, phrase.Weight));
               }
            }
         }
      }


      /// <summary>
      /// Returns early when there are no algorithm phrases, so the searcher dictionary is never
      /// built in that case.
      /// </summary>
      private void SearchAlgorithm(string strText, CTextSearcherCategoryResult resultset)
      {
         if (m_keywordsAlgorithms == null || m_keywordsAlgorithms.Count() == 0)
         {
            return;
         }

         if (m_searcherAlgorithms == null)
         {
            m_searcherAlgorithms = this.GetSercherAlgorithms(m_keywordsAlgorithms);
         }

         // Each algorithm searcher scans the full text, and its results are mapped to phrases
         // through the shared algorithm container.
         foreach (IKeywordsSearcher searcher in m_searcherAlgorithms.Values)
         {
            IEnumerable<KeywordsSearcherResult> algorithmResults = searcher.Proceed(strText);
            foreach (KeywordsSearcherResult result in algorithmResults)
            {
               CKeyword keyword = result.Keyword;
               IEnumerable<Phrase> phrases = m_keywordsAlgorithms.FindFoundPhrases(keyword);
               if (phrases != null && phrases.Count() > 0)
               {
                  foreach (Phrase phrase in phrases)
                  {
                     resultset.Add(phrase.Category, new CTextSearcherCategoryResultItem(result, phrase.Weight));
                  }
               }
            }
         }
      }


      /// <summary>
      /// Builds one searcher per distinct phrase.Data.Value. A later phrase with the same value
      /// reuses the searcher made for the first one, and a phrase for which the factory returns
      /// null gets no searcher.
      /// </summary>
      private Dictionary<string, IKeywordsSearcher> GetSercherAlgorithms(CKeywordsContainer keywordsAlgorithms)
      {
         Dictionary<string, IKeywordsSearcher> searchers = new Dictionary<string,IKeywordsSearcher>();

         foreach (CKeyword keyword in keywordsAlgorithms)
         {
            IEnumerable<Phrase> phrases = keywordsAlgorithms.FindFoundPhrases(keyword);
            foreach (Phrase phrase in phrases)
            {
               if (!searchers.ContainsKey(phrase.Data.Value))
               {
                  IKeywordsSearcher searcher = CAlgorithmFactory.Proceed(phrase, keyword);
                  if (searcher != null)
                  {
                     searchers.Add(phrase.Data.Value, searcher);
                  }
               }
            }
         }
         return searchers;
      }
      #endregion
   }
}

/*
 * Holds search hits grouped by category name, each hit carrying the weight of the phrase that
 * produced it. Searchers fill it through Add, and results from several texts are merged with
 * Add(other). The remover then reads per-category scores and the items of chosen categories.
 * Lookups never create entries, so Empty stays true until something is added.
 */
using System.Collections.Generic;
using System.Diagnostics;
using ER.Shared.Text;
using System.Text;
using Settings.Phrases;

namespace ER.Engine.Processor.Text
{
   class CTextSearcherCategoryResult
   {
      #region Fields

      /// <summary>
      /// Keyed by category name with the default case-sensitive string comparer; a category's list
      /// is created the first time that category receives an item.
      /// </summary>
      private Dictionary<string, List<CTextSearcherCategoryResultItem>> m_data = new Dictionary<string, List<CTextSearcherCategoryResultItem>>();
      #endregion

      #region Constructor
      /// <summary>
      /// Initializes a new instance of the <see cref="CTextSearcherCategoryResult"/> class.
      /// </summary>
      public CTextSearcherCategoryResult()
      {
      }
      #endregion

      #region Methods
      /// <summary>
      /// Clears this instance.
      /// </summary>
      public void Clear()
      {
         m_data.Clear();
      }
      public bool Empty
      {
        get { return m_data.Count == 0; }
      }
      /// <summary>
      /// Adds the category of specified name and result.
      /// </summary>
      /// <param name="strCategoryName">Name of the category to add.</param>
      /// <param name="result">The result.</param>
      public void Add(string strCategoryName, CTextSearcherCategoryResultItem result)
      {
         List<CTextSearcherCategoryResultItem> list = GetMatchesList(strCategoryName);
         list.Add(result);
      }

      /// <summary>
      /// Appends the items of other to this instance's lists, creating categories as needed; other
      /// itself is not changed.
      /// </summary>
      public void Add(CTextSearcherCategoryResult other)
      {
         var categories =  other.GetAllCategoriesNames();
         foreach (string strCategoryName in categories)
         {
            List<CTextSearcherCategoryResultItem> list = GetMatchesList(strCategoryName);
            List<CTextSearcherCategoryResultItem> otherList = other.GetMatchesList(strCategoryName);
            list.AddRange(otherList);
         }
      }
      /// <summary>
      /// Sums the weights of all items in the category and counts repeated hits each time; for
      /// example, items weighted 3, 3 and 5 give a score of 11. An unknown category scores 0.
      /// </summary>
      public int GetCategoryScore(string strCategoryName)
      {
         List<CTextSearcherCategoryResultItem> list;

         list = FindMatchesList(strCategoryName);
         if (list == null)
         {
            return 0;
         }

         int iFoundScore = 0;
         list.ForEach(x => { iFoundScore += x.Weight; });
         return iFoundScore;
      }
      /// <summary>
      /// Gets the items of categories.
      /// </summary>
      /// <param name="categories">The categories.</param>
      /// <returns></returns>
      public IEnumerable<CTextSearcherCategoryResultItem> GetItemsOfCategories(IEnumerable<string> categories)
      {
         // Items are concatenated in the order the names are given. A name listed twice
         // contributes its items twice, and unknown names are skipped.
         List<CTextSearcherCategoryResultItem> result = new List<CTextSearcherCategoryResultItem>();

         foreach (string strCategoryName in categories)
         {
            List<CTextSearcherCategoryResultItem> list = FindMatchesList(strCategoryName);
            if (list != null)
            {
               result.AddRange(list);
            }
         }

         return result;
      }
      public IEnumerable<string> GetAllCategoriesNames()
      {
         return m_data.Keys;
      }

      #endregion

      #region Private methods
      /// <summary>
      /// Finds the matches list.
      /// </summary>
      /// <param name="strCategoryName">Name of the category.</param>
      /// <returns></returns>
      private List<CTextSearcherCategoryResultItem> GetMatchesList(string strCategoryName)
      {
         List<CTextSearcherCategoryResultItem> list = null;
         if (m_data.TryGetValue(strCategoryName, out list) && list != null)
         {
            return list;
         }

         // When the category is missing, a new list is created and stored, so callers can append
         // to the returned list directly.
         list = new List<CTextSearcherCategoryResultItem>();
         m_data.Add(strCategoryName, list);

         return list;
      }

      private List<CTextSearcherCategoryResultItem> FindMatchesList(string strCategoryName)
      {
         // Unlike GetMatchesList, this never adds an entry, so the lookups in GetCategoryScore and
         // GetItemsOfCategories leave the dictionary unchanged.
         List<CTextSearcherCategoryResultItem> list = null;
         if (m_data.TryGetValue(strCategoryName, out list) && list != null)
         {
            return list;
         }
         return null;
      }


      #endregion

      #region Standard methods

      /// <summary>
      /// Writes one line per category, listing each hit as (keyword/weight: start, length); the
      /// output is used for debug logging.
      /// </summary>
      public override string ToString()
      {
         StringBuilder sb = new StringBuilder();
         foreach (var kvp in m_data)
         {
            sb.AppendFormat("Category: '{0}', Matches: ", kvp.Key);
            foreach (CTextSearcherCategoryResultItem item in kvp.Value)
            {
               sb.AppendFormat("({0}/{1}: {2}, {3}); ", item.Keyword.OriginalValue, item.Weight, item.StartIndex, item.Length);
            }
            sb.Append("\n");
         }
         return sb.ToString();
      }
      #endregion
   }

   /// <summary>
   /// A searcher result extended with the weight of the phrase it matched; the keyword, start,
   /// length and matched value are copied from the given result.
   /// </summary>
   [DebuggerDisplay("Start={StartIndex}, End={EndIndex}, Length={Length}, Value={Value}")]
   class CTextSearcherCategoryResultItem : KeywordsSearcherResult
   {
      #region Fields

      protected int m_iWeight;

      #endregion

      #region Constructor

      public CTextSearcherCategoryResultItem( KeywordsSearcherResult keywordSearcherResult, int iWeight)
         : base(keywordSearcherResult.Keyword, keywordSearcherResult.StartIndex, keywordSearcherResult.Length, keywordSearcherResult.MatchedValue)
      {
         m_iWeight = iWeight;
      }

      #endregion

      #region Methods

      public int Weight { get { return m_iWeight; } }

      #endregion
   }
}

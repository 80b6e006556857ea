/*
 * Turns a set of keyword hits into non-overlapping text ranges ready for editing. Proceed sorts
 * the hits by start index, drops any hit contained in an earlier range, and extends a range when a
 * hit runs past its end. It returns the ranges in descending start order, so callers can edit from
 * the end of the text backward without shifting positions that are still to be edited.
 */
using Common;
using ER.Shared.Text;
using System.Collections.Generic;
using System.Linq;

namespace ER.Engine.Processor.Text
{
   /// <summary>
   /// A span given by start and end indices. Length is their difference, so EndIndex is one past
   /// the last covered character.
   /// </summary>
   public class CTextRange
   {
      public int StartIndex { get; set; }
      public int EndIndex { get; set; }
      public CTextRange(int iStart, int iEndIndex)
      {
         StartIndex = iStart;
         EndIndex = iEndIndex;
      }

      public int Length
      {
         get
         {
            return EndIndex - StartIndex;
         }
      }

      public override string ToString()
      {
         return string.Format("Text range ({0}, {1})", StartIndex, EndIndex);
      }
   }


   class CTextSearcherResultNormalizer
   {
      /// <summary>
      /// Orders by start index only, and hits with equal starts compare equal. List.Sort is not
      /// stable, so their relative order is not fixed, and the merge below handles either order.
      /// </summary>
      static int CompareSearcherResults(KeywordsSearcherResult x, KeywordsSearcherResult y)
      {
         if (x.StartIndex == y.StartIndex)
         {
            return 0;
         }
         if (x.StartIndex >= y.StartIndex)
         {
            return 1;
         }
         return -1;
      }
      public static IEnumerable<CTextRange> Proceed(IEnumerable<KeywordsSearcherResult> items, IAgentLogFile logFile)
      {
         List<KeywordsSearcherResult> sorted = new List<KeywordsSearcherResult>();
         sorted.AddRange(items);

         sorted.Sort(CompareSearcherResults);
         List<CTextRange> removeList = new List<CTextRange>();

         // For example, hits (2,7), (5,10) and (3,6) sort by start as 2, 3, 5. Then (2,7) is
         // added, (3,6) lies inside it and is skipped, and (5,10) starts within it and extends it
         // to (2,10). A hit that starts exactly at a range's end is merged as well.
         foreach (KeywordsSearcherResult result in sorted)
         {
            bool bAdd = true;
            foreach (CTextRange r in removeList)
            {
               if (result.StartIndex <= r.EndIndex)
               {
                  if (result.EndIndex <= r.EndIndex)
                  {
                     logFile.LogInfoMessage(string.Format("Normalizer: '{0}' is a substring of '{1}'. Skipping it.", result.MatchedValue, r.ToString()), C2Common.LogFile.EnumC2LogFileLevel.eDebug);
                     bAdd = false;
                     break; // element x is a substring of already analyzed and planned to remove (from html) element.
                  }
                  else
                  {
                     int iNewRemoveLength = result.EndIndex - r.EndIndex;

                     r.EndIndex += iNewRemoveLength;

                     logFile.LogInfoMessage(string.Format("Normalizer: '{0}' overlaps with '{1}'. Extending the first to length of {2}", result.MatchedValue, r.ToString(), r.Length), C2Common.LogFile.EnumC2LogFileLevel.eDebug);

                     bAdd = false;
                     break; // Element x has been extended to cover a new string
                  }
               }
            }
            if (bAdd)
            {
               removeList.Add(new CTextRange(result.StartIndex, result.EndIndex));
            }
         }
         // Reverse the order for descending
         removeList.Reverse();
         return removeList;
      }

   }
}

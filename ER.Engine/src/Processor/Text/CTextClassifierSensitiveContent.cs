/*
 * Classifies a message against a sensitive-content filter. A category searcher built from the
 * phrases database scores the subject and the body as the filter's location flags allow, the
 * partial results are merged into one, and Proceed returns true when at least one active category
 * in the filter reaches its minimal score. Each active category's outcome is logged at the
 * high-detail level.
 */
using System;
using System.Collections.Generic;
using ER.Engine.MessageModel;
using ER.Shared.Text;
using Settings.Filters;
using Settings.Phrases;
using Common;
using ER.Shared.Text.Rtf;
using ER.Shared.Html;
using ER.Engine.Common;

namespace ER.Engine.Processor.Text
{
    class CTextClassifierSensitiveContent
    {
        /// <summary>
        /// Built once from the phrases database; the filter comes with each call, so one instance
        /// can serve several filters.
        /// </summary>
        private CTextSearcherCategory m_searcher;

        public CTextClassifierSensitiveContent( PhrasesDatabase phrasesDatabase )
        {
            m_searcher = new CTextSearcherCategory(phrasesDatabase);
        }

        public bool Proceed(FilterFindContent filter, IMessageProperties message, IAgentLogFile logFile)
        {
            // Collects the results of every searched part, so category scores are read from
            // subject and body together.
            CTextSearcherCategoryResult result = new CTextSearcherCategoryResult();
            if ((filter.Location & EnumTextSearchLocation.locationSubject) != 0)
            {
                CTextSearcherCategoryResult subjectResult = m_searcher.Proceed(message.Subject);
                if (subjectResult != null)
                {
                    result.Add(subjectResult);
                }
            }

            if ((filter.Location & EnumTextSearchLocation.locationBody) != 0)
            {
                // Stays null for a format not in the switch, so such a body adds nothing to the
                // result.
                CTextSearcherCategoryResult bodyResult = null;
                
                switch(message.Body.Format)
                { 
                    case global::Common.EnumMailFormat.PlainText:
                        string strMessageBody = message.Body.Text;
                        bodyResult = m_searcher.Proceed(strMessageBody);
                        break;
                    case global::Common.EnumMailFormat.RichText:
                        // RTF is scored on the text extracted from the raw payload.
                        CRtfProcessor rtfProcessor = new CRtfProcessor(message.Body.Payload);
                        string strBody = rtfProcessor.GetText();
                        bodyResult = m_searcher.Proceed(strBody);
                        break;
                    case global::Common.EnumMailFormat.HighlyFormatted:
                        // HTML starts from an empty result and merges only non-empty fragment
                        // results, each fragment searched on its own after trimming.
                        bodyResult = new CTextSearcherCategoryResult();
                        var stripper = new CHtmlStripper();
                        stripper.Proceed(message.Body.Text);

                        List<IPositionedTextFragment> listTextFragments = stripper.Result;

                        foreach (var clFrag in listTextFragments)
                        {
                            CHtmlFragmentText textFrag = clFrag as CHtmlFragmentText;
                            if (textFrag != null)
                            {
                                textFrag.GeneratePureTextRepresentation();
                                // The raw value is used only when no decoded result exists, not
                                // when the decoded text is empty; a fragment that trims to nothing
                                // is skipped.
                                string strFragmentText = null;
                                CHtmlEntitiesRemoverResult resultPureText = textFrag.PureText;
                                if (resultPureText != null)
                                {
                                    strFragmentText = resultPureText.PureText.Trim();
                                }

                                if (strFragmentText == null)
                                {
                                    strFragmentText = textFrag.Value.Trim();
                                }

                                if (!string.IsNullOrEmpty(strFragmentText))
                                {
                                    CTextSearcherCategoryResult fragmentResult = m_searcher.Proceed(strFragmentText);
                                    if (!fragmentResult.Empty)
                                    {
                                        bodyResult.Add(fragmentResult);
                                    }
                                }
                            }
                        }
                        break;
                }
                
                if (bodyResult != null)
                {
                    result.Add(bodyResult);
                }
            }

            var validCategoriesNames = new List<string>();
            // Each entry's Value holds a category; inactive ones are neither scored, logged nor
            // counted.
            foreach (var categoryDesc in filter.Categories)
            {
                var currDescedItemCategory = categoryDesc.Value;
                if (currDescedItemCategory.Active)
                {
                    int intScore = result.GetCategoryScore(currDescedItemCategory.CategoryName);
                    // The threshold is inclusive: with a minimal score of 5, a score of 5
                    // classifies the category.
                    if (intScore >= categoryDesc.Value.MinimalScore)
                    {
                        logFile.LogInfoMessage( string.Format("Category {0}/{1} classified: score {2},",currDescedItemCategory.CategoryName,categoryDesc.Value.MinimalScore,intScore) , C2Common.LogFile.EnumC2LogFileLevel.HighDetails);

                        validCategoriesNames.Add(currDescedItemCategory.CategoryName);
                    }
                    else
                    {
                        logFile.LogInfoMessage(string.Format("Category {0}/{1} not classified: score {2}", currDescedItemCategory.CategoryName, categoryDesc.Value.MinimalScore, intScore), C2Common.LogFile.EnumC2LogFileLevel.HighDetails);
                    }
                }
            }
            // True when any active category reached its threshold; the name list serves only this
            // count.
            return validCategoriesNames.Count > 0;
        }
    }
}

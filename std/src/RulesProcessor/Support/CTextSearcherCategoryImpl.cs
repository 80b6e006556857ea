/*
 * Owns a native FA.CFaParserBuilder. The constructor allocates and initializes it into
 * m_pParserBuilder, and Dispose runs Dispose(true) and then suppresses finalization.
 */
using Microsoft.VisualC;
using System;
using System.Runtime.CompilerServices;

namespace RulesProcessor.Support
{
    public partial class CTextSearcherCategoryImpl : IDisposable
    {
        protected unsafe FA.CFaParserBuilder* m_pParserBuilder;

        public unsafe CTextSearcherCategoryImpl()
        {
            FA.CFaParserBuilder* h = (FA.CFaParserBuilder*) Module1.@new(36u);
            FA.CFaParserBuilder* parserBuilder;
            try
            {
                // A null allocation skips initialization, and null is stored in the field.
                if (h != null)
                    parserBuilder = Module1.bhx(h);
                else
                    parserBuilder = null;
            }
            catch
            {
                // If initialization throws, the 36-byte block is freed before rethrowing, and the
                // field is never assigned.
                Module1.delete((void*) h);
                throw;
            }
            m_pParserBuilder = parserBuilder;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}

/*
 * Checks a message against a content filter through pooled CTextClassifierSensitiveContent
 * objects. Each object is built from the phrase list in the engine state singleton as it stands
 * when the object is created.
 */
using C2Common.LogFile;
using C2Common.Patterns;
using Common;
using ER.Configuration;
using ER.Engine.MessageModel;
using ER.Engine.Processor.Text;
using Settings.Actions;
using Settings.Filters;
using Settings.Phrases;

namespace ER.Engine.Processor.Services
{
    internal class CServiceTextClassifierSensitiveContent : CServiceObjectsPool<CTextClassifierSensitiveContent>
    {
        public bool Proceed(IAgentLogFile logFile, FilterFindContent filter, IMessageProperties message)
        {
            // Set by the lambda, which base.Proceed runs before it returns.
            bool bResult = false;

            base.Proceed(logFile, x =>
            {
                bResult = x.Proceed(filter, message, logFile);
            });

            return bResult;
        }

        protected override CTextClassifierSensitiveContent CreateItem(IC2LogFile2 logFile)
        {
            // Phrases are read only when a new object is built; a pooled object keeps the list it
            // was created with.
            PhrasesSettings phrasesSettings = CSingletonT<CEngineState>.Instance.Phrases;

            return new CTextClassifierSensitiveContent(phrasesSettings.Phrases);
        }
    }
}

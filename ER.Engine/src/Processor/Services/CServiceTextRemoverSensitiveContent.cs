/*
 * Removes sensitive content from a message through pooled CTextRemoverSensitiveContent objects. It
 * returns the resulting subject and body in a CResult.
 */
using C2Common.LogFile;
using C2Common.Patterns;
using Common;
using ER.Configuration;
using ER.Engine.MessageModel;
using ER.Engine.Processor.Text;
using Settings.Actions;
using Settings.Phrases;

namespace ER.Engine.Processor.Services
{
    internal class CServiceTextRemoverSensitiveContent : CServiceObjectsPool<CTextRemoverSensitiveContent>
    {
        public CResult Proceed(ActionRemoveContent action, CMessage message, IAgentLogFile logFile)
        {
            CResult result = null;

            base.Proceed(logFile, remover =>
            {
                // NewSubject and NewBody are read while this caller still holds the remover. After
                // base.Proceed returns it to the pool, another caller may reuse it.
                remover.Proceed(action, message, logFile);
                result = new CResult(remover.NewSubject, remover.NewBody);
            });


            return result;
        }

        protected override CTextRemoverSensitiveContent CreateItem(IC2LogFile2 logFile)
        {
            // Phrases are read only when a new remover is built; a pooled remover keeps the list
            // it was created with.
            PhrasesSettings phrasesSettings = CSingletonT<CEngineState>.Instance.Phrases;

            return new CTextRemoverSensitiveContent(phrasesSettings.Phrases);
        }


        /// <summary>
        /// Holds the remover's output, so the caller never touches the pooled object.
        /// </summary>
        public class CResult
        {
            public string NewSubject { get; private set; }
            public CBody NewBody { get; private set; }
            public CResult(string strNewSubject, CBody newBody)
            {
                NewSubject = strNewSubject;
                NewBody = newBody;
            }
        }
    }
}

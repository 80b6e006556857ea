/*
 * Adapts the installer session to the converter's log interface. Error and info messages go to the
 * same installer log and are dropped when the session is null.
 */
using ER.Converter;
using Microsoft.Deployment.WindowsInstaller;

namespace ExchangeRulesCA
{
    class MSILog : IConversionLog
    {
        private Session m_session = null;

        public MSILog(Session session)
        {
            m_session = session;
        }

        public void LogErrorMessage(string strMessage) { Log(strMessage); }

        public void LogInfoMessage(string strMessage) { Log(strMessage); }

        private void Log(string strMessage)
        {
            if (m_session != null)
                m_session.Log(strMessage);
        }
    }
}

using System;
using SentItemsUpdater.Interface;


namespace SentItemsUpdater.Service
{
    /// <summary>
    /// Implements the actual Sent Items Updater Service intended to be called via remoting from MS Exchange Sent Items Updater Agent.
    /// </summary>
    public class CSentItemsUpdater : MarshalByRefObject, ISentItemsUpdater
    {
        #region "ISentItemsUpdater methods"
        /// <summary>
        /// Called over remoting by the agent. It only queues the mail, so the call returns without
        /// waiting for EWS.
        /// </summary>
        public void Proceed(CMailData mailData, CUpdaterSettings updaterSettings)
        {
            // log the information
            GlobalObjects.Instance.LogFile.LogInfo(
                String.Format("Queued new message. from: '{0}', Subject: '{1}'", mailData.EmailFrom, mailData.Subject));

            GlobalObjects.Instance.CEmailsQueue.Add(new CEmail(mailData, updaterSettings));          
        }
        #endregion
    }

    /// <summary>
    /// Helps to support publication of objects in the environment to the Agent.
    /// </summary>
    class CSentItemsUpdaterEnvironment : MarshalByRefObject, ISentItemsUpdaterEnvironment
    {
        /// <summary>
        /// Lets the agent write its logs to the same folder as the service.
        /// </summary>
        public string LogFilesFolderPath
        {
            get
            {
                return GlobalObjects.Instance.LogFile.GetLogFilesFolderPath();
            }
        }
    }
}

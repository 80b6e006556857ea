using System;
using System.Collections.Generic;
using SentItemsUpdater.Interface;
using C2EWS;
using SentItemsUpdater.Service;

namespace SentItemsUpdater.Service
{
    public class CEWSSentItemsUpdater
    {
        public CEWSSentItemsUpdater()
        {
        }

        /// <summary>
        /// Processes a queued e-mail: finds its copy in the sent items and updates it or creates a new copy.
        /// </summary>
        /// <param name="stateInfo">E-mail to be processed (CEmail).</param>
        public static void Proceed(object stateInfo)
        {
            // Always a CEmail queued by the processing thread.
            CEmail email = stateInfo as CEmail;
            try
            {
                GlobalObjects.Instance.LogFile.LogInfo("");
                GlobalObjects.Instance.LogFile.LogInfo(String.Format("Processing message. From: '{0}', Subject: '{1}'.", email.EmailFrom, email.Subject));
                GlobalObjects.Instance.LogFile.LogInfo(String.Format("Processing mode. ReplaceOutlookCopy = '{0}', CreateAllCopies = '{1}'.", email.UpdaterSettings.ReplaceOutlookCopy, email.UpdaterSettings.CreateAllCopies));
                               
                bool changed = false;

                //Find email
                C2EWSProxy service = GlobalObjects.Instance.CEWSConnectionsCache.FindConnection(email.EmailFrom);
                // Looks in the sender's Sent Items for messages with the same search key.
                List<CMessage> emailsUpdate = FindEmailBySearchKey(email.SearchKey, service);
                // The message may not be in Sent Items yet. Clearing IsWork lets the queue hand it
                // out again at the backed-off time.
                if (emailsUpdate == null || emailsUpdate.Count == 0)
                {
                    email.SetProcessingTime();
                    email.IsWork = false;
                    return ;
                }
                
                // Check the e-mails statuses and set an appropriate action

                // No Outlook copy replacement && no new copy creation
                if (email.UpdaterSettings.ReplaceOutlookCopy == false && email.UpdaterSettings.CreateAllCopies == false)
                {                   
                    // resent e-mails are treated as having no status
                    EEmailStatus emailStatus = email.IsResend ? EEmailStatus.Unknown : GetEmailStatus(emailsUpdate[0]);
   
                    // Only the first queued entry for a message with no status acts. A message
                    // that already has a status, or a duplicate entry, counts as done without
                    // change.
                    if (emailStatus == EEmailStatus.Unknown && email.IsFirst == true)
                        changed = CreateNewItem(email,emailsUpdate[0], service);
                    else
                        changed = true;
                }
                // No outlook copy replacement && Creates a copy for all
                else if (email.UpdaterSettings.ReplaceOutlookCopy == false && email.UpdaterSettings.CreateAllCopies == true)
                {
                    // Always adds a new copy marked CreateNew, whatever the found message's
                    // status.
                    changed = CreateNewItem(email,emailsUpdate[0], service);

                }
                // Outlook copy replacement && No new copy creation
                else if (email.UpdaterSettings.ReplaceOutlookCopy == true && email.UpdaterSettings.CreateAllCopies == false)
                {
                    // resent e-mails are treated as having no status
                    EEmailStatus emailStatus = email.IsResend ? EEmailStatus.Unknown : GetEmailStatus(emailsUpdate[0]);
       
                    // Replaces the found message in place and marks it UpdateOutlook.
                    if (emailStatus == EEmailStatus.Unknown && email.IsFirst == true)
                        changed = UpdateSentItem(email, emailsUpdate[0], service);
                    else
                        changed = true;
                }
                // Outlook copy replacement && Creates a copy for all
                else if (email.UpdaterSettings.ReplaceOutlookCopy == true && email.UpdaterSettings.CreateAllCopies == true)
                {
                    // no email containing the UpdateOutlook status has been found, the Outlook copy is replaced
                    if (EmailHasUpdateOutlookStatus(emailsUpdate,email) == false && email.IsFirst == true)
                        changed = UpdateSentItem(email, emailsUpdate[0], service);
                    // an email containing the UpdateOutlook status has been found, a new copy is created
                    else if (EmailHasUpdateOutlookStatus(emailsUpdate, email) == true)
                        changed = CreateNewItem(email,emailsUpdate[0], service);
                }
                

                // set new time processing
                if (changed)
                {
                    // Sets the time needed for the update
                    GlobalObjects.Instance.Stat.OnMailProcessingFinished((DateTime.Now - email.DateAdd).TotalSeconds);

                    // the processed email is removed from the queue
                    GlobalObjects.Instance.CEmailsQueue.Remove(email);

                }
                else
                {
                    // Also reached in the replace-and-copy mode when no UpdateOutlook marker
                    // exists and the entry is not first. Such an entry keeps retrying until the
                    // queue purge drops it.
                    email.SetProcessingTime();
                    email.IsWork = false;
                    GlobalObjects.Instance.LogFile.LogInfo(email.ToString());
                }
            }
            catch (Exception exc)
            {
                // Every failure (no connection, EWS errors, bad status values) gets the same
                // backoff and retry.
                email.SetProcessingTime();
                email.IsWork = false;                   
                GlobalObjects.Instance.LogFile.LogInfo(email.ToString());
                GlobalObjects.Instance.LogFile.LogInfo("Unable to process message. Exc: " + exc.Message + exc.StackTrace);
            }
        }

        private static List<CMessage> FindEmailBySearchKey(string searchKeyValue, C2EWSProxy service)
        {
            List<CMessage> emails = null;
            List<C2EWS.CExtendedProperty> extendedPropertiesUpdate = new List<C2EWS.CExtendedProperty>();
            // Asks the search to return the status property, so the found messages carry it for
            // GetEmailStatus.
            extendedPropertiesUpdate.Add(new C2EWS.CExtendedProperty(new Guid(CDefs.MailUpdateExtendedPropertyGuid), CDefs.MailUpdateExtendedPropertyName, "Integer", ((int)EEmailStatus.UpdateOutlook).ToString()));
            emails = service.GetItemsBySearchKey(C2EWS.WellKnownFolders.SentItems, searchKeyValue, extendedPropertiesUpdate);

            if (emails == null || emails.Count == 0)
                GlobalObjects.Instance.LogFile.LogInfo(String.Format("found no email {0}", searchKeyValue));

            return emails;
        }

        /// <summary>
        /// Updates the email given the message ID and encoded data.
        /// </summary>
        /// <param name="email">Container for the data</param>
        /// <param name="emailUpdate">Email to be updated</param>
        /// <param name="service">Exchange Web  Service Proxy Object</param>
        /// <returns></returns>
        private static bool UpdateSentItem(CEmail email, C2EWS.CMessage emailUpdate, C2EWSProxy service)
        {
            bool updated = false;
            List<C2EWS.CExtendedProperty> extendedPropertind = new List<C2EWS.CExtendedProperty>();
            extendedPropertind.Add(new C2EWS.CExtendedProperty(new Guid(CDefs.MailUpdateExtendedPropertyGuid), CDefs.MailUpdateExtendedPropertyName, "Integer", ((int)EEmailStatus.UpdateOutlook).ToString()));
            // Built from the found message's id and change key; EWS requires the current change
            // key for an update.
            C2EWS.CItem item = new C2EWS.CItem(emailUpdate.Item.ItemId, emailUpdate.Item.ChangeKey);
            
            // Check cash
            CAddressesData data = GlobalObjects.Instance.CAddressesDataCache.GetAddressData(item.ItemId);
            // Address data is cached per item id, so a retry after a failed update does not fetch
            // it again.
            if (data == null)
            {
                GlobalObjects.Instance.LogFile.LogInfo(String.Format("Get additional data from EWS. From: {0}, subject: {1}", email.EmailFrom, email.Subject));
                // Read before the MIME content is replaced, then reapplied as Bcc afterwards.
                data = service.GetItemData(item);
                GlobalObjects.Instance.CAddressesDataCache.AddAddressData(data, item.ItemId);
            }
            else
            {
                GlobalObjects.Instance.LogFile.LogInfo(String.Format("Get additional data from cach. From: {0}, subject: {1}", email.EmailFrom, email.Subject));
            }
            GlobalObjects.Instance.LogFile.LogInfo(String.Format("Preapare to update email. From: {0}, subject: {1}", email.EmailFrom, email.Subject));
            // UpdateItem returns the message whose Item is used for the Bcc update.
            emailUpdate = service.UpdateItem(item, System.Convert.ToBase64String(email.MimeData), extendedPropertind);
            service.UpdateBccField(emailUpdate.Item, data);                  
            updated = true;
            GlobalObjects.Instance.LogFile.LogInfo(String.Format("Updating successful. From: {0}, subject: {1}", email.EmailFrom, email.Subject));
            return updated;
        }
        /// <summary>
        /// Create the copy  given the encoded data.
        /// </summary>
        /// <param name="email">Container for the data</param>
        /// <param name="service">Exchange Web  Service Proxy Object</param>
        /// <returns></returns>
        private static bool CreateNewItem(CEmail email, C2EWS.CMessage emailUpdate, C2EWSProxy service)
        {
            bool updated = false;
            List<C2EWS.CExtendedProperty> extendedPropertiesOriginal = new List<C2EWS.CExtendedProperty>();
            extendedPropertiesOriginal.Add(new C2EWS.CExtendedProperty(new Guid(CDefs.MailUpdateExtendedPropertyGuid), CDefs.MailUpdateExtendedPropertyName, "Integer", ((int)EEmailStatus.CreateNew).ToString()));
            GlobalObjects.Instance.LogFile.LogInfo(String.Format("Preapre to copy email status: from: {0}, subject: {1}", email.EmailFrom, email.Subject));
            // The copy is a new item, so the cache key is the new id, but the address data is read
            // from the found message.
            C2EWS.CItem item = service.CreateItem(C2EWS.WellKnownFolders.SentItems, System.Convert.ToBase64String(email.MimeData), extendedPropertiesOriginal);
            CAddressesData data = GlobalObjects.Instance.CAddressesDataCache.GetAddressData(item.ItemId);
            if (data == null)
            {
                GlobalObjects.Instance.LogFile.LogInfo(String.Format("Get additional data from EWS. From: {0}, subject: {1}", email.EmailFrom, email.Subject));
                data = service.GetItemData(emailUpdate.Item);
                GlobalObjects.Instance.CAddressesDataCache.AddAddressData(data, item.ItemId);
            }
            else
            {
                GlobalObjects.Instance.LogFile.LogInfo(String.Format("Get additional data from cach. From: {0}, subject: {1}", email.EmailFrom, email.Subject));
            }
            service.UpdateBccField(item, data);            
            updated = true;
            GlobalObjects.Instance.LogFile.LogInfo(String.Format("Copy email status: {0}, form: {1}, time send: {2} ", updated, email.EmailFrom, email.DateAdd.ToLongTimeString()));
            return updated;
        }
        /// <summary>
        /// Obtains the email status.
        /// </summary>
        /// <param name="emailUpdate"></param>
        /// <returns></returns>
        private static EEmailStatus GetEmailStatus(C2EWS.CMessage emailUpdate)
        {
            EEmailStatus emailStatus = EEmailStatus.Unknown;

            foreach (C2EWS.CExtendedProperty extendedProperty in emailUpdate.ExtendedProperties)
            {
                if (extendedProperty.PropertyName == CDefs.MailUpdateExtendedPropertyName)
                {
                    // Enum.Parse throws on a value outside EEmailStatus, which sends the mail to
                    // retry. If several matching properties exist, the last one wins.
                    emailStatus = (EEmailStatus)Enum.Parse(typeof(EEmailStatus), extendedProperty.PropertyValue.ToString());
                }
            }
            return emailStatus;
        }
        /// <summary>
        /// Returns true if at least one email contains the UpdateOutlook status property
        /// </summary>
        /// <param name="emails"></param>
        /// <returns></returns>
        private static bool EmailHasUpdateOutlookStatus(List<C2EWS.CMessage> emails, CEmail email)
        {
            /// resent e-mails go straight for UpdateOutlook
            if (email.IsResend == true)
                return false;

            // Any found message with the UpdateOutlook status makes the result true.
            bool emailHasUpdateOutlookStatus = false;
            foreach (C2EWS.CMessage item in emails)
            {
                foreach (C2EWS.CExtendedProperty extendedProperty in item.ExtendedProperties)
                {
                    if (extendedProperty.PropertyName == CDefs.MailUpdateExtendedPropertyName && (EEmailStatus)Enum.Parse(typeof(EEmailStatus), extendedProperty.PropertyValue.ToString()) == EEmailStatus.UpdateOutlook)
                        return true;
                }
            }
            return emailHasUpdateOutlookStatus;
        }
    }
}

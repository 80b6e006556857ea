/*
 * Saves selected attachments of a message to disk and removes selected ones from the message; a
 * derived class supplies the attachment type T and the message access. Proceed stops early when
 * the message has no attachments or nothing was collected. It then saves the entries flagged Save
 * and records each save that throws in m_failedSaves. Last, it removes the entries flagged Remove
 * unless their save failed. An existing target file is skipped or the new file gets a unique
 * suffix, depending on the EnumIfFileExists setting. Details of what was collected, saved and
 * removed are logged only at debug level.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using C2Common.LogFile;
using ER.Engine.Common;
using ER.Shared.RulesProcessor.Parser;
using Settings.Actions.RemoveAttachments;
using IOPath = System.IO.Path;

namespace ER.Agent.Lib
{
    public abstract class CAttachmentsRemoverBase<T>
    {
        protected abstract int AttachmentsCount { get; }

        private readonly Common.IAgentLogFile m_log;
        /// <summary>
        /// Matches / : * ? " &lt; &gt; |. In the verbatim string \/ is an escaped slash, so a
        /// backslash is not in the set.
        /// </summary>
        private readonly Regex m_regex = new Regex(@"[\/:*?""<>|]");
        /// <summary>
        /// Filled by Save and read by the remove filter in Proceed. It is cleared at the start of
        /// each Proceed so failures from an earlier run do not block removals.
        /// </summary>
        private readonly HashSet<EmailAttachment> m_failedSaves = new HashSet<EmailAttachment>();

        protected CAttachmentsRemoverBase(Common.IAgentLogFile log)
        {
            m_log = log;
        }

        protected abstract void SaveAttachment(EmailAttachment attachmentDesc, string strFilePath);
        protected abstract void RemoveAttachmentFromMessage(EmailAttachment attachmentDesc);
        protected abstract T GetAttachment(EmailAttachment attachmentDesc);
        protected abstract void RemoveAttachment(T attachment);
        protected abstract string GetAttachmentFileName(T attachment);

        public void Proceed(IEnumerable<EmailAttachmentProcessed> attachmentsToProcess, ActionRemoveAttachments.EnumIfFileExists ifFileExists)
        {
            // Checks the message's own attachment count before the collected list, so a message
            // without attachments exits before anything is logged about the collection.
            if (AttachmentsCount <= 0)
            {
                m_log.LogInfoMessage("Message has no attachments. Quiting action.");
                return;
            }

            LogAttachmentsDetails("Collected:", attachmentsToProcess);

            // An empty collection still reaches this point after being logged as "Collected: none"
            // at debug level.
            if (attachmentsToProcess.Count() <= 0)
            {
                m_log.LogInfoMessage("None of attachments collected. Quiting action.");
                return;
            }

            var attachmentsToSave = attachmentsToProcess.Where(attachment => attachment.Save);

            m_failedSaves.Clear();
            Save(attachmentsToSave, ifFileExists);

            // A deferred LINQ query, evaluated only when RemoveAttachmentsFromMessage enumerates
            // it, which is after Save has filled m_failedSaves. An entry skipped by DoNothing
            // never enters the set, so it is still removed.
            var attachmentsToRemove = attachmentsToProcess.Where(attachment => attachment.Remove && !m_failedSaves.Contains(attachment.Attachment));

            RemoveAttachmentsFromMessage(attachmentsToRemove);
        }

        /// <summary>
        /// Returns a map from each attachment's original file name to the path it was saved at;
        /// entries skipped because the file exists, and failed saves, are not in it.
        /// </summary>
        Dictionary<string, string> Save(IEnumerable<EmailAttachmentProcessed> attachmentsToSave, ActionRemoveAttachments.EnumIfFileExists ifFileExists)
        {
            var results = new Dictionary<string, string>();

            foreach (var entry in attachmentsToSave)
            {
                try
                {
                    // CreateDirectory also creates any missing intermediate folders of the target
                    // path.
                    var directoryName = IOPath.GetDirectoryName(entry.TargetFilePath);

                    if (!System.IO.Directory.Exists(directoryName))
                    {
                        System.IO.Directory.CreateDirectory(directoryName);
                    }

                    var targetFilePath = entry.TargetFilePath;

                    if (System.IO.File.Exists(targetFilePath))
                    {
                        // Only the two listed choices change behaviour; any other value goes on to
                        // SaveAttachment with the existing path.
                        switch (ifFileExists)
                        {
                            case ActionRemoveAttachments.EnumIfFileExists.DoNothing:
                                m_log.LogInfoMessage(string.Format("Doing nothing - file {0} already exists.", targetFilePath));
                                continue;

                            case ActionRemoveAttachments.EnumIfFileExists.AddUniqueNumber:
                                targetFilePath = EnsureUniqueFilename(targetFilePath);
                                break;
                        }
                    }

                    SaveAttachment(entry.Attachment, targetFilePath);

                    var originalFileName = entry.Attachment.FileName;
                    // With duplicate original names only the first saved path is recorded, though
                    // every attachment is still saved.
                    if (!results.ContainsKey(originalFileName))
                    {
                        results.Add(originalFileName, targetFilePath);
                    }
                }
                catch (Exception e)
                {
                    // Recording the failure keeps this attachment in the message; the loop goes on
                    // with the next entry.
                    m_failedSaves.Add(entry.Attachment);
                    m_log.LogException(e, string.Format("Failed to save attachment to disk: {0}", entry.TargetFilePath));
                }
            }

            if (results.Count > 0)
            {
                LogAttachmentsDetails("Attachments saved to disk:", results);
            }

            return results;
        }

        /// <summary>
        /// Appends "-" and a counter to the base name and retries with a new counter while a file
        /// with that name exists. For example, "C:\out\a.pdf" with counter "7" becomes
        /// "C:\out\a-7.pdf".
        /// </summary>
        string EnsureUniqueFilename(string strFilePath)
        {
            var shortenedFileName = System.IO.Path.GetFileNameWithoutExtension(strFilePath);

            var fileExtension = System.IO.Path.GetExtension(strFilePath);

            var directoryName = IOPath.GetDirectoryName(strFilePath);

            var extendedShortenedFileName = shortenedFileName;

            do
            {
                string uniqueCounter = string.Empty;

                DateTime d = DateTime.Now;

                // A new Random is seeded from the current tick count cast to int, and its number
                // is passed to the counter generator.
                uniqueCounter = CUniqueCounterGenerator.Proceed(new Random((int)d.Ticks).Next());


                // If the generator gives null or an empty string, a random non-negative integer is
                // used as the counter instead.
                if (string.IsNullOrEmpty(uniqueCounter))
                {
                    Random r = new Random((int)DateTime.Now.Ticks);
                    int tck = r.Next(int.MaxValue);
                    uniqueCounter = string.Format("{0}", tck);
                }

                extendedShortenedFileName = string.Format("{0}-{1}", shortenedFileName, uniqueCounter);

                string shortenedPath = IOPath.Combine(directoryName, extendedShortenedFileName + fileExtension);

                // The 255-character limit is checked against the whole path, directory included.
                if (shortenedPath.Length > 255)
                {
                    //If unique part expands path over limit, but the filename itself does not, put the new created 
                    //unique part instead of the shortenedFileName
                    if (shortenedFileName.Length < 9)
                    {
                        // Here the hyphen-free counter replaces the base name entirely, e.g.
                        // counter "12-34" gives the file name "1234" plus the extension.
                        extendedShortenedFileName = string.Format("{0}", uniqueCounter.Replace("-", string.Empty));
                    }
                    //else shorten the filename itself, but add the unique part also
                    else
                    {
                        // Only base names of at least 9 plus the counter length are trimmed;
                        // shorter ones keep the over-long name.
                        if (shortenedFileName.Length >= 9 + uniqueCounter.Length)
                        {
                            // Replaces the tail of the base name with the counter, with no hyphen,
                            // keeping its length. For example, "quarterly_report_final" (22) with
                            // counter "12345" (5) gives "quarterly_report_12345".
                            extendedShortenedFileName = string.Format("{0}{1}", shortenedFileName.Substring(0, shortenedFileName.Length - uniqueCounter.Length), uniqueCounter);
                        }
                    }
                }

                m_log.LogInfoMessage(string.Format("Filename changed to unique: {0}", extendedShortenedFileName), EnumC2LogFileLevel.eDebug);

            } while (System.IO.File.Exists(IOPath.Combine(directoryName, extendedShortenedFileName + fileExtension)));

            return System.IO.Path.Combine(directoryName, extendedShortenedFileName + fileExtension);
        }

        /// <summary>
        /// Strips CR and LF, then replaces each m_regex match with an underscore, e.g. "a:b?.txt"
        /// becomes "a_b_.txt".
        /// </summary>
        string Normalize(string filename)
        {
            filename = filename.Replace("\r", "");
            filename = filename.Replace("\n", "");

            return m_regex.Replace(filename, "_");
        }

        /// <summary>
        /// Works in two passes: every descriptor is resolved to an attachment before any removal
        /// starts. A descriptor that throws while resolving is logged and left out. Results map
        /// removed file names to empty strings, which the logger prints as a comma-separated list.
        /// </summary>
        Dictionary<string, string> RemoveAttachmentsFromMessage(IEnumerable<EmailAttachmentProcessed> removeAttachmentActions)
        {
            var results = new Dictionary<string, string>();

            var attachmentsToRemove = new List<T>();

            foreach (var entry in removeAttachmentActions)
            {
                try
                {
                    var attachment = GetAttachment(entry.Attachment);
                    attachmentsToRemove.Add(attachment);
                }
                catch (Exception e)
                {
                    m_log.LogException(e, string.Format("Failed to obtain attachment from descriptor: ({0} - {1})", entry.Attachment.Index, entry.Attachment.FileName));
                }
            }

            foreach (var attachmentToRemove in attachmentsToRemove)
            {
                // Declared outside the try so the catch can log it; it stays null if
                // GetAttachmentFileName throws.
                string fileName = null;

                try
                {
                    fileName = GetAttachmentFileName(attachmentToRemove);

                    RemoveAttachment(attachmentToRemove);

                    if (!results.ContainsKey(fileName))
                    {
                        results.Add(fileName, string.Empty);
                    }
                }
                catch (Exception e)
                {
                    m_log.LogException(e, string.Format("Failed to remove attachment from message ({0})", fileName));
                }
            }

            if (results.Count > 0)
            {
                LogAttachmentsDetails("Attachments removed from mesage:", results);
            }

            return results;
        }

        /// <summary>
        /// Does nothing below debug level. Entries with an empty value are written as "name, " and
        /// others as "name [path]" on their own line. Trailing spaces and commas are then trimmed,
        /// e.g. two removed files give "a.pdf, b.doc".
        /// </summary>
        private void LogAttachmentsDetails(string message, Dictionary<string, string> processedAttachments)
        {
            if (m_log.LogLevel != EnumC2LogFileLevel.eDebug)
            {
                return;
            }

            var formattedAttachments = new StringBuilder();

            foreach (var processedAttachment in processedAttachments)
            {
                if (string.IsNullOrEmpty(processedAttachment.Value))
                {
                    formattedAttachments.AppendFormat("{0}, ", processedAttachment.Key);
                }
                else
                {
                    formattedAttachments.AppendFormat("{0} [{1}]\n", processedAttachment.Key, processedAttachment.Value);
                }
            }

            var details = string.Format("{0}\n{1}", message, formattedAttachments.ToString().Trim(' ', ','));
            m_log.LogInfoMulitiline(details, EnumC2LogFileLevel.eDebug);
        }

        /// <summary>
        /// Does nothing below debug level. An empty sequence logs the message followed by "none";
        /// otherwise each attachment is listed as "name (size B)", comma-separated, with the
        /// trailing separator trimmed.
        /// </summary>
        private void LogAttachmentsDetails(string message, IEnumerable<EmailAttachmentProcessed> allMessageAttachments)
        {
            if (m_log.LogLevel != EnumC2LogFileLevel.eDebug)
            {
                return;
            }

            if (allMessageAttachments.Count() == 0)
            {
                m_log.LogInfoMessage(string.Format("{0} none", message), EnumC2LogFileLevel.eDebug);
                return;
            }

            var formattedAttachments = new StringBuilder();

            foreach (var attachment in allMessageAttachments)
            {
                formattedAttachments.AppendFormat("{0} ({1} B), ", attachment.Attachment.FileName, attachment.Attachment.Size);
            }

            var details =
                string.Format("{0} {1}", message, formattedAttachments.ToString().Trim(' ', ','));

            m_log.LogInfoMessage(details, EnumC2LogFileLevel.eDebug);
        }
    }
}

/*
 * Runs one mail through the agent's steps in order. It loads a MailItem from an .eml file and
 * reads an ActionRemoveAttachments from XML. It saves and/or removes every attachment as the
 * action says, then lets the engine compress what is left. It writes the resulting MIME to the
 * output file, sends the mail's data over IPC to the Sent Items updater, and finally blocks the
 * mail through an activated IMessageBlocker. The exit code is 1 for wrong arguments or a scope
 * other than All, and 0 once every step has run.
 */
using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using System.Runtime.Serialization;
using C2Common.LogFile;
using Common;
using ER.Configuration;
using ER.Engine.Common;
using ER.Shared.ExchangeServerProvider;
using ER.Shared.ExchangeServerProvider.Interfaces;
using Microsoft.Exchange.Data.Transport;
using Microsoft.Exchange.Data.Transport.Routing;
using SentItemsUpdater.Interface;
using Settings.Actions.RemoveAttachments;

namespace TransportAgentExample
{
    /// <summary>
    /// The transport agent's part on one mail: saves/removes its attachments as an
    /// ActionRemoveAttachments says, compresses the rest through the engine, writes the result,
    /// queues it to the Sent Items Update service and blocks it.
    /// </summary>
    class Program
    {
        static int Main(string[] args)
        {
            if (args.Length != 3)
            {
                Console.WriteLine("Syntax: TransportAgentExample.exe <mail.eml> <ActionRemoveAttachments.xml> <processed.eml>");
                return 1;
            }

            // Logs go to a TransportAgent subfolder of the product's Logs folder under the common
            // application data folder, at debug level.
            string strLogFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), CProductConfig.ProductDirectoryName, "Logs", "TransportAgent");
            IAgentLogFile log = new CAgentLogFile(strLogFolder, EnumC2LogFileLevel.eDebug);

            MailItem mailItem;
            using (Stream stream = File.OpenRead(args[0]))
            {
                mailItem = new MailItem(stream);
            }
            Console.WriteLine("Read '{0}' from {1}: attachments {2}; recipients {3}", mailItem.Message.Subject, mailItem.Message.From.SmtpAddress, AttachmentNames(mailItem), string.Join(", ", mailItem.Recipients));

            ActionRemoveAttachments action;
            using (Stream stream = File.OpenRead(args[1]))
            {
                action = (ActionRemoveAttachments)new DataContractSerializer(typeof(ActionRemoveAttachments)).ReadObject(stream);
            }
            // Choosing the attachments by name or size is the engine's part; the agent gets the chosen ones.
            if (action.Scope != ActionRemoveAttachments.EnumScope.All)
            {
                Console.WriteLine("This example applies an action with Scope All only.");
                return 1;
            }
            // With OnlyDelete, bSave is false and bRemove is true. With Save, bSave is true and
            // bRemove is false. Any other processing type sets both to true.
            bool bSave = action.ProcessingType != ActionRemoveAttachments.EnumProcessingType.OnlyDelete;
            bool bRemove = action.ProcessingType != ActionRemoveAttachments.EnumProcessingType.Save;
            // Each attachment's target path is the action's folder joined with the attachment's
            // own file name. It is null when nothing is to be saved.
            var toProcess = Describe(mailItem).Select(x => new EmailAttachmentProcessed(x)
            {
                Save = bSave,
                Remove = bRemove,
                TargetFilePath = bSave ? Path.Combine(action.TargetFolderPath, x.FileName) : null,
            }).ToList();
            // IfFileExists is handed to the remover, which decides what happens when a target file
            // is already there.
            new CMailItemAttachmentsRemover(log, mailItem).Proceed(toProcess, action.IfFileExists);
            Console.WriteLine("{0} ({1}, if the file exists: {2}) to {3}: attachments {4}", action.ProcessingType, action.Scope, action.IfFileExists, action.TargetFolderPath, AttachmentNames(mailItem));

            // AppSettings returns null for a missing key, and that null is passed on to the
            // compressor as it is.
            string strFileCompressorUrl = ConfigurationManager.AppSettings["FileCompressorUrl"];
            // Describe runs again here so the indices match the attachments left after removal.
            new CMailItemAttachmentsCompressor(log, mailItem, strFileCompressorUrl).Proceed(Describe(mailItem));
            Console.WriteLine("Compressed through {0}: attachments {1}", strFileCompressorUrl, AttachmentNames(mailItem));

            using (Stream stream = File.Create(args[2]))
            {
                // The MIME is written only after removal and compression have both changed the
                // message.
                mailItem.Message.MimeDocument.WriteTo(stream);
            }
            Console.WriteLine("Wrote {0}", args[2]);

            var mailData = new CMailData(mailItem, false);
            string strUpdaterUrl = ConfigurationManager.AppSettings["SentItemsUpdaterUrl"];
            // The IPC client channel has to be registered before Activator.GetObject, whose result
            // is a proxy to the object at the URL, so that Proceed runs in the updater service.
            ChannelServices.RegisterChannel(new IpcClientChannel(), false);
            ((ISentItemsUpdater)Activator.GetObject(typeof(ISentItemsUpdater), strUpdaterUrl)).Proceed(mailData, new CUpdaterSettings());
            Console.WriteLine("Queued to {0}: search key {1}, {2} bytes of MIME", strUpdaterUrl, mailData.SearchKey, mailData.MimeData.Length);

            var activator = new TypeActivator(AppDomain.CurrentDomain.BaseDirectory);
            // The blocker is created from the assemblies in the program's base directory for a
            // queued-message event source on this mail, and then it blocks the mail.
            activator.Activate<IMessageBlocker>(new QueuedMessageEventSource(), mailItem).Block();
            // The recipient count is printed after Block to show how many recipients the mail
            // still has.
            Console.WriteLine("Blocked through {0}: recipients left {1}", Path.GetFileName(activator.AssemblyPath), mailItem.Recipients.Count);
            return 0;
        }

        /// <summary>
        /// Describes each attachment by file name, content length and position. A read stream is
        /// opened only to get the length, and it is disposed again at once.
        /// </summary>
        static EmailAttachment[] Describe(MailItem mailItem)
        {
            var attachments = mailItem.Message.Attachments;
            return Enumerable.Range(0, attachments.Count).Select(i =>
            {
                using (Stream content = attachments[i].GetContentReadStream())
                {
                    return new EmailAttachment(attachments[i].FileName, content.Length, i);
                }
            }).ToArray();
        }

        static string AttachmentNames(MailItem mailItem)
        {
            var attachments = mailItem.Message.Attachments;
            // Prints "none" for a message without attachments, so the console line never ends
            // empty.
            return attachments.Count == 0 ? "none" : string.Join(", ", Enumerable.Range(0, attachments.Count).Select(i => attachments[i].FileName));
        }
    }
}

/*
 * Replaces a message's attachments with compressed copies made by a file compressor service
 * reached through FileCompressorUrl. Proceed asks the derived class to resolve attachment
 * descriptors into attachments of type T. It compresses each one into its own subfolder of a fresh
 * temp folder, then removes the originals, adds the compressed files and deletes the temp folder.
 * When the URL host is localhost, each attachment is saved to disk and the service is handed its
 * path. Otherwise the raw bytes are sent and the bytes returned are written to a .zip path.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ER.Engine.Common;

namespace ER.Agent.Lib
{
    public abstract class CAttachmentsCompressorBase<T>
    {
        /// <summary>
        /// Parsed as a Uri at the start of Proceed, so it must be an absolute URL; otherwise the
        /// Uri constructor throws before any temp folder is created.
        /// </summary>
        protected abstract string FileCompressorUrl { get; }

        private readonly Common.IAgentLogFile m_log;

        protected CAttachmentsCompressorBase(Common.IAgentLogFile log)
        {
            m_log = log;
        }

        protected abstract T GetAttachment(EmailAttachment attachmentDesc);
        protected abstract string GetAttachmentFileName(T attachment);
        protected abstract void SaveAttachment(T attachment, string strFilePath);
        protected abstract void RemoveAttachment(T attachment);
        protected abstract void AddAttachment(string strFilePath);
        protected abstract byte[] GetBytes(T attachment);

        public void Proceed(EmailAttachment[] attachmentsToCompress)
        {
            Uri fileCompressorUrl = new Uri(FileCompressorUrl);
            bool bRunOnLocalhost = string.Compare(fileCompressorUrl.Host, "localhost", true) == 0;

            // Every per-attachment subfolder is created under this GUID-named folder, so the
            // single recursive delete at the end removes them all.
            var strTempFolderPath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());

            Directory.CreateDirectory(strTempFolderPath);

            // Every attachment is compressed before any original is removed, so an exception while
            // compressing leaves the message's attachments in place.
            var attachments = GetAttachments(attachmentsToCompress);

            //compress 
            List<string> tempFilesList = CompressAttachments(strTempFolderPath, attachments, bRunOnLocalhost);

            //remove original attachments
            RemoveOriginalAttachments(attachments);

            //add compressed 
            AddCompressedAttachments(tempFilesList);

            //clean-up
            Directory.Delete(strTempFolderPath, true);
        }

        /// <summary>
        /// Descriptors for which GetAttachment returns null are skipped, so the list can be shorter
        /// than the input; an empty array gives an empty list.
        /// </summary>
        private List<T> GetAttachments(EmailAttachment[] attachmentsToCompress)
        {
            var result = new List<T>();

            foreach (var attachmentDesc in attachmentsToCompress)
            {
                var ea = GetAttachment(attachmentDesc);

                if (ea == null) continue;

                result.Add(ea);
            }
            return result;
        }

        private List<string> CompressAttachments(string strTempFolderPath, List<T> attachmentsToCompress, bool bFileCompressorRunsOnLocalhost)
        {
            var callerCompressor = new CEngineCallerFileCompressor(FileCompressorUrl);

            return bFileCompressorRunsOnLocalhost
                ? CompressAttachmentsOnLocalServer(strTempFolderPath, attachmentsToCompress, callerCompressor)
                : CompressAttachmentsOnRemoteServer(strTempFolderPath, attachmentsToCompress, callerCompressor);
        }

        /// <summary>
        /// Writes each attachment to a temp file and lets the service compress that file. The
        /// uncompressed temp file is deleted at once, and the path the service returns, not the
        /// temp path, is collected.
        /// </summary>
        private List<string> CompressAttachmentsOnLocalServer(string strTempFolderPath, List<T> attachmentsToCompress, CEngineCallerT<IFileCompressor> callerCompressor)
        {
            var result = new List<string>();

            foreach (var attachment in attachmentsToCompress)
            {
                m_log.LogInfoMessage("Compressing attachment using local server");

                var filename = GetAttachmentFileName(attachment);

                string tempFilepath = GetTempFilePath(strTempFolderPath, filename);
                SaveAttachment(attachment, tempFilepath);

                string compressedFilepath = callerCompressor.Service.CompressFile(tempFilepath);

                File.Delete(tempFilepath);

                result.Add(compressedFilepath);
            }

            return result;
        }

        /// <summary>
        /// Sends the data as bytes, so no uncompressed copy is written to disk. The file name is
        /// the attachment's with its extension changed, e.g. "report.docx" becomes "report.zip".
        /// </summary>
        private List<string> CompressAttachmentsOnRemoteServer(string strTempFolderPath, List<T> attachmentsToCompress, CEngineCallerT<IFileCompressor> callerCompressor)
        {
            var result = new List<string>();

            foreach (var attachment in attachmentsToCompress)
            {
                m_log.LogInfoMessage("Compressing attachment using remote server");

                var filename = GetAttachmentFileName(attachment);

                string tempFilepath = GetTempFilePath(strTempFolderPath, Path.ChangeExtension(filename, "zip"));

                byte[] uncompressedData = GetBytes(attachment);
                byte[] compressedData = callerCompressor.Service.CompressData(uncompressedData);

                File.WriteAllBytes(tempFilepath, compressedData);

                result.Add(tempFilepath);
            }

            return result;
        }

        /// <summary>
        /// Path.GetFileName drops any directory part of the attachment name. The prefix check then
        /// throws ArgumentException if the full path still resolves outside the new subfolder.
        /// </summary>
        private static string GetTempFilePath(string strTempFolderPath, string filename)
        {
            // Each attachment gets a folder of its own, so two whose names differ only by extension
            // don't map to the same .zip file.
            strTempFolderPath = Directory.CreateDirectory(Path.Combine(strTempFolderPath, Guid.NewGuid().ToString())).FullName;
            // The trailing separator stops a sibling folder whose name merely starts with the same
            // text from passing the prefix check.
            string folder = Path.GetFullPath(strTempFolderPath).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string tempFilepath = Path.GetFullPath(Path.Combine(strTempFolderPath, Path.GetFileName(filename)));

            if (!tempFilepath.StartsWith(folder, StringComparison.OrdinalIgnoreCase))
            {
                throw new ArgumentException(string.Format("Invalid attachment file name: {0}", filename));
            }

            return tempFilepath;
        }

        private void RemoveOriginalAttachments(List<T> attachmentsToRemove)
        {
            foreach (var attachmet in attachmentsToRemove)
            {
                m_log.LogInfoMessage("Removing original attachment");

                RemoveAttachment(attachmet);
            }
        }

        /// <summary>
        /// Each compressed file is deleted right after AddAttachment returns, so AddAttachment has
        /// to be finished with the file by then.
        /// </summary>
        private void AddCompressedAttachments(IEnumerable<string> strCompressedAttachments)
        {
            foreach (var strCompressedAttachment in strCompressedAttachments)
            {
                AddAttachment(strCompressedAttachment);

                File.Delete(strCompressedAttachment);
            }
        }
    }
}

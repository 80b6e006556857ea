/*
 * Holds a log file's path and its entire text as a serializable data contract, filled by reading
 * the file when built from a path.
 */
using System.IO;
using System.Runtime.Serialization;

namespace ER.Attendant.Service
{
    [DataContract]
    public class LogFileContent
    {
        [DataMember]
        public string FileName
        {
            get; set;
        }
        [DataMember]
        public string Payload
        {
            get; set;
        }

        /// <summary>
        /// Leaves both properties null.
        /// </summary>
        public LogFileContent() { }

        public LogFileContent(string strFilePath)
        {
            this.FileName = strFilePath;
            // FileShare.ReadWrite allows reading a log that another process still has open for
            // writing.
            FileStream file = new FileStream(strFilePath, FileMode.Open,FileAccess.Read,FileShare.ReadWrite);
            using (StreamReader reader = new StreamReader(file))
            {
                this.Payload = reader.ReadToEnd();
            }
        }
    }
}

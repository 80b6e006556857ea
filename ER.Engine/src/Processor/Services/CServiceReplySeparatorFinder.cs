/*
 * Runs reply-separator detection on message text through pooled ReplySeparatorFinder objects. The
 * constructor reads the configuration once from Data\rsf.xml next to the executing assembly, using
 * DataContractSerializer. Every pooled finder is built from that one configuration. Proceed
 * measures the work with DateTime.Now and logs the elapsed time.
 */
using C2Common.LogFile;
using Common;
using ER.Configuration;
using ER.Engine.Processor.Text;
using ER.Shared.Text.Rsf;
using Settings.Actions;
using System;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Xml;


namespace ER.Engine.Processor.Services
{
    internal class CServiceReplySeparatorFinder : CServiceObjectsPool<ReplySeparatorFinder>
    {
        ReplySeparatorFinderConfig m_config;

        public CServiceReplySeparatorFinder()
        {
            string strDataFolder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            strDataFolder = Path.Combine(strDataFolder, "Data");

            // With the assembly in folder X, the file read is X\Data\rsf.xml.
            string strRsfConfigFilePath = Path.Combine(strDataFolder, "rsf.xml");

            // A missing file makes construction throw FileNotFoundException, so the service never
            // exists without its configuration.
            if (!File.Exists(strRsfConfigFilePath))
            {
                throw new FileNotFoundException("File not found " + strRsfConfigFilePath);
            }

            DataContractSerializer serializer = new DataContractSerializer(typeof(ReplySeparatorFinderConfig));

            using (XmlReader reader = XmlReader.Create(strRsfConfigFilePath))
            {
                m_config = serializer.ReadObject(reader) as ReplySeparatorFinderConfig;
            }
        }


        public ReplySeparatorFinderResult Proceed(string strText, EnumMailFormat format, IC2LogFile2 logFile)
        {
            DateTime dtStart = DateTime.Now;
            logFile.LogInfoMessage("RSF: Checking for available objects in RSF object pool.");

            // Set inside the lambda, which base.Proceed runs before it returns.
            ReplySeparatorFinderResult result = null;

            base.Proceed(logFile, x =>
            {
                result = x.Proceed(strText, format);
            });


            DateTime dtFinish = DateTime.Now;
            logFile.LogInfoMessage(string.Format("RSF: Finished. Time elapsed: {0}", dtFinish - dtStart));

            return result;
        }

        protected override ReplySeparatorFinder CreateItem(IC2LogFile2 logFile)
        {
            // The new finder keeps the logger of the call that created it, and later callers reuse
            // it with that same logger.
            return new ReplySeparatorFinder(m_config, logFile);
        }
    }
}

/*
 * Implements the attendant contract as one shared instance. Each LogType maps to a subfolder of
 * CommonApplicationData, then the product directory, then Logs: Engine to Service, SentItemsUpdate
 * to SentItemsUpdate, and ExchangeAgent to TransportAgent. The service-control operations build a
 * CServiceInstaller for the engine or sent-items executable beside this assembly and use 10-second
 * timeouts. Each operation reports errors as a FaultException carrying only the message text.
 */
using ER.Configuration;
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.ServiceModel;

namespace ER.Attendant.Service
{
    /// <summary>
    /// Single is required because CAttendantService passes an existing object to ServiceHost. The
    /// class keeps no fields, so concurrent calls share no state.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public class ServerAttendant : IServerAttendant
    {
        public String[] GetLogsNames(LogType type)
        {
            switch (type)
            {
                case LogType.Engine: return GetLogsNames("Service");
                case LogType.SentItemsUpdate: return GetLogsNames("SentItemsUpdate");
                case LogType.ExchangeAgent: return GetLogsNames("TransportAgent");
                // Reached only for a value outside the three names, such as an undefined integer
                // cast to LogType.
                default: throw new FaultException("Unsupported request type.");
            }
        }
        public Stream GetLog(String strFileName, LogType type)
        {
            switch (type)
            {
                case LogType.Engine: return DownloadLogIntern("Service", strFileName);
                case LogType.SentItemsUpdate: return DownloadLogIntern("SentItemsUpdate", strFileName);
                case LogType.ExchangeAgent: return DownloadLogIntern("TransportAgent", strFileName);
                default: throw new FaultException("Unsupported request type.");
            }
        }

        public void EngineStartService()
        {
            try
            {
                CServiceInstaller instChecker = new CServiceInstaller(CDefs.EngineServiceFileName);
                // StartService returns quietly for a service that is not installed, so the client
                // gets no fault in that case.
                instChecker.StartService(10);
            }
            catch (Exception e) { throw new FaultException(e.Message); }
        }
        public void EngineStopService()
        {
            try
            {
                CServiceInstaller instChecker = new CServiceInstaller(CDefs.EngineServiceFileName);
                instChecker.StopService(10);
            }
            catch (Exception e) { throw new FaultException(e.Message); }
        }
        public Boolean EngineServiceIsRunning()
        {
            try
            {
                CServiceInstaller instChecker = new CServiceInstaller(CDefs.EngineServiceFileName);
                // IsInstalled is checked first, so a service that is not installed reports false
                // instead of raising IsRunning's status error.
                return (instChecker.IsInstalled() && instChecker.IsRunning());
            }
            catch (Exception e) { throw new FaultException(e.Message); }
        }

        public void SiuStartService()
        {
            try
            {
                CServiceInstaller instChecker = new CServiceInstaller(CDefs.SentItemsUpdateServiceFileName);
                instChecker.StartService(10);
            }
            catch (Exception e) { throw new FaultException(e.Message); }
        }
        public void SiuStopService()
        {
            try
            {
                CServiceInstaller instChecker = new CServiceInstaller(CDefs.SentItemsUpdateServiceFileName);
                instChecker.StopService(10);
            }
            catch (Exception e) { throw new FaultException(e.Message); }
        }
        public Boolean SiuServiceIsRunning()
        {
            try
            {
                CServiceInstaller instChecker = new CServiceInstaller(CDefs.SentItemsUpdateServiceFileName);
                return (instChecker.IsInstalled() && instChecker.IsRunning());
            }
            catch (Exception e) { throw new FaultException(e.Message); }
        }

        public string GetEnvironmentInfo()
        {
            try
            {
                var info = new CEnvironmentInfoReader();
                // Proceed already turns its own failures into returned text, so a fault here comes
                // only from outside it.
                return info.Proceed();
            }
            catch (Exception e) { throw new FaultException(e.Message); }
        }

        public string GetProductVersion()
        {
            try
            {
                return Assembly.GetExecutingAssembly().GetName().Version.ToString();
            }
            catch (Exception e) { throw new FaultException(e.Message); }
        }

        private String[] GetLogsNames(String strLogDirName)
        {
            try
            {
                // Returns bare file names from the top level only. A missing folder raises an
                // error that becomes a fault.
                return (from string x in Directory.GetFiles(CombinePathToFolder(strLogDirName))
                        select Path.GetFileName(x)).ToArray();
            }
            catch (Exception e) { throw new FaultException(e.Message); }
        }
        private Stream DownloadLogIntern(String strLogDirName, String strLogName)
        {
            try
            {
                // GetFileName removes any directory part the client sends, so "..\\x.log" becomes
                // "x.log" and only files directly in the log folder are opened.
                String tmp = Path.Combine(CombinePathToFolder(strLogDirName), Path.GetFileName(strLogName));
                if (!File.Exists(tmp))
                    throw new Exception(String.Format("File {0} do not exists in {1} folder."
                        , strLogName, strLogDirName));
                // FileShare.ReadWrite allows the log to be opened while the owning service still
                // has it open for writing.
                return new FileStream(tmp, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            }
            catch (Exception e) { throw new FaultException(e.Message); }
        }

        private String CombinePathToFolder(String strLogDirName)
        {
            // On a typical system this gives, for example, C:\ProgramData\<product
            // dir>\Logs\Service.
            var folder = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);

            return Path.Combine(Path.Combine(Path.Combine(folder
                , CProductConfig.ProductDirectoryName), "Logs"), strLogDirName);
        }
    }
}

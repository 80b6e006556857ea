/*
 * Holds the environment script download address and the two service executable names that
 * ServerAttendant passes to CServiceInstaller.
 */
namespace ER.Attendant.Service
{
    static class CDefs
    {
        public const string UrlScriptEnvironmentReader = "https://config.vendor.example/exchange-rules/EnvironmentReader.ps1";

        public const string SentItemsUpdateServiceFileName = @"CalneLia.ER.SentItemsUpdate.Service.exe";
        public const string EngineServiceFileName = @"CalneLia.ER.Engine.Service.exe";
    }
}

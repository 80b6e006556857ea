using ER.Engine.Common;

namespace ER.Agent.Lib
{
    /// <summary>
    /// WCF client for the engine's file compressor, without authentication as the engine serves it.
    /// </summary>
    internal class CEngineCallerFileCompressor : CEngineCallerT<IFileCompressor>
    {
        public CEngineCallerFileCompressor(string strUrl)
            : base(strUrl)
        {
            AuthenticationMode = EnumClientAuthenticationMode.None;
        }
    }
}

/*
 * Defines the WCF contract: listing and streaming three kinds of log file, controlling and
 * querying two services, and reporting environment text and product version. Each LogType value is
 * marked EnumMember so all three can be serialized.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.ServiceModel;

namespace ER.Attendant.Service
{
    [ServiceContract]
    public interface IServerAttendant
    {
        [OperationContract]
        String[] GetLogsNames(LogType type);

        [OperationContract]
        Stream GetLog(String strFileName, LogType type);

        [OperationContract]

        void EngineStartService();
        [OperationContract]
        void EngineStopService();
        [OperationContract]
        Boolean EngineServiceIsRunning();

        [OperationContract]
        void SiuStartService();
        [OperationContract]
        void SiuStopService();
        [OperationContract]
        Boolean SiuServiceIsRunning();

        [OperationContract]
        string GetEnvironmentInfo();

        [OperationContract]
        string GetProductVersion();
    }

    [DataContract(Namespace="http://www.vendor.example")]
    public enum LogType
    {
        [EnumMember]
        Engine,
        [EnumMember]
        SentItemsUpdate,
        [EnumMember]
        ExchangeAgent
    };
}

/*
 * Runs as a Windows service that, on start, opens a local IPC remoting channel and publishes two
 * singleton remote objects, CSentItemsUpdater and CSentItemsUpdaterEnvironment. It then starts the
 * email queue processing thread held in GlobalObjects. On stop it unregisters the channel and
 * shuts that thread down. Progress and errors are written to the shared GlobalObjects log file.
 */
namespace SentItemsUpdater.Service
{
  using System;
  using System.Security.Principal;
  using System.ServiceProcess;
  using System.Runtime.Remoting;
  using System.Runtime.Remoting.Channels;
  using System.Runtime.Remoting.Channels.Ipc;
  using System.Collections;
  using System.Runtime.Serialization.Formatters;

  public class ServiceSentItemsUpdater : System.ServiceProcess.ServiceBase
  {
    IpcChannel ipc;
    System.ComponentModel.IContainer components;

    /// <summary>
    /// Binary formatters for both directions of the channel; the server one gets its filter level
    /// in OnStart before the channel is built.
    /// </summary>
    BinaryServerFormatterSinkProvider serverProv = new BinaryServerFormatterSinkProvider();
    BinaryClientFormatterSinkProvider clientProv = new BinaryClientFormatterSinkProvider();

    public ServiceSentItemsUpdater()
    {
      InitializeComponent();      
    }

    protected override void OnStart(string[] args)
    {
      try
      {
        GlobalObjects.Instance.LogFile.LogInfo("Starting service.");

        // Low limits which types the binary formatter will deserialize from incoming client
        // messages.
        serverProv.TypeFilterLevel=TypeFilterLevel.Low;

        // The Everyone SID is translated to its account name, which depends on the system
        // language, so any local user may connect to the pipe.
        SecurityIdentifier sec=new SecurityIdentifier(WellKnownSidType.WorldSid,null);
        NTAccount ac=(NTAccount)sec.Translate(typeof(NTAccount));
        string AuthorizedGroup=ac.Value;

        Hashtable props=new Hashtable();
        props["portName"]="C2SentItemsUpdaterServerPro";
        props["authorizedGroup"]=AuthorizedGroup;

        // The channel takes the formatter providers here, so their settings must already be in
        // place.
        ipc=new IpcChannel(props,clientProv,serverProv);

        GlobalObjects.Instance.LogFile.LogInfo("Registering ipc channel...");
        GlobalObjects.Instance.LogFile.LogInfo("PortName: "+(string)props["portName"]);
        GlobalObjects.Instance.LogFile.LogInfo("AuthorizedGroup: "+(string)props["authorizedGroup"]);

        ChannelServices.RegisterChannel(ipc,false);

        GlobalObjects.Instance.LogFile.LogInfo("Registering objects...");

        string SentItemsUpdaterDotRem="C2SentItemsUpdaterPro.rem";
        GlobalObjects.Instance.LogFile.LogInfo("SentItemsUpdaterDotRem: "+SentItemsUpdaterDotRem);
        // Singleton mode means one server instance answers every client call on this URI.
        RemotingConfiguration.RegisterWellKnownServiceType(typeof(CSentItemsUpdater),SentItemsUpdaterDotRem,WellKnownObjectMode.Singleton);

        string SentItemsUpdaterEnvironmentDotRem="C2SentItemsUpdaterEnvironmentPro.rem";
        GlobalObjects.Instance.LogFile.LogInfo("SentItemsUpdaterEnvironmentDotRem: "+SentItemsUpdaterEnvironmentDotRem);
        RemotingConfiguration.RegisterWellKnownServiceType(typeof(CSentItemsUpdaterEnvironment),SentItemsUpdaterEnvironmentDotRem,WellKnownObjectMode.Singleton);

        GlobalObjects.Instance.CEmailQueueProcessingThread.Create();
      }
      catch(Exception ex)
      {
        // Failures are logged and not rethrown, so the service still reports as started.
        GlobalObjects.Instance.LogFile.LogException(ex,"On start service error.");
      }
    }

    protected override void OnStop()
    {
      GlobalObjects.Instance.LogFile.LogInfo("Stopping service.");

      // ipc is still null when OnStart threw before creating the channel.
      if(ipc!=null) ChannelServices.UnregisterChannel(ipc);

      GlobalObjects.Instance.CEmailQueueProcessingThread.Shutdown();

      GlobalObjects.Instance.LogFile.LogInfo("Service stopped.");
    }

    private void InitializeComponent()
    {
      this.ServiceName = "ServiceSentItemsUpdater";
    }

    protected override void Dispose( bool disposing )
    {
      if(disposing && components != null) components.Dispose();
      base.Dispose(disposing);
    }
  }
}

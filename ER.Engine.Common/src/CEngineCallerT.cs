/*
 * Builds and holds a typed WCF client proxy for one service URL, using a basic HTTP, named-pipe or
 * net.tcp binding chosen from the URL scheme or given directly. The proxy is created lazily. The
 * first read of Service configures the binding from the authentication mode, credentials, timeouts
 * and security settings in the protected properties, builds a ChannelFactory through the
 * overridable GetChannelFactory, and creates the channel. Those settings must be assigned before
 * that first read, because later changes take effect only after Reset or Create closes the
 * factory. Dispose closes the factory and ignores any error from doing so.
 */
using System;
using System.Linq;
using System.ServiceModel;
using System.Net;
using System.ServiceModel.Security;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;


namespace ER.Engine.Common
{
 public class CEngineCallerT<TIface> : IDisposable
 {
  /// <summary>
  /// Stores the URL and binding type as given, without reading the scheme the way Create does.
  /// Nothing is checked until EnsureChannelOpened builds the endpoint.
  /// </summary>
  public CEngineCallerT(string strUrl, EnumClientBindingType bindigType)
  {
   m_strUrl = strUrl;
   m_bindigType = bindigType;
  }

  /// <summary>
  /// Picks the binding from the URL scheme. A URL that Uri cannot parse, or one with any scheme not
  /// matched in Create, throws here.
  /// </summary>
  public CEngineCallerT(string strUrl)
  {
   Create(strUrl);
  }

  /// <summary>
  /// Leaves the URL and binding type unset, so a derived class supplies them through Create.
  /// </summary>
  protected CEngineCallerT()
  {}

  #region public properties

  public string Url
  {
   get { return m_strUrl; }
  }

  /// <summary>
  /// Defaults to Windows (see the field). With a net.tcp binding, only None and External are
  /// accepted; any other mode, including this default, makes EnsureChannelOpened throw
  /// InvalidOperationException.
  /// </summary>
  protected EnumClientAuthenticationMode AuthenticationMode
  {
   get {return m_authenticationMode; }
   set { m_authenticationMode = value; }
  }

  protected NetworkCredential Credentials
  {
   get { return m_credentials; }
   set { m_credentials = value; }
  }

  protected CTimeouts Timeouts
  {
   get { return m_timeouts; }
   set { m_timeouts = value; }
  }

  /// <summary>
  /// MessageCredentialType, SecurityMode and TcpClientCredentialType are read only for net.tcp
  /// under External authentication. They are copied onto the NetTcpBinding as they stand.
  /// </summary>
  protected MessageCredentialType MessageCredentialType
  {
   get { return m_messageCredentialType; } 
   set { m_messageCredentialType = value; }
  }

  protected SecurityMode SecurityMode
  {
   get { return m_securityMode; }
   set { m_securityMode = value; }
  }

  /// <summary>
  /// Used only under External authentication, as the check applied to the service certificate; it
  /// defaults to ChainTrust.
  /// </summary>
  protected X509CertificateValidationMode X509CertificateValidationMode
  {
   get { return m_x509CertValidationMode; }
   set { m_x509CertValidationMode = value; }
  }

  protected TcpClientCredentialType TcpClientCredentialType
  {
   get { return m_tcpClientCredentialTyp; }
   set { m_tcpClientCredentialTyp = value; }
  }

  #endregion //public properties

  #region private methods

  protected void Create(string strUrl)
  {
   Reset();

   m_strUrl = strUrl;

   Uri uri = new Uri(strUrl);
   switch (uri.Scheme)
   {
    case "http":
     m_bindigType = EnumClientBindingType.bindingHttp;
     break;

    case "net.pipe":
     m_bindigType = EnumClientBindingType.biningNamedPipes;
     break;

    case "net.tcp":
     m_bindigType = EnumClientBindingType.bidingNetTcp;
     break;

    default:
     throw new ArgumentException(string.Format("Failed to get protocol type from url: '{0}'", strUrl));
   }
  }

  /// <summary>
  /// Closing the factory also closes the channels it created. m_service keeps the old reference
  /// until the next Service read replaces it.
  /// </summary>
  protected void Reset()
  {
   if (m_factory != null)
   {
    m_factory.Close();
    m_factory = null;
   }
  }

  #endregion //private methods

  #region service proxy 
  /// <summary>
  /// Channel created by the current factory; it is replaced each time a new factory is built.
  /// </summary>
  TIface m_service;
  /// <summary>
  /// Every read goes through EnsureChannelOpened. The first read does all the binding work, and
  /// later reads return the same channel.
  /// </summary>
  public TIface Service
  {
   get
   {
    EnsureChannelOpened();
    return m_service;
   } 
  }

  /// <summary>
  /// A non-null m_factory is the only marker that the proxy is already built, so Reset is what
  /// forces a rebuild.
  /// </summary>
  protected void EnsureChannelOpened()
  {
   if (m_factory != null)
   {
    return;
   }

   // Build binding
   Binding binding = null;
   EndpointAddress address = null;

   switch (m_bindigType)
   {
    case EnumClientBindingType.bindingHttp:

     // Under None the binding has no security. Under Windows and External, credentials go over the
     // transport only, using Windows or Basic HTTP authentication. A mode outside these three
     // cases keeps this default-constructed binding.
     BasicHttpBinding httpBinding = new BasicHttpBinding();

     switch (m_authenticationMode)
     {
      case EnumClientAuthenticationMode.Windows:

       httpBinding = new BasicHttpBinding(BasicHttpSecurityMode.TransportCredentialOnly);

       httpBinding.Security.Transport.ClientCredentialType = HttpClientCredentialType.Windows;
       httpBinding.Security.Message.ClientCredentialType = BasicHttpMessageCredentialType.UserName;       
      break;

      case EnumClientAuthenticationMode.External:

       httpBinding = new BasicHttpBinding(BasicHttpSecurityMode.TransportCredentialOnly);

       httpBinding.Security.Transport.ClientCredentialType = HttpClientCredentialType.Basic;
       httpBinding.Security.Message.ClientCredentialType = BasicHttpMessageCredentialType.UserName;       
      break;

      case EnumClientAuthenticationMode.None:

       httpBinding = new BasicHttpBinding(BasicHttpSecurityMode.None);
       
       httpBinding.Security.Transport.ClientCredentialType = HttpClientCredentialType.None;
      break;
     }

     // Quotas are raised for large messages. 500 * 1024 * 1024 = 524,288,000 bytes for arrays, and
     // 1024^3 = 1,073,741,824 bytes for reads, received messages and the buffer. In buffered mode
     // MaxBufferSize has to match MaxReceivedMessageSize, so both get the same value.
     httpBinding.ReaderQuotas.MaxStringContentLength = Int32.MaxValue;
     httpBinding.ReaderQuotas.MaxArrayLength = 500 * 1024 * 1024;
     httpBinding.ReaderQuotas.MaxBytesPerRead = 1024 * 1024 * 1024;
     httpBinding.MaxReceivedMessageSize = 1024 * 1024 * 1024;
     httpBinding.MaxBufferSize = 1024 * 1024 * 1024;

     
     binding = httpBinding;
     address = new EndpointAddress(m_strUrl);
    break;

    case EnumClientBindingType.biningNamedPipes:
     NetNamedPipeBinding pipeBinding = new NetNamedPipeBinding();
     
     pipeBinding.ReaderQuotas.MaxStringContentLength = Int32.MaxValue;
     pipeBinding.ReaderQuotas.MaxArrayLength = Int32.MaxValue;
     pipeBinding.ReaderQuotas.MaxBytesPerRead = Int32.MaxValue;
     pipeBinding.MaxReceivedMessageSize = 1024 * 1024 * 1024;

     binding = pipeBinding;
     address = new EndpointAddress(m_strUrl);
    break;

    case EnumClientBindingType.bidingNetTcp:

     NetTcpBinding tcpBinding = new NetTcpBinding();

     switch (m_authenticationMode)
     {
      case EnumClientAuthenticationMode.None:
      tcpBinding.Security.Mode = SecurityMode.None;
      break;

      case EnumClientAuthenticationMode.External:
       // External over TCP takes the security mode and both credential types from the protected
       // properties, so the caller or a derived class must set all three first.
       tcpBinding.Security.Mode = SecurityMode;
       tcpBinding.Security.Message.ClientCredentialType = MessageCredentialType;
       tcpBinding.Security.Transport.ClientCredentialType = TcpClientCredentialType;
      break;

      default:
      throw new InvalidOperationException("Only None securiry mode is supported in net tcp binding");      
     }     

     tcpBinding.ReaderQuotas.MaxStringContentLength = Int32.MaxValue;
     tcpBinding.ReaderQuotas.MaxArrayLength = Int32.MaxValue;
     tcpBinding.ReaderQuotas.MaxBytesPerRead = Int32.MaxValue;
     tcpBinding.MaxReceivedMessageSize = 1024 * 1024 * 1024;


     binding = tcpBinding;
     address = new EndpointAddress(m_strUrl);
    break;
   }

   // Without a CTimeouts object the binding keeps its own default timeouts.
   if (m_timeouts != null)
   {
    binding.OpenTimeout = m_timeouts.OpenTimeout;
    binding.CloseTimeout = m_timeouts.CloseTimeout;
    binding.ReceiveTimeout = m_timeouts.ReadTimeout;
    binding.SendTimeout = m_timeouts.WriteTimeout;
   }

   // Build factory
   m_factory = GetChannelFactory(binding, address);

   // Credentials are placed on the factory before CreateChannel, which is when they take effect.
   // External mode without Credentials throws ArgumentException.
   if (m_authenticationMode == EnumClientAuthenticationMode.External)
   {
    if (m_credentials == null)
    {
     throw new ArgumentException("There are no user credentials provided. The user credentials are required to use selected authentication mode.");
    }

    m_factory.Credentials.UserName.UserName = m_credentials.UserName;
    m_factory.Credentials.UserName.Password = m_credentials.Password;
    m_factory.Credentials.ServiceCertificate.Authentication.CertificateValidationMode = X509CertificateValidationMode;
   }
   
   // this behaviour removes responsibility of the developer to fix MaxObjectsInGraph
   foreach (OperationDescription op in m_factory.Endpoint.Contract.Operations)
   {
    // Raising MaxItemsInObjectGraph on each operation before CreateChannel lets large object
    // graphs deserialize. Operations that use another serializer have no such behavior and are
    // skipped.
    DataContractSerializerOperationBehavior dataContractBehavior =
     op.Behaviors.Find<DataContractSerializerOperationBehavior>();

    if (dataContractBehavior != null)
    {
     dataContractBehavior.MaxItemsInObjectGraph = int.MaxValue;
    }
   }

   m_service = m_factory.CreateChannel();
  }

  /// <summary>
  /// Derived classes can override this to return their own factory for the same binding and
  /// address.
  /// </summary>
  protected virtual ChannelFactory<TIface> GetChannelFactory(Binding binding, EndpointAddress addressEndpoint)
  {
   return new ChannelFactory<TIface>(binding, addressEndpoint);
  }

  #endregion //service proxy

  #region private variables
  private ChannelFactory<TIface> m_factory;
  
  private string           m_strUrl;
  private EnumClientBindingType m_bindigType;
  
  
  private EnumClientAuthenticationMode m_authenticationMode = EnumClientAuthenticationMode.Windows;
  
  private NetworkCredential m_credentials;
  
  private CTimeouts m_timeouts;

  private MessageCredentialType    m_messageCredentialType;
  private TcpClientCredentialType  m_tcpClientCredentialTyp;
  private SecurityMode             m_securityMode;
  private X509CertificateValidationMode m_x509CertValidationMode = X509CertificateValidationMode.ChainTrust;

  #endregion //private variables

  #region CTimeouts

  /// <summary>
  /// Immutable set of four timeouts. ReadTimeout is applied as the binding's ReceiveTimeout and
  /// WriteTimeout as its SendTimeout.
  /// </summary>
  public class CTimeouts
  {
   public TimeSpan OpenTimeout
   {
    get; private set;
   }

   public TimeSpan CloseTimeout
   {
    get; private set;
   }

   public TimeSpan ReadTimeout
   {
    get; private set;
   }

   public TimeSpan WriteTimeout
   {
    get; private set;
   }
   
   public CTimeouts(TimeSpan open, TimeSpan close, TimeSpan read, TimeSpan write)
   {
    OpenTimeout   = open;
    CloseTimeout  = close;
    ReadTimeout   = read;
    WriteTimeout  = write;
   }
  }

  #endregion // CTimeouts

  #region IDisposable Members
  /// <summary>
  /// Any exception from closing the factory is swallowed, so disposal does not throw.
  /// </summary>
  public void Dispose()
  {
   try
   {
    Reset();
   }
   catch
   { }
  }

  #endregion
 }

}

/*
 * Provides a WCF duplex client for the cloud storage service. Every constructor sets the same
 * certificate authentication, message-level security with user-name credentials, chain-trust
 * certificate validation, credentials and callback. They differ only in the address, the binding
 * type and the timeouts. GetChannelFactory is overridden to return a duplex factory bound to
 * Callback, so the service can call back into this client.
 */
using System;
using System.Net;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Security;
using ER.CloudStorage.Common;
using ER.Engine.Common;

namespace ER.Engine
{
    internal class CEngineCallerCloudStorage : CEngineCallerT<ICloudStorage>
    {
        /// <summary>
        /// Receives the calls the service makes back to this client; it is handed to the duplex
        /// factory as the callback instance.
        /// </summary>
        public ICloudStorageCallback Callback { get; private set; }

        /// <summary>
        /// For subclasses and with no address; here the last two CTimeouts values are one hour,
        /// where the public constructors use ten hours.
        /// </summary>
        protected CEngineCallerCloudStorage(ICloudStorageCallback callback)
        {
            this.AuthenticationMode = EnumClientAuthenticationMode.Certificate;
            this.SecurityMode = SecurityMode.Message;
            this.MessageCredentialType = MessageCredentialType.UserName;
            this.X509CertificateValidationMode = X509CertificateValidationMode.ChainTrust;
            this.Credentials = new NetworkCredential("calnelia", "<password>");
            this.Callback = callback;
			this.Timeouts = new CTimeouts(TimeSpan.FromMinutes(1.0), TimeSpan.FromMinutes(1.0), TimeSpan.FromHours(1.0), TimeSpan.FromHours(1.0));
        }

        /// <summary>
        /// The binding type is left to the base constructor; the first two timeouts are one minute
        /// and the last two are ten hours.
        /// </summary>
        public CEngineCallerCloudStorage(string strUrl, ICloudStorageCallback callback)
            : base(strUrl)
        {
            this.AuthenticationMode = EnumClientAuthenticationMode.Certificate;
            this.SecurityMode = SecurityMode.Message;
            this.MessageCredentialType = MessageCredentialType.UserName;
            this.X509CertificateValidationMode = X509CertificateValidationMode.ChainTrust;
            this.Credentials = new NetworkCredential("calnelia", "<password>");
            this.Callback = callback;
			this.Timeouts = new CTimeouts(TimeSpan.FromMinutes(1.0), TimeSpan.FromMinutes(1.0), TimeSpan.FromHours(10.0), TimeSpan.FromHours(10.0));
        }
        /// <summary>
        /// Same settings as the address-only constructor, except that the caller chooses the
        /// binding type.
        /// </summary>
        public CEngineCallerCloudStorage(string strUrl, EnumClientBindingType bindigType, ICloudStorageCallback callback)
            : base(strUrl, bindigType)
        {
            this.AuthenticationMode = EnumClientAuthenticationMode.Certificate;
            this.SecurityMode = SecurityMode.Message;
            this.MessageCredentialType = MessageCredentialType.UserName;
            this.X509CertificateValidationMode = X509CertificateValidationMode.ChainTrust;
            this.Credentials = new NetworkCredential("calnelia", "<password>");
            this.Callback = callback;
            this.Timeouts = new CTimeouts(TimeSpan.FromMinutes(1.0), TimeSpan.FromMinutes(1.0), TimeSpan.FromHours(10.0), TimeSpan.FromHours(10.0));
        }

        /// <summary>
        /// Returns a DuplexChannelFactory, which needs a callback object. The cast to object
        /// selects the overload that takes a plain callback instance rather than an
        /// InstanceContext.
        /// </summary>
        protected override ChannelFactory<ICloudStorage> GetChannelFactory(Binding binding, EndpointAddress addressEndpoint)
        {
            return new DuplexChannelFactory<ICloudStorage>((object)this.Callback, binding, addressEndpoint);
        }
    }
}

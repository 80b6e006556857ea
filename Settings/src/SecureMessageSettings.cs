using System.Runtime.Serialization;
using ER.Shared.Settings.Disclaimers;

namespace Settings
{
    /// <summary>
    /// How secure messages are wrapped: the HTML body of the envelope that carries them.
    /// </summary>
    [DataContract(Namespace = "http://www.calnelia.com")]
    public class SecureMessageSettings
    {
        [DataMember]
        public TemplateTextHtml EnvelopeBodyTemplate { get; set; } = new TemplateTextHtml();
    }
}

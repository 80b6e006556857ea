using C2Common.LogFile;
using Common;
using ER.Shared.Placeholders;
using ER.Shared.RulesProcessor.Cache;

namespace ER.Shared.RulesProcessor.Parser
{
    /// <summary>
    /// What a parser fills placeholders from: the sender's directory properties and the names the
    /// users cache reads, the message, the log, the shared services, the template's placeholders
    /// (null: every {Name} of the template is a sender property) and the organization.
    /// </summary>
    public class CParserContext
    {
        public CParserContext(ADPropertiesCollection senderProperties, ADPropertyNamesCollection propertyNames, IMessageProperties message,
                              IC2LogFile2 log, IServicesContainer services, PlaceholdersCollection placeholders, COrganizationContext organizationContext)
        {
            SenderProperties = senderProperties;
            PropertyNames = propertyNames;
            Message = message;
            Log = log;
            Services = services;
            Placeholders = placeholders;
            OrganizationContext = organizationContext;
        }

        public ADPropertiesCollection SenderProperties { get; private set; }

        public ADPropertyNamesCollection PropertyNames { get; private set; }

        public IMessageProperties Message { get; private set; }

        public IC2LogFile2 Log { get; private set; }

        public IServicesContainer Services { get; private set; }

        public PlaceholdersCollection Placeholders { get; private set; }

        public COrganizationContext OrganizationContext { get; private set; }
    }
}

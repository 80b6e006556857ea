using System;
using Common;
using ER.Shared.RulesProcessor.Cache;

namespace ER.Shared.RulesProcessor
{
    /// <summary>
    /// What rule processing draws on: the time, the log, the directory caches, shared services,
    /// options, demo markers and the organization the message belongs to.
    /// </summary>
    public interface IRulesProcessorContext
    {
        DateTime GetTime();

        IAgentLogFile AgentLogFile { get; }

        IDemoMarkers DemoMarkers { get; }

        bool HexHtmlEntities { get; }

        IServicesContainer Services { get; }

        CUserFilterOptions UserFilterOptions { get; }

        IAdGroupsCache GroupsCache { get; }

        IAdUsersCache UsersCache { get; }

        COrganizationContext OrganizationContext { get; }
    }

    /// <summary>
    /// Whether a sender or recipient whose location the message does not say is looked up in the
    /// directory to tell internal from external.
    /// </summary>
    public class CUserFilterOptions
    {
        public bool DeepSenderAdSearch { get; set; }

        public bool DeepRecipientAdSearch { get; set; }
    }

    /// <summary>
    /// The tenant and organization a message is processed for.
    /// </summary>
    public class COrganizationContext
    {
        public COrganizationContext(string strTenant, string strOrganizationId)
        {
            Tenant = strTenant;
            OrganizationId = strOrganizationId;
        }

        public string Tenant { get; set; }

        public string OrganizationId { get; set; }
    }

    /// <summary>
    /// Markers added to processed messages in demo mode, one per body format.
    /// </summary>
    public interface IDemoMarkers
    {
        bool AddMarkers { get; }

        string HtmlMarker { get; }

        string PlainTextMarker { get; }

        string RtfMarker { get; }
    }
}

using System;
using C2Common.LogFile;
using Common;
using ER.Shared.Settings.Disclaimers;

namespace ER.Shared.MessageComposition.Processor
{
    /// <summary>
    /// What the three executors share: the placeholder and reply-separator callbacks, the log,
    /// and turning a section template into its final content.
    /// </summary>
    public abstract class CMessageCompositionExecutorBase
    {
        protected CMessageCompositionExecutorBase(IAgentLogFile log)
        {
            m_log = log;
        }

        /// <summary>
        /// Turns a section template into its final content; without it the template is used as it is.
        /// </summary>
        public Func<string, string> PlaceholdersReplacer { get; set; }

        /// <summary>
        /// Returns the position of the reply separator in the body it is given, negative when there
        /// is none; without it a section placed after the reply message goes to the end.
        /// </summary>
        public Func<string, int> PositionFinder { get; set; }

        public abstract CMessageCompositionExecutorResultBody Proceed();

        /// <summary>
        /// The section's final content, or null when it is hidden or its template is empty; the
        /// template is encoded for the body's format before its placeholders are replaced.
        /// </summary>
        protected string Render(CompositionSectionBase section, Func<string, string> encode = null)
        {
            if (section == null || !section.Visible || string.IsNullOrEmpty(section.Content))
            {
                return null;
            }
            string strContent = encode == null ? section.Content : encode(section.Content);
            return PlaceholdersReplacer == null ? strContent : PlaceholdersReplacer(strContent);
        }

        /// <summary>
        /// Where a bottom section goes in the body: the reply separator's position when the section
        /// asks for it and one is found, otherwise -1 (the end).
        /// </summary>
        protected int FindAfterReplyPosition(CompositionSectionBottom section, string strBody)
        {
            if (!section.AfterReplyMessage || PositionFinder == null)
            {
                return -1;
            }
            int nPosition = PositionFinder(strBody);
            if (nPosition < 0 || nPosition > strBody.Length)
            {
                return -1;
            }
            m_log.LogInfoMessage(string.Format("Message composition: bottom section placed at the reply separator ({0}).", nPosition),
                EnumC2LogFileLevel.Detailed);
            return nPosition;
        }

        protected readonly IAgentLogFile m_log;
    }
}

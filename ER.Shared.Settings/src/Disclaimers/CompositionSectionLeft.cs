/*
 * Section to the left of the body, hidden by default.
 */
using System.Runtime.Serialization;
using ER.Shared.Settings;

namespace ER.Shared.Settings.Disclaimers
{
    [DataContract(Namespace = "http://www.calnelia.com")]
    public class CompositionSectionLeft : CompositionSectionBase
    {
        /// <summary>
        /// Overrides the base default of visible.
        /// </summary>
        public CompositionSectionLeft()
        {
            Visible = false;
        }

        public CompositionSectionLeft(bool bVisible, string strContent, CompositionSectionOptions options)
            : base(bVisible, strContent, options)
        {
        }

        public override string DisplayName
        {
            get { return "Left"; }
        }
    }
}

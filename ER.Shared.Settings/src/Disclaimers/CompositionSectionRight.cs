/*
 * Section to the right of the body, hidden by default.
 */
using System.Runtime.Serialization;
using ER.Shared.Settings;

namespace ER.Shared.Settings.Disclaimers
{
    [DataContract(Namespace = "http://www.calnelia.com")]
    public class CompositionSectionRight : CompositionSectionBase
    {
        /// <summary>
        /// Overrides the base default of visible.
        /// </summary>
        public CompositionSectionRight()
        {
            Visible = false;
        }

        public CompositionSectionRight(bool bVisible, string strContent,
            CompositionSectionOptions options)
            : base(bVisible, strContent, options)
        {
        }

        public override string DisplayName
        {
            get { return "Right"; }
        }
    }
}

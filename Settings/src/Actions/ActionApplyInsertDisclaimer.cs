/*
 * Specializes the message composition action for disclaimer insertion. After the base builds its
 * layout, the constructor shows only the bottom block in the HTML, RTF and plain text layouts,
 * with AfterReplyMessage cleared on each. The display name comes from the resources.
 */
using System.Runtime.Serialization;
using ER.Shared.Settings.Disclaimers;
using Settings.Properties;
using ER.Shared.Settings.Actions;

namespace Settings.Actions
{
    [DataContract(Namespace = "http://www.calnelia.com")]
    public class ActionApplyInsertDisclaimer : ActionApplyMessageComposition
    {
        public ActionApplyInsertDisclaimer()
            : base()
        {
            //Configure defaults for Blat like functionality: 
            //setting default bottom disclaimer insertion only
            CompositionLayout.Html.Top.Visible = false;
            // Only HTML also has left and right blocks, which are hidden as well. These
            // assignments rely on the base constructor having already created every layout object.
            CompositionLayout.Html.Bottom.Visible = true;
            CompositionLayout.Html.Left.Visible = false;
            CompositionLayout.Html.Right.Visible = false;
            CompositionLayout.Html.Bottom.AfterReplyMessage = false;

            CompositionLayout.Rtf.Top.Visible = false;
            CompositionLayout.Rtf.Bottom.Visible = true;
            CompositionLayout.Rtf.Bottom.AfterReplyMessage = false;

            CompositionLayout.PureText.Top.Visible = false;
            CompositionLayout.PureText.Bottom.Visible = true;
            CompositionLayout.PureText.Bottom.AfterReplyMessage = false;
        }

        //
        // DisplayName
        //
        public override string DisplayName
        {
            get
            {
                return Resources.IDS_ACTION_NAME_INSERT_DISCLAIMER;
            }
        }
    }
}

/*
 * Preset message-composition action that turns on every layout area: top, bottom, left and right
 * in HTML, and top and bottom in RTF and plain text. It also widens the HTML top, bottom and
 * original-message areas to both sides. The base constructor runs first, so these assignments
 * override whatever layout it creates.
 */
using System.Runtime.Serialization;
using ER.Shared.Settings.Actions;

namespace Settings.Actions
{
	[DataContract(Namespace = "http://www.calnelia.com")]
	public class ActionApplyFullComposition : ActionApplyMessageComposition
	{
		public ActionApplyFullComposition()
		{
			// visible areas
			this.CompositionLayout.Html.Top.Visible = true;
			this.CompositionLayout.Html.Bottom.Visible = true;
			this.CompositionLayout.Html.Left.Visible = true;
			this.CompositionLayout.Html.Right.Visible = true;

			// expand areas
			this.CompositionLayout.Html.Top.ExpandLeft = true;
			this.CompositionLayout.Html.Top.ExpandRight = true;
			this.CompositionLayout.Html.Bottom.ExpandLeft = true;
			this.CompositionLayout.Html.Bottom.ExpandRight = true;
			this.CompositionLayout.Html.OriginalMessage.ExpandLeft = true;
			this.CompositionLayout.Html.OriginalMessage.ExpandRight = true;

			// rtf
			this.CompositionLayout.Rtf.Top.Visible = true;
			this.CompositionLayout.Rtf.Bottom.Visible = true;

			// pure text
			this.CompositionLayout.PureText.Top.Visible = true;
			this.CompositionLayout.PureText.Bottom.Visible = true;
		}

		public override string DisplayName
		{
			get
			{
				return Properties.Resources.IDS_ACTION_NAME_APPLY_FULL_COMPOSITION;
			}
		}

	}
}

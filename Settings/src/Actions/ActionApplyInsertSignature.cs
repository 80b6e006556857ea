/*
 * Preset composition action that shows only the bottom area in each of the HTML, RTF and
 * plain-text layouts and hides the rest. Because the base constructor runs first, these
 * assignments override its layout defaults.
 */
using System.Runtime.Serialization;
using ER.Shared.Settings.Actions;

namespace Settings.Actions
{
	[DataContract(Namespace = "http://www.calnelia.com")]
	public class ActionApplyInsertSignature : ActionApplyMessageComposition
	{
		public ActionApplyInsertSignature()
		{
			// visible areas
			this.CompositionLayout.Html.Top.Visible = false;
			this.CompositionLayout.Html.Bottom.Visible = true;
			this.CompositionLayout.Html.Left.Visible = false;
			this.CompositionLayout.Html.Right.Visible = false;

			// after reply message
			this.CompositionLayout.Html.Bottom.AfterReplyMessage = true;

			// rtf
			this.CompositionLayout.Rtf.Top.Visible = false;
			this.CompositionLayout.Rtf.Bottom.Visible = true;

			this.CompositionLayout.Rtf.Bottom.AfterReplyMessage = true;

			// pure text
			this.CompositionLayout.PureText.Top.Visible = false;
			this.CompositionLayout.PureText.Bottom.Visible = true;

			this.CompositionLayout.PureText.Bottom.AfterReplyMessage = true;
		}

		public override string DisplayName
		{
			get
			{
				return Properties.Resources.IDS_ACTION_NAME_INSERT_SIGNATURE;
			}
		}

	}
}

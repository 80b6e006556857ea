/*
 * Presents a sender-photo placeholder in a property grid as a single field-name entry, read
 * through the base class's GetPlaceholder, so no typed reference is kept.
 */
using System.ComponentModel;
using ER.Shared.Placeholders;
using TXTextControl;
using C2Common;

namespace C2HtmlEditor.HTML.SourceView.Objects
{
	internal class CObjectDescSourcePlaceholderSenderPhoto:CObjectDescSourcePlaceholderCommon
	
	{		
		#region ctors
		public CObjectDescSourcePlaceholderSenderPhoto(TextField field,PlaceholderSenderPhoto placeholder)
			:base(field,placeholder)
		{
		}
		#endregion//ctors
	
	
		#region public properties
		[DisplayName("AD Field Name")]
		[Description("An ActiveDirectory property of the message sender.")]
		[Category("Content")]
		[ReadOnly(false)]
		public string DisplayName
		{
			// There is no setter, so the grid shows this value without allowing edits.
			get
			{
				return this.GetPlaceholder().DisplayName;				
			}
		}

		#endregion
	}
}

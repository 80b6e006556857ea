/*
 * Turns demo marking off: AddMarkers returns false and the HTML, plain text and RTF markers are
 * empty.
 */
namespace ER.Engine.Processor
{
	using ER.Shared.RulesProcessor;
	internal class CDemoMarkers : IDemoMarkers
	{
		public bool AddMarkers
		{
			get { return false; }
		}

		public string HtmlMarker
		{
			get { return ""; }
		}

		public string PlainTextMarker
		{
			get { return ""; }
		}

		public string RtfMarker
		{
			get { return ""; }
		}
	}
}

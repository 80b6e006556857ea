/*
 * Command wrapping a picture description given at construction and exposed read-only; a null
 * description is stored and returned unchanged.
 */
using C2Common;
using C2HtmlEditor.Common;

namespace C2HtmlEditor.HTML.Commands
{
    public class CCmdInsertPicture : ICmd
    {
		private IPictureDesc m_pictureDesc;

		public CCmdInsertPicture(IPictureDesc desc)
        {
			m_pictureDesc = desc;
		}

		public IPictureDesc PictureDesc
        {
			get { return m_pictureDesc; }
		}

		
	}
}

/*
 * Lets the property grid edit a QR code placeholder as one string. Format packs the five QR
 * settings into a blob for the QR code editor and unpacks the edited blob back. m_data mirrors the
 * placeholder: the constructor copies placeholder values into m_data, and the setter copies m_data
 * back to the placeholder and then saves to the HTML element.
 */
using System.ComponentModel;
using C2HtmlEditor.UI.QRCode;
using ER.Shared.Placeholders;
using mshtml;
using System.Drawing.Design;

namespace C2HtmlEditor.HTML.DesignView.Objects
{
    class CObjectDescPlaceholderQRCode : CObjectDescPlaceholderCommon
    {
        private readonly PlaceholderQRCode m_placeholderQRCode;
        /// <summary>
        /// Snapshot of the placeholder's template, markup, scale, version and size, kept in step
        /// with it.
        /// </summary>
        private CQRCodeData m_data = new CQRCodeData();

        public CObjectDescPlaceholderQRCode(IHTMLElement element, PlaceholderQRCode placeholder)
            : base(element, placeholder)
        {
            m_placeholderQRCode = placeholder;
            m_data = new CQRCodeData();
            m_data.QRCodeTemplate = placeholder.TemplateContent;
            m_data.QRCodeMarkup = placeholder.QRCodeMarkup;
            m_data.Scale = placeholder.Scale;
            m_data.Version = placeholder.Version;
            m_data.Size = placeholder.PhisicalSize;
        }

        [Editor(typeof(CTypeEditorQRCodes), typeof(UITypeEditor))]
        [Category("Content")]
        [DisplayName("Format")]
        [ReadOnly(false)]
        public string Format
        {
            get { return CQRCodeData.CQRCodeDataToBlob(m_data); }
            set
            {
                CQRCodeData data = CQRCodeData.CQRCodeDataFromBlob(value);

                // A null parse leaves m_data, the placeholder and the element as they were, so the
                // grid keeps showing the old blob.
                if (data == null)
                    return;

                m_data = data;

                m_placeholderQRCode.QRCodeMarkup = m_data.QRCodeMarkup;
                m_placeholderQRCode.TemplateContent = m_data.QRCodeTemplate;
                m_placeholderQRCode.Scale = m_data.Scale;
                m_placeholderQRCode.Version = m_data.Version;
                m_placeholderQRCode.PhisicalSize = m_data.Size;
                
                SavePlaceholderDataInHtmlElement();
            }
        }
        [Description("QR Code image")]
        [DisplayName("Field Name")]
        [Category("Content")]
        [ReadOnly(true)]
        public string DisplayName
        {
            get { return m_placeholderQRCode.DisplayName; }
        }
    }
}

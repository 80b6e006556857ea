/*
 * Property-grid description of a QR code placeholder. Its four settings, template, markup, scale
 * and version, are gathered into one data object and offered to the QR code editor as a single
 * serialized string. A string coming back from the editor is parsed and its four values are copied
 * onto the placeholder. The placeholder is then written into the editor field. The class derives
 * from the common base directly, not from the textual one.
 */
using System;
using ER.Shared.Placeholders;
using TXTextControl;
using C2Common;
using System.ComponentModel;
using System.Drawing.Imaging;
using System.Drawing.Design;
using C2HtmlEditor.UI.QRCode;
using Common;

namespace C2HtmlEditor.HTML.SourceView.Objects {
    class CObjectDescSourcePlaceholderQRCode : 
        CObjectDescSourcePlaceholderCommon {

        PlaceholderQRCode m_placeholderQRCode = null;
        /// <summary>
        /// Serialized form of the data built at construction, returned by the Format getter when
        /// re-serializing the current data yields null.
        /// </summary>
        string m_formatBase64 = null;
        CQRCodeData m_data = new CQRCodeData();


        public CObjectDescSourcePlaceholderQRCode(TextField field, PlaceholderQRCode placeholder) :
            base(field, placeholder) {

            m_placeholderQRCode = placeholder;

            // The data object gets the placeholder's four values here, before the fallback string
            // is built from them.
            m_data = new CQRCodeData();

            m_data.QRCodeTemplate = placeholder.TemplateContent;
            m_data.QRCodeMarkup = placeholder.QRCodeMarkup;
            m_data.Scale = placeholder.Scale;
            m_data.Version = placeholder.Version;

            m_formatBase64 = CQRCodeData.CQRCodeDataToBlob(m_data);
        }

        [Category("Content")]
        [DisplayName("Format")]
        [ReadOnly(false)]
        [Editor(typeof(CTypeEditorQRCodes), typeof(UITypeEditor))]
        public string Format {
            // Each read serializes the current m_data, so it reflects the last accepted edit. If
            // that returns null, the value captured at construction is returned instead.
            get {
                string strResult = CQRCodeData.CQRCodeDataToBlob(m_data);
                if(strResult==null) {
                    return m_formatBase64;
                }
                return strResult;
            }
            // A string that does not parse (null from the parser) is ignored, and the data,
            // placeholder and field stay unchanged. Otherwise all four values are copied onto the
            // placeholder before it is serialized into the field, so the blob carries the whole
            // new set.
            set {
                CQRCodeData data = CQRCodeData.CQRCodeDataFromBlob(value);
                if(data==null) {
                    return;
                }
                m_data = data;
                m_placeholderQRCode.QRCodeMarkup = m_data.QRCodeMarkup;
                m_placeholderQRCode.TemplateContent = m_data.QRCodeTemplate;
                m_placeholderQRCode.Scale = m_data.Scale;
                m_placeholderQRCode.Version = m_data.Version;
                UpdateRtfFieldAfterPlaceholderPropertyChange();
            }
        }

        [Category("Content")]
        [ReadOnly(false)]
        [DisplayName("AD Field Name")]
        [Description("QR Code image")]
        public string DisplayName {
            get {
                return GetPlaceholder().DisplayName;
            }
        }
    }
}

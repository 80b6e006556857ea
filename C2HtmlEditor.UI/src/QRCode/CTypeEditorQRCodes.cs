using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;

namespace C2HtmlEditor.UI.QRCode
{
    /// <summary>
    /// Edits a QR code field's format (a CQRCodeData blob) in the QR code dialog.
    /// </summary>
    public class CTypeEditorQRCodes : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        /// <summary>
        /// A null, empty or non-string value starts from the defaults. Cancel returns the value
        /// unchanged, and OK returns a new blob.
        /// </summary>
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            CQRCodeData data = string.IsNullOrEmpty(value as string) ? new CQRCodeData() : CQRCodeData.CQRCodeDataFromBlob((string)value);
            using (CDlgInsertQRCode dlg = new CDlgInsertQRCode(data))
            {
                if (dlg.ShowDialog() != DialogResult.OK)
                {
                    return value;
                }
                return CQRCodeData.CQRCodeDataToBlob(dlg.Data);
            }
        }
    }
}

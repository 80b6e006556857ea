/*
 * Lets a property grid edit a style string in a modal dialog. EditValue parses the current value
 * into a CHtmlStyle and shows CDlgHtmlStyleEditor through the IWindowsFormsEditorService obtained
 * from the provider. When the user confirms with OK, it returns the dialog's style as a string.
 * Cancelling returns base.EditValue's result. Any exception is shown in a message box, and the
 * base result is returned.
 */
using System;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using System.Windows.Forms;
using System.ComponentModel;
using C2Common;
using C2HtmlEditor.HTML.Properties.Commands;
using C2HtmlEditor.HTML.Style;
using mshtml;

namespace C2HtmlEditor.HTML
{
    public class CTypeEditorStyleEdit:UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        public override object EditValue(
            ITypeDescriptorContext context, 
            IServiceProvider provider, 
            object value)
        {
            try
            {
                IWindowsFormsEditorService svc=null;

                using (var dlg=new Style.CDlgHtmlStyleEditor())
                {
                    using (new CWaitCursor())
                    {
                        svc = provider.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;
                        dlg.Style = new CHtmlStyle(((string)value));
                    }
                    
                    if (svc.ShowDialog(dlg) != DialogResult.OK)
                        return base.EditValue(context, provider, value);
                    else
                        return dlg.Style.ToString();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Modify style", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return base.EditValue(context, provider, value);
        }
    }
}

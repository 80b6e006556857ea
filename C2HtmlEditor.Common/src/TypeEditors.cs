using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace C2HtmlEditor.Common
{
    /// <summary>
    /// Base of the editor's property-grid editors that open a dialog and give back a string.
    /// </summary>
    public abstract class CTypeEditorDialog : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            string result = Edit(value as string);
            return result ?? value;
        }

        /// <summary>
        /// The new value, or null when the dialog was cancelled.
        /// </summary>
        protected abstract string Edit(string value);
    }

    /// <summary>
    /// Picks a file; the value is its path.
    /// </summary>
    public class CTypeEditorBrowseForFile : CTypeEditorDialog
    {
        protected override string Edit(string value)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.FileName = value;
                return dialog.ShowDialog() == DialogResult.OK ? dialog.FileName : null;
            }
        }
    }

    /// <summary>
    /// Picks a folder; the value is its path.
    /// </summary>
    public class CTypeEditorPath : CTypeEditorDialog
    {
        protected override string Edit(string value)
        {
            using (FolderBrowserDialog dialog = new FolderBrowserDialog())
            {
                dialog.SelectedPath = value;
                return dialog.ShowDialog() == DialogResult.OK ? dialog.SelectedPath : null;
            }
        }
    }

    /// <summary>
    /// Picks a font; the value is its family name.
    /// </summary>
    public class CTypeEditorSelectFontName : CTypeEditorDialog
    {
        protected override string Edit(string value)
        {
            using (FontDialog dialog = new FontDialog())
            {
                if (!string.IsNullOrEmpty(value))
                {
                    dialog.Font = new Font(value, 10f);
                }
                return dialog.ShowDialog() == DialogResult.OK ? dialog.Font.Name : null;
            }
        }
    }

    /// <summary>
    /// A date and time format from a list, with how it shows now.
    /// </summary>
    public class CTypeEditorDateTimeFormat : UITypeEditor
    {
        private static readonly string[] FORMATS = { "d", "D", "f", "F", "g", "G", "t", "T", "yyyy-MM-dd", "dd.MM.yyyy", "MM/dd/yyyy", "HH:mm" };

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            IWindowsFormsEditorService service = provider == null ? null : provider.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;
            if (service == null)
            {
                return value;
            }
            ListBox list = new ListBox();
            foreach (string format in FORMATS)
            {
                list.Items.Add(format + "   (" + DateTime.Now.ToString(format) + ")");
            }
            list.Click += delegate { service.CloseDropDown(); };
            service.DropDownControl(list);
            return list.SelectedIndex >= 0 ? FORMATS[list.SelectedIndex] : value;
        }
    }
}

using Telerik.WinControls.UI;

namespace C2HtmlEditor.UI
{
    /// <summary>
    /// The insert-picture dialog's form. Here it holds only its icon (its resources), which the colour
    /// picker's colour dialog shows; the dialog's fields come with the ribbon that opens it.
    /// </summary>
    public class CFormInsertPicture : RadForm
    {
        public CFormInsertPicture()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CFormInsertPicture));
            Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            Text = "Insert Picture";
        }
    }
}

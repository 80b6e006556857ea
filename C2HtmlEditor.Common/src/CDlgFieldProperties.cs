/*
 * Both public constructors chain to the private one, which lays out the form and puts the object
 * to edit into the grid. The placeholder constructor then keeps the original and reads its clone
 * back from the grid, and the OK handler copies values from that clone to the original. With a
 * description both fields stay null, so OK writes nothing.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Common;

namespace C2HtmlEditor.Common
{
    /// <summary>
    /// Edits a placeholder's properties in a property grid. The grid edits a copy; OK writes the
    /// properties the grid shows back, Cancel leaves the placeholder as it was. A field's description
    /// (ISelectedObjectDesc) is edited as it is: it writes each change to its field itself.
    /// </summary>
    public class CDlgFieldProperties : Form
    {
        private readonly IPlaceholderDesc m_placeholder;
        private readonly IPlaceholderDesc m_copy;
        private readonly PropertyGrid m_wndProperties = new PropertyGrid();
        private readonly Button m_wndButtonOK = new Button();
        private readonly Button m_wndButtonCancel = new Button();

        public CDlgFieldProperties(IPlaceholderDesc placeholder)
            : this(placeholder.Clone(), placeholder.DisplayName)
        {
            m_placeholder = placeholder;
            // The clone made for the chained call is reachable only through the grid. The private
            // constructor has already set SelectedObject by this point.
            m_copy = (IPlaceholderDesc)m_wndProperties.SelectedObject;
        }

        /// <summary>
        /// m_placeholder and m_copy are left null here, so the OK handler iterates an empty
        /// collection.
        /// </summary>
        public CDlgFieldProperties(ISelectedObjectDesc description)
            : this(description, TypeDescriptor.GetClassName(description))
        {
        }

        private CDlgFieldProperties(object edited, string strName)
        {

            m_wndProperties.Name = "m_wndProperties";
            m_wndProperties.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            // Together with the buttons at y 256, this keeps 8-pixel margins inside the 332 by 287
            // client area.
            m_wndProperties.Bounds = new Rectangle(8, 8, 316, 240);
            m_wndProperties.ToolbarVisible = false;
            m_wndProperties.SelectedObject = edited;

            m_wndButtonOK.Name = "m_wndButtonOK";
            m_wndButtonOK.Text = "OK";
            m_wndButtonOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            m_wndButtonOK.Bounds = new Rectangle(168, 256, 75, 23);
            m_wndButtonOK.Click += OnButtonOK_Click;

            m_wndButtonCancel.Name = "m_wndButtonCancel";
            m_wndButtonCancel.Text = "Cancel";
            m_wndButtonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            m_wndButtonCancel.Bounds = new Rectangle(249, 256, 75, 23);
            // As the form's CancelButton, this closes a modal dialog with no click handler, so the
            // clone's edits are simply dropped.
            m_wndButtonCancel.DialogResult = DialogResult.Cancel;

            Controls.Add(m_wndProperties);
            Controls.Add(m_wndButtonOK);
            Controls.Add(m_wndButtonCancel);
            AcceptButton = m_wndButtonOK;
            CancelButton = m_wndButtonCancel;
            ClientSize = new Size(332, 287);
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Field properties: " + strName;
        }

        private void OnButtonOK_Click(object sender, EventArgs e)
        {
            // Properties marked [Browsable(false)] are excluded, so only values the grid lets the
            // user edit are copied back.
            foreach (PropertyDescriptor property in m_placeholder == null ? new PropertyDescriptorCollection(null) : TypeDescriptor.GetProperties(m_placeholder, new Attribute[] { BrowsableAttribute.Yes }))
            {
                if (!property.IsReadOnly)
                {
                    property.SetValue(m_placeholder, property.GetValue(m_copy));
                }
            }
            // This is set only after all values are written, so a caller that sees OK gets an
            // updated placeholder.
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}

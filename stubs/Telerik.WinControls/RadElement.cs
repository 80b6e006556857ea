// Stands in for Telerik WinControls' element tree (Telerik.WinControls: RadElement, RadItem, RootRadElement
// and the enums the dialogs set): elements hold the values the stand-in controls paint with.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls.Paint;

namespace Telerik.WinControls
{
    public enum DisplayStyle
    {
        None,
        Image,
        Text,
        ImageAndText
    }

    public enum RadDropDownStyle
    {
        DropDown,
        DropDownList
    }

    public enum RadAutoSizeMode
    {
        Auto,
        FitToAvailableSize,
        WrapAroundChildren
    }

    public enum BorderBoxStyle
    {
        SingleBorder,
        FourBorders,
        OuterInnerBorders
    }

    /// <summary>
    /// A node of a control's element tree. Changes repaint the control that hosts the tree.
    /// </summary>
    public class RadElement
    {
        private readonly RadElementCollection m_children;
        private RadElement m_parent;
        private Control m_hostControl;
        private string m_text = string.Empty;
        private Size m_size;
        private Size m_minSize;
        private Padding m_padding;
        private Padding m_margin;
        private Color m_foreColor = Color.Empty;

        public RadElement()
        {
            m_children = new RadElementCollection(this);
        }

        public RadElementCollection Children
        {
            get { return m_children; }
        }

        public RadElement Parent
        {
            get { return m_parent; }
        }

        /// <summary>
        /// The control this element is drawn in: its own, else its parent's.
        /// </summary>
        public Control HostControl
        {
            get { return m_hostControl ?? (m_parent != null ? m_parent.HostControl : null); }
            set { m_hostControl = value; }
        }

        public string Name { get; set; } = string.Empty;

        public virtual string Text
        {
            get { return m_text; }
            set
            {
                m_text = value ?? string.Empty;
                Invalidate();
            }
        }

        public Size Size
        {
            get { return m_size; }
            set
            {
                m_size = value;
                Invalidate();
            }
        }

        public Size MinSize
        {
            get { return m_minSize; }
            set { m_minSize = value; }
        }

        public Padding Padding
        {
            get { return m_padding; }
            set
            {
                m_padding = value;
                OnLayoutChanged();
            }
        }

        public Padding Margin
        {
            get { return m_margin; }
            set
            {
                m_margin = value;
                OnLayoutChanged();
            }
        }

        public bool StretchHorizontally { get; set; } = true;

        public ContentAlignment Alignment { get; set; } = ContentAlignment.MiddleCenter;

        public virtual Color ForeColor
        {
            get { return m_foreColor; }
            set
            {
                m_foreColor = value;
                Invalidate();
            }
        }

        public RadElement GetChildAt(int index)
        {
            return m_children[index];
        }

        public void Invalidate()
        {
            Control host = HostControl;
            if (host != null)
            {
                host.Invalidate();
            }
        }

        protected virtual void OnLayoutChanged()
        {
            Control host = HostControl;
            if (host != null)
            {
                host.PerformLayout();
                host.Invalidate();
            }
        }

        internal void SetParent(RadElement parent)
        {
            m_parent = parent;
        }
    }

    /// <summary>
    /// The children of an element, in order.
    /// </summary>
    public class RadElementCollection : List<RadElement>
    {
        private readonly RadElement m_owner;

        public RadElementCollection(RadElement owner)
        {
            m_owner = owner;
        }

        public new void Add(RadElement element)
        {
            element.SetParent(m_owner);
            base.Add(element);
        }
    }

    /// <summary>
    /// The root of a control's element tree; its fore colour is the control's.
    /// </summary>
    public class RootRadElement : RadElement
    {
        public RootRadElement(Control owner)
        {
            HostControl = owner;
        }

        public bool ApplyShapeToControl { get; set; }

        public RadAutoSizeMode AutoSizeMode { get; set; }

        public override Color ForeColor
        {
            get { return HostControl.ForeColor; }
            set { HostControl.ForeColor = value; }
        }
    }

    /// <summary>
    /// An element the user acts on: it paints itself through IGraphics and gets the mouse events of
    /// the area it is shown in.
    /// </summary>
    public class RadItem : RadElement
    {
        public event EventHandler Click;

        protected virtual void OnMouseMove(MouseEventArgs e)
        {
        }

        protected virtual void OnMouseDown(MouseEventArgs e)
        {
        }

        protected virtual void OnClick(EventArgs e)
        {
            if (Click != null)
            {
                Click(this, e);
            }
        }

        protected virtual void PaintOverride(IGraphics screenRadGraphics, Rectangle clipRectangle, float angle, SizeF scale, bool useRelativeTransformation)
        {
        }

        internal void CallMouseMove(MouseEventArgs e)
        {
            OnMouseMove(e);
        }

        internal void CallMouseDown(MouseEventArgs e)
        {
            OnMouseDown(e);
        }

        internal void CallClick()
        {
            OnClick(EventArgs.Empty);
        }

        internal void CallPaint(Graphics g, Rectangle clipRectangle)
        {
            PaintOverride(new RadGdiGraphics(g), clipRectangle, 0f, new SizeF(1f, 1f), false);
        }
    }

    /// <summary>
    /// The items of a control, in order; the control is told of each one added.
    /// </summary>
    public class RadItemCollection : List<RadItem>
    {
        private readonly Action<RadItem> m_onAdded;

        public RadItemCollection(Action<RadItem> onAdded)
        {
            m_onAdded = onAdded;
        }

        public new void Add(RadItem item)
        {
            base.Add(item);
            m_onAdded(item);
        }

        public void AddRange(params RadItem[] items)
        {
            foreach (RadItem item in items)
            {
                Add(item);
            }
        }
    }
}

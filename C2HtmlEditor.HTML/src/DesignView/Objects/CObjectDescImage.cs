/*
 * Property-grid descriptor for an IMG element. The constructor copies src, size, alignment,
 * spacing, border, alt text and inline style into fields. Each setter stores its value and then
 * pushes it to the element through ChangeHtmlElementProperty, using a command object named after
 * the HTML attribute. Getters return only the cached fields, so changes made to the element
 * elsewhere appear only in a newly built descriptor.
 */
using System;
using System.Drawing.Design;
using System.ComponentModel;
using C2HtmlEditor.HTML.Properties.Commands;
using C2HtmlEditor.HTML.Style;
using mshtml;

namespace C2HtmlEditor.HTML.DesignView.Objects
{
    [Serializable]
    public class CObjectDescImage:CObjectDescHtmlItemBase
    {
        private IHTMLImgElement m_image;
        private string m_path = "";
        private int m_width;
        private int m_height;
        private Common.EnumImageAlign m_align;
        private int m_hSpace;
        private int m_vSpace;
        private int m_border;
        private string m_tooltip = "";
        private string m_style;

        /// <summary>
        /// When element is null, the fields keep their initial values: Path and Tooltip are "",
        /// numbers are 0 and Style is null.
        /// </summary>
        public CObjectDescImage(
            IHTMLElement element, 
            IHTMLImgElement image)
            : base(element)
        {
            m_image = image;
            Tag = "IMG";
            if (element == null)
                return;

            m_path = m_image.src;
            // Width, height, hspace and vspace are turned into text and parsed back into ints.
            // Text that is not a whole number would throw FormatException.
            m_width = int.Parse(m_image.width.ToString());
            m_height = int.Parse(m_image.height.ToString());

            // A null align leaves the enum default. Otherwise the parse ignores case, and text
            // naming no EnumImageAlign member throws ArgumentException.
            if (m_image.align != null)
                m_align = (Common.EnumImageAlign) Enum.Parse(typeof (Common.EnumImageAlign), m_image.align, true);

            if (m_image.border != null) m_border = int.Parse(m_image.border.ToString());


            m_hSpace = int.Parse(m_image.hspace.ToString());
            m_vSpace = int.Parse(m_image.vspace.ToString());

            // A missing alt can make the tooltip null here, replacing the initial "".
            m_tooltip = m_image.alt;

            // The inline style goes through CHtmlStyle, so the stored text is that class's string
            // form, not the raw attribute.
            m_style = new CHtmlStyle(element.style).ToString();
        }

        [ReadOnly(true)]
        [DisplayName("Tag")]
        [Category("General")]
        public string Tag { get; private set; }

        [Category("General")]
        [Editor(typeof (Common.CTypeEditorBrowseForFile), typeof (UITypeEditor))]
        [DisplayName("Path")]
        [ReadOnly(false)]
        public string Path
        {
            get { return m_path; }
            set
            {
                m_path = value;
                // The field is updated before the command runs, so the grid shows the new path
                // even though the element change happens afterwards.
                ChangeHtmlElementProperty(new CChangePropertyCommon("src", value));
            }
        }

        [DisplayName("Width")]
        [Category("General")]
        [ReadOnly(false)]
        public int Width
        {
            get { return m_width; }
            set
            {
                m_width = value;
                ChangeHtmlElementProperty(new CChangePropertyCommon("width", value));
            }
        }

        [ReadOnly(false)]
        [DisplayName("Height")]
        [Category("General")]
        public int Height
        {
            get { return m_height; }
            set
            {
                m_height = value;
                ChangeHtmlElementProperty(new CChangePropertyCommon("height", value));
            }
        }

        [DisplayName("Align")]
        [ReadOnly(false)]
        [Category("General")]
        public Common.EnumImageAlign Align
        {
            get { return m_align; }
            set
            {
                m_align = value;
                ChangeHtmlElementProperty(new CChangePropertyCommon("align", value));
            }
        }

        [DisplayName("HSpace")]
        [Category("General")]
        [ReadOnly(false)]
        public int HSpace
        {
            get { return m_hSpace; }
            set
            {
                m_hSpace = value;
                ChangeHtmlElementProperty(new CChangePropertyCommon("hspace", value));
            }
        }

        [ReadOnly(false)]
        [DisplayName("VSpace")]
        [Category("General")]
        public int VSpace
        {
            get { return m_vSpace; }
            set
            {
                m_vSpace = value;
                ChangeHtmlElementProperty(new CChangePropertyCommon("vspace", value));
            }
        }

        [ReadOnly(false)]
        [DisplayName("Border")]
        [Category("General")]
        public int Border
        {
            get { return m_border; }
            set
            {
                m_border = value;
                ChangeHtmlElementProperty(new CChangePropertyCommon("border", value));
            }
        }

        [Category("General")]
        [DisplayName("Tooltip")]
        [ReadOnly(false)]
        public string Tooltip
        {
            get { return m_tooltip; }
            set
            {
                m_tooltip = value;
                // Writes the alt attribute. A non-empty alt is one of the two conditions
                // CSelectionControlStyleClearer checks before clearing an element's style.
                ChangeHtmlElementProperty(new CChangePropertyCommon("alt", value));
            }
        }

        [Editor(typeof (CTypeEditorStyleEdit), typeof (UITypeEditor))]
        [DisplayName("Style")]
        [Category("General")]
        [ReadOnly(false)]
        public string Style
        {
            get { return m_style; }
            set
            {
                m_style = value;
                // The field keeps the string exactly as entered, while the element receives its
                // CHtmlStyle parse. The getter can therefore differ from the
                // constructor-normalised form.
                ChangeHtmlElementProperty(new CChangeStyleList(new CHtmlStyle(value)));
            }
        }
    }
}

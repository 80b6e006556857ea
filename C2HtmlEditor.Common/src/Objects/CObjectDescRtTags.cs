using System.ComponentModel;

namespace C2HtmlEditor.Common.Objects
{
    /// <summary>
    /// The property-grid description of a remove-text open tag: it has nothing to set.
    /// </summary>
    public class CObjectDescRtOpenTag : ISelectedObjectDesc
    {
        [Browsable(false)]
        public int ID { get; set; }

        [Browsable(false)]
        public ISelectedObjectDesc Parent { get; set; }

        [Category("Content")]
        [DisplayName("Field Name")]
        [Description("Start of text removed when a dynamic field in it has no value.")]
        public string DisplayName
        {
            get { return "{RT}"; }
        }
    }

    /// <summary>
    /// The property-grid description of a remove-text close tag: it has nothing to set.
    /// </summary>
    public class CObjectDescRtCloseTag : ISelectedObjectDesc
    {
        [Browsable(false)]
        public int ID { get; set; }

        [Browsable(false)]
        public ISelectedObjectDesc Parent { get; set; }

        [Category("Content")]
        [DisplayName("Field Name")]
        [Description("End of text removed when a dynamic field in it has no value.")]
        public string DisplayName
        {
            get { return "{/RT}"; }
        }
    }
}

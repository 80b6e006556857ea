using System.Runtime.Serialization;
using ER.Shared.Placeholders;

namespace ER.Shared.Settings.Disclaimers
{
    /// <summary>
    /// A template: its text and the placeholders the text refers to by tag.
    /// </summary>
    [DataContract(Namespace = "http://www.calnelia.com")]
    [KnownType(typeof(TemplateTextHtml))]
    public class TemplateText
    {
        [DataMember]
        public string Content { get; set; }

        [DataMember]
        public PlaceholdersCollection Placeholders { get; set; } = new PlaceholdersCollection();
    }

    /// <summary>
    /// An HTML template, with the images its markup shows.
    /// </summary>
    [DataContract(Namespace = "http://www.calnelia.com")]
    public class TemplateTextHtml : TemplateText
    {
        [DataMember]
        public CompositionImages Images { get; set; } = new CompositionImages();
    }
}

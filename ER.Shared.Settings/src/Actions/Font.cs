using System.Runtime.Serialization;

namespace ER.Shared.Settings.Actions
{
    /// <summary>
    /// The font text gets when it is turned into HTML: family name and size in points.
    /// </summary>
    [DataContract(Namespace = "http://www.calnelia.com")]
    public class Font
    {
        [DataMember]
        public string FamilyName { get; set; }

        [DataMember]
        public float Size { get; set; }
    }
}

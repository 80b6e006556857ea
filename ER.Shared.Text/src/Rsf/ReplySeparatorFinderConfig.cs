using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ER.Shared.Text.Rsf
{
    /// <summary>
    /// What the reply separator finder looks for; read from Data/rsf.xml beside the engine.
    /// </summary>
    [DataContract(Namespace = "http://www.calnelia.com")]
    public class ReplySeparatorFinderConfig
    {
        /// <summary>
        /// Regular expressions (case-insensitive, '^' and '$' at line ends) of the lines that begin a
        /// quoted earlier message, such as "-----Original Message-----".
        /// </summary>
        [DataMember]
        public List<string> Separators { get; set; }
    }
}

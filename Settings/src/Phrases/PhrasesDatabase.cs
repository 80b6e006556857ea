using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace Settings.Phrases
{
    /// <summary>
    /// The phrases of one category.
    /// </summary>
    [CollectionDataContract(Namespace = "http://www.calnelia.com")]
    public class PhrasesList : List<Phrase>
    {
    }

    /// <summary>
    /// The phrase categories, each a named container of phrases.
    /// </summary>
    [CollectionDataContract(Namespace = "http://www.calnelia.com")]
    public class PhrasesDatabase : List<PhrasesContainer>
    {
        public IEnumerable<string> GetContainersNames()
        {
            return this.Select(container => container.Name);
        }
    }

    /// <summary>
    /// The phrases file (PhrasesDatabase.xml): the categories and when they last changed.
    /// </summary>
    [DataContract(Namespace = "http://www.calnelia.com")]
    public class PhrasesSettings
    {
        [DataMember]
        public PhrasesDatabase Phrases { get; set; } = new PhrasesDatabase();

        [DataMember]
        public DateTime TimeStamp { get; set; }
    }
}

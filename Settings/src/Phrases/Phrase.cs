using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;
using C2Common;
using C2Common.EnumExtensions;

namespace Settings.Phrases
{
    /// <summary>
    /// Contains information about phrase that is a possible part of a rule
    /// </summary>
    [KnownType(typeof(CPhraseDataAlgorithm))]
    [DataContract(Namespace = "http://www.calnelia.com")]
    public class Phrase
    {
        /// <summary>
        /// Category of the phrase in terms of the rule owning the criteria.
        /// </summary>
        string m_strCategory;

        /// <summary>
        /// Set for text and wildcard phrases; null when the phrase is built from IPhraseData.
        /// </summary>
        string m_strValue;

        EnumPhraseType m_type;

        /// <summary>
        /// The constructors without a weight use 10.
        /// </summary>
        int m_iWeight;

        IPhraseData m_data;

        
        /// <summary>
        /// Initializes the instance of <see cref="Phrase"/>.
        /// </summary>
        /// <param name="strValue">Phrase's value.</param>
        /// <param name="type">Type of the phrase.</param>
        public Phrase(string strValue, EnumPhraseType type)
        {
            m_strValue = strValue;
            m_type = type;
            m_iWeight = 10;
            m_data = null;
        }

        /// <summary>
        /// Initializes the instance of <see cref="Phrase"/>.
        /// </summary>
        /// <param name="strValue">Phrase's value.</param>
        /// <param name="type">Type of the phrase.</param>
        /// <param name="iWeight">Weight of the phrase.</param>
        public Phrase(string strValue, EnumPhraseType type, int iWeight)
        {
            m_strValue = strValue;
            m_type = type;
            m_iWeight = iWeight;
            m_data = null;
        }

        /// <summary>
        /// Initializes the instance of <see cref="Phrase"/>.
        /// </summary>
        /// <param name="phraseData">PhraseData object.</param>
        /// <param name="type">Type of the phrase.</param>
        public Phrase(IPhraseData phraseData, EnumPhraseType type)
        {
            // Value is null for data-based phrases, so ToString must read Data for them.
            m_strValue = null;
            m_type = type;
            m_iWeight = 10;
            m_data = phraseData;
        }

        /// <summary>
        /// Initializes the instance of <see cref="Phrase"/>.
        /// </summary>
        /// <param name="phraseData">PhraseData object.</param>
        /// <param name="type">Type of the phrase.</param>
        /// <param name="iWeight">Weight of the phrase.</param>
        public Phrase(IPhraseData phraseData, EnumPhraseType type, int iWeight)
        {
            m_strValue = null;
            m_type = type;
            m_iWeight = iWeight;
            m_data = phraseData;
        }

        /// <summary>
        /// Deserialization contructor.
        /// </summary>
        public Phrase()
            : base()
        {
 
        }

        #region Clone() functions

        /// <summary>
        /// Deep-copies Data through its own Clone; the category is copied too, though
        /// PhrasesContainer.Add overwrites it.
        /// </summary>
        public Phrase Clone()
        {
            return new Phrase
            {
                Value = Value,
                Type = Type,
                Data = Data != null ? Data.Clone() : null,
                Weight = this.Weight,
                m_strCategory = m_strCategory
            };
        }

        #endregion

        /// <summary>
        /// Returns string representation of the phrase (value for Text and Wildcard, algorithm name for Algorithm).
        /// </summary>
        public override string ToString()
        {
            switch (m_type)
            {
                // For algorithm phrases Data must be set, or this throws NullReferenceException.
                case EnumPhraseType.phraseAlgorithm: return Data.ToString();
                default: return m_strValue;
            }
        }

        #region Properties

        
        /// <summary>
        /// Gets or sets phrase text value.
        /// </summary>
        [DataMember]
        public string Value
        {
            get { return m_strValue; }
            set { m_strValue=value; }
        }

        /// <summary>
        /// Gets or sets phrase type.
        /// </summary>
        [DataMember]
        public EnumPhraseType Type
        {
            get { return m_type; }
            set { m_type=value; }
        }

        /// <summary>
        /// Gets or sets phrase PhraseData.
        /// </summary>
        [DataMember]
        public IPhraseData Data
        {
            get { return m_data; }
            set { m_data=value; }
        }

        /// <summary>
        /// Gets or sets phrase weight.
        /// </summary>
        [DataMember]
        public int Weight
        {
            get { return m_iWeight; }
            set { m_iWeight=value; }
        }

        /// <summary>
        /// Gets category for the phrase.
        /// </summary>
        [DataMember]
        public string Category
        {
            get { return m_strCategory; }
            set { m_strCategory = value; }
        }

        #endregion
    }

    /// <summary>
    /// Contains information about algorithm to use on PhraseData
    /// </summary>
    [DataContract(Namespace = "http://www.calnelia.com")]
   public class CPhraseDataAlgorithm : IPhraseData
    {
        EnumPhraseAlgorithm m_phraseAlgorithm;

        public CPhraseDataAlgorithm(EnumPhraseAlgorithm phraseAlgorithm)
        {
            m_phraseAlgorithm = phraseAlgorithm;
        }

        /// <summary>
        /// Gets or sets algorithm to use on PhraseData.
        /// </summary>
        [DataMember]
        public EnumPhraseAlgorithm PhraseAlgorithm
        {
            get { return m_phraseAlgorithm; }
            set { m_phraseAlgorithm = value; }
        }

        #region IPhraseData Members

        public IPhraseData Clone()
        {
            return new CPhraseDataAlgorithm(PhraseAlgorithm);
        }

        /// <summary>
        /// Hides object.ToString instead of overriding it, so a call through an object reference
        /// gets the default type name.
        /// </summary>
        public string ToString()
        {
            return PhraseAlgorithm.ToDescription();
        }

        public string Value
        {
            // Value is the algorithm's description text.
            get { return ToString(); }
        }

        #endregion
    }

    /// <summary>
    /// Contains inormation about collection of phrases.
    /// </summary>
    [DataContract(Namespace = "http://www.calnelia.com")]
    public class PhrasesContainer
    {
        bool m_bContainsOffensiveLanguage;
        
        string m_strName="";

        /// <summary>
        /// Deserialization may replace this list, and then Add writes to the new one.
        /// </summary>
        PhrasesList m_phrases = new PhrasesList();

        /// <summary>
        /// Deserialization constructor.
        /// </summary>
        public PhrasesContainer()
        {
        }

        /// <summary>
        /// Ctor.
        /// </summary>
        /// <param name="strName">Container name.</param>
        public PhrasesContainer(string strName)
        {
            // A null name is allowed, and Add then copies null into each phrase's category.
            m_strName = strName;
        }

        /// <summary>
        /// Ctor.
        /// </summary>
        /// <param name="strName">Container name</param>
        /// <param name="phrases">Collection of <see cref="Phrase"/>.</param>
        public PhrasesContainer(string strName, IEnumerable<Phrase> phrases)
        {
            m_strName = strName;
            foreach (Phrase phrase in phrases)
            {
                Add(phrase);
            }
        }

        /// <summary>
        /// Returns text representation of the content category.
        /// </summary>
        public override string ToString()
        {
            return m_strName;
        }

        public void Add(Phrase phrase)
        {
            // Add overwrites the phrase's category with this container's name, changing the
            // caller's object.
            phrase.Category = m_strName;
            m_phrases.Add(phrase);
        }

        public PhrasesContainer Clone()
        {
            PhrasesContainer other = new PhrasesContainer(m_strName);
            // Each phrase is cloned and added through Add, so the copies take the clone's name as
            // category.
            foreach (Phrase phrase in Phrases)
            {
                other.Add(phrase.Clone());
            }
            // Copied by hand because the constructor does not set it.
            other.m_bContainsOffensiveLanguage = m_bContainsOffensiveLanguage;
            return other;
        }


        /// <summary>
        /// Gets or sets collection of <see cref="Phrase"/>.
        /// </summary>
        [DataMember]
        public PhrasesList Phrases
        {
            get { return m_phrases; }
            // Phrases set here keep their category, since the setter bypasses Add.
            set { m_phrases = value; }
        }

        /// <summary>
        /// Returns or sets content category name.
        /// </summary>
        [DataMember]
        public string Name
        {
            get { return m_strName; }
            // Renaming does not update the category of phrases already added.
            set { m_strName = value; }
        }

        /// <summary>
        /// Returns or sets indicator if this container is taken from OffensiveLanguage.txt and we know it
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public bool ContainsOffensiveLanguage
        {
            get { return m_bContainsOffensiveLanguage; }
            set { m_bContainsOffensiveLanguage=value; }
        }
    }
}

/*
 * Serialized set of rules and categories with a timestamp. Both constructors leave Rules and
 * Categories non-null by substituting an empty array or a new CategoryList when there is no input.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Collections;

namespace Settings
{
    [DataContract(Namespace = "http://www.calnelia.com")]
    public class RulesSettings
    {
        [DataMember]
        public RuleDesc[] Rules { get; set; }

        [DataMember]
        public CategoryList Categories { get; set; }

        /// <summary>
        /// new DateTime() is DateTime.MinValue, which stays the timestamp until one is assigned.
        /// </summary>
        private DateTime m_timeStamp = new DateTime();

        [DataMember]
        public DateTime TimeStamp
        {
            get { return m_timeStamp; }
            set { m_timeStamp = value; }
        }

        public RulesSettings()
        {
            Rules = new RuleDesc[0];
            Categories = new CategoryList();
        }

        public RulesSettings(IEnumerable<RuleDesc> rules, CategoryList categories)
        {
            if (rules == null)
            {
                Rules = new RuleDesc[0];
            }
            else
            {
                // ToArray copies the sequence, so later changes to the caller's list do not show
                // up in Rules. Categories, by contrast, is kept by reference.
                Rules = rules.ToArray();
            }
            if (categories == null)
            {
                Categories = new CategoryList();
            }
            else
            {
                Categories = categories;
            }

        }
    }
}

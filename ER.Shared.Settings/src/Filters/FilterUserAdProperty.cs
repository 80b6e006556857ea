/*
 * User filter that compares a directory property by a stored criterion. It inherits IsValid from
 * FilterUser, so it counts as valid whatever the criterion holds.
 */
using System.Runtime.Serialization;
using C2Common.AD;
using ER.Shared.Settings;

namespace ER.Shared.Settings.Filters
{
    [DataContract(Namespace = "http://www.calnelia.com")]
    public class FilterUserAdProperty : FilterUser
    {
        public FilterUserAdProperty() : base()
        { }

        public FilterUserAdProperty(ADPropertyCompareCriterion criterion, EnumPersonType personType)
            : base(personType)
        {
            m_criterion = criterion;
        }

        [DataMember]
        public ADPropertyCompareCriterion Criterion
        {
            get { return m_criterion; }
            set { m_criterion = value; }
        }

        /// <summary>
        /// Starts as a fresh criterion for objects built with new; the constructor taking one may
        /// set null.
        /// </summary>
        private ADPropertyCompareCriterion m_criterion = new ADPropertyCompareCriterion();
    }
}

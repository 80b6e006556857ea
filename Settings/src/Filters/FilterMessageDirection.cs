using System;
using System.Xml.Serialization;
using ER.Shared.Settings.Filters;
using System.Runtime.Serialization;
using Common;
using ER.Shared.Settings;

namespace Settings.Filters
{
	/// <summary>
	/// Represent <see cref="ER.Shared.Settings.Filters.Filter"/> class
	/// which allows to check direction of message.
	/// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Namespace = "http://www.calnelia.com") ]
  	public class FilterMessageDirection : Filter
	{
		/// <summary>
		/// Without a constructor argument this holds the enum default, its zero value.
		/// </summary>
		private EnumMessageDirection m_value;
        /// <summary>
        /// Initializes a new instance of the <see cref="FilterMessageDirection"/> class.
        /// </summary>
        public FilterMessageDirection()
    	{
    	}

		/// <summary>
		/// Initializes a new instance of the <see cref="FilterMessageDirection"/> class.
		/// </summary>
        /// <param name="value">Direction to be filtered</param>
		public FilterMessageDirection(EnumMessageDirection value)
        {
            m_value = value;
        }


        /// <summary>
        /// Gets or sets the direction to be filtered for.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]												
        public EnumMessageDirection Value
        {
            get
            {
                return this.m_value;
            }
            set
            {
                this.m_value = value;
            }
        }

        #region IValidatableFilter Members

        /// <summary>
        /// Always valid; any direction value is accepted.
        /// </summary>
        public override Boolean IsValid()
        {
            return true;
        }

        #endregion
    }
}

/*
 * Holds a rule condition that searches message text for content categories. Location selects where
 * the search applies and starts at the body. IsValid accepts any settings.
 */
namespace Settings.Filters
{
	using System;
	using ER.Shared.Settings;
	using ER.Shared.Settings.Filters;
    using System.Xml.Serialization;
    using System.Runtime.Serialization;
    using Common;
    using Settings.Phrases;

    [System.Runtime.Serialization.DataContractAttribute(Namespace = "http://www.calnelia.com") ]
    public class FilterFindContent : Filter
	{
		/// <summary>
		/// Serialized as Categories; the member name in the stream follows the property.
		/// </summary>
		[System.Runtime.Serialization.DataMemberAttribute()]
		public ContentCategoryDescContainer Categories
		{
			get
			{
				return this.m_categories;
			}
			set
			{
				this.m_categories = value;
			}
		}
		
		[System.Runtime.Serialization.DataMemberAttribute()]		
		public EnumTextSearchLocation Location
		{
			get
			{
				return this.m_location;
			}
			set
			{
				this.m_location = value;
			}
		}

        #region IValidatableFilter Members

        public override Boolean IsValid()
        {
            return true;
        }

        #endregion

		#region Private members

		/// <summary>
		/// A new filter starts with an empty category container, not null.
		/// </summary>
		private ContentCategoryDescContainer m_categories = new ContentCategoryDescContainer();
		private EnumTextSearchLocation m_location = EnumTextSearchLocation.locationBody;

		#endregion
	}
}

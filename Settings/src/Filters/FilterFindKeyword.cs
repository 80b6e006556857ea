namespace Settings.Filters
{
	using System;
	using ER.Shared.Settings.Filters;
	using System.Xml.Serialization;
    using System.Runtime.Serialization;
    using Common;
    using Settings.Phrases;

    [System.Runtime.Serialization.DataContractAttribute(Namespace = "http://www.calnelia.com") ]
	public class FilterFindKeyword : Filter
	{
        [System.Runtime.Serialization.DataContractAttribute(Namespace = "http://www.calnelia.com", Name = "Keyword") ]
		public class Keyword
		{
			#region Data Members

            [System.Runtime.Serialization.DataMemberAttribute()]
			public string Value { get; set; }

            /// <summary>
            /// EmitDefaultValue false omits the member when false, so stored data holds it only for
            /// keywords that are removed.
            /// </summary>
            [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
			public bool RemoveFromMessage { get; set; }

			#endregion

			/// <summary>
			/// Initializes a new instance of the <see cref="Keyword"/> class.
			/// </summary>
			public Keyword()
			{
				RemoveFromMessage = false;
			}

			/// <summary>
			/// Initializes a new instance of the <see cref="Keyword"/> class.
			/// </summary>
			/// <param name="strValue">The value.</param>
			/// <param name="bRemoveFromMessage">if set to <c>true</c> remove keywords from the processed message.</param>
			public Keyword(string strValue, bool bRemoveFromMessage)
			{
				this.Value = strValue;
				this.RemoveFromMessage = bRemoveFromMessage;
			}
		}

        /// <summary>
        /// No default; Keywords is null until set or deserialized, and IsValid does not check it.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
		public Keyword[] Keywords { get; set; }

		[System.Runtime.Serialization.DataMemberAttribute()]
		public EnumTextSearchLocation Location
		{
			get	{return m_location;}
			set	{m_location = value;}
		}

        #region IValidatableFilter Members

        /// <summary>
        /// Always valid, even with no keywords.
        /// </summary>
        public override Boolean IsValid()
        {
            return true;
        }

        #endregion

        #region Private members

		/// <summary>
		/// Defaults to searching the body when created through the constructor.
		/// </summary>
		private EnumTextSearchLocation m_location = EnumTextSearchLocation.locationBody;

		#endregion
	}
}

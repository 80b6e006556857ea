/*
 * String-to-string map serialized as a collection data contract. When reading, the serializer adds
 * one KeyValuePair per item through Add; when writing, it walks the pairs through GetEnumerator.
 * Both paths go to one private Dictionary.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Legacy.Actions
{
	[CollectionDataContract(
		Namespace = "http://www.calnelia.com")]
	public class RewriteAddresses : IEnumerable<KeyValuePair<string, string>>
	{
		/// <summary>
		/// Dictionary.Add throws on a null key and on a key already present, so input with the same
		/// key twice fails deserialization.
		/// </summary>
		public void Add(KeyValuePair<string, string> pair)
		{
			m_data.Add(pair.Key, pair.Value);
		}

		#region IEnumerable<KeyValuePair<string,string>> Members

		public IEnumerator<KeyValuePair<string, string>> GetEnumerator()
		{
			return m_data.GetEnumerator();
		}

		#endregion

		#region IEnumerable Members

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return m_data.GetEnumerator();
		}

		#endregion

		/// <summary>
		/// Enumeration order is Dictionary order, which is not guaranteed to be insertion order.
		/// </summary>
		private Dictionary<string, string> m_data = new Dictionary<string, string>();
	}
}

/*
 * Defines the wrappers a directory value can take and the factory that picks one. Each wrapper is
 * a data contract. The string and integer wrappers give their text through ToString, which the
 * comparator reads; the binary one keeps raw bytes.
 */
using System;
using System.Runtime.Serialization;

namespace C2Common.AD
{
    /// <summary>
    /// A value of a directory property.
    /// </summary>
    public interface IADValue
    {
    }

    [DataContract(Namespace = "http://www.calnelia.com")]
    public class ADValueString : IADValue
    {
        public ADValueString()
        {
        }

        public ADValueString(string strValue)
        {
            Value = strValue;
        }

        [DataMember]
        public string Value { get; set; }

        public override string ToString()
        {
            // Null when Value was never set; the comparator reads a null here as an empty string.
            return Value;
        }
    }

    [DataContract(Namespace = "http://www.calnelia.com")]
    public class ADValueInteger : IADValue
    {
        public ADValueInteger()
        {
        }

        public ADValueInteger(long nValue)
        {
            Value = nValue;
        }

        [DataMember]
        public long Value { get; set; }

        public override string ToString()
        {
            return Value.ToString();
        }
    }

    [DataContract(Namespace = "http://www.calnelia.com")]
    public class ADValueBinary : IADValue
    {
        public ADValueBinary()
        {
        }

        public ADValueBinary(byte[] data)
        {
            Data = data;
        }

        [DataMember]
        public byte[] Data { get; set; }
    }

    /// <summary>
    /// Makes the value a directory property holds into a string, integer or binary value.
    /// </summary>
    public static class ADValue
    {
        /// <summary>
        /// Matched ignoring case, so "OBJECTSID" counts as binary.
        /// </summary>
        private static readonly string[] s_binaryProperties = { "objectGUID", "objectSid", "thumbnailPhoto" };

        /// <summary>
        /// Null for no value.
        /// </summary>
        public static IADValue FromObject(object value)
        {
            if (value == null)
            {
                return null;
            }
            // Checked first, so a byte array is never turned into text by the ToString fallback.
            if (value is byte[])
            {
                return new ADValueBinary((byte[])value);
            }
            // Only int and long become integers. Other numeric types, such as short or double,
            // fall through to the string branch.
            if (value is int || value is long)
            {
                // Widens an int to long, e.g. 42 becomes 42L.
                return new ADValueInteger(Convert.ToInt64(value));
            }
            // Anything else keeps only its ToString text, e.g. a DateTime becomes its formatted
            // string.
            return new ADValueString(value.ToString());
        }

        /// <summary>
        /// Whether the property holds binary values (Mono's provider hands them over as text).
        /// </summary>
        public static bool IsBinaryProperty(string strLdapName)
        {
            return Array.FindIndex(s_binaryProperties, name => name.Equals(strLdapName, StringComparison.OrdinalIgnoreCase)) >= 0;
        }
    }
}

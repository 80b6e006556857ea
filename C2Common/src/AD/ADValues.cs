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
}

/*
 * Pairs a property, a value and a comparison type; ADValuesComparator.Compare reads all three. The
 * KnownType attributes let the data contract serializer carry the concrete value type behind the
 * interface-typed Value.
 */
using System.Runtime.Serialization;

namespace C2Common.AD
{
    /// <summary>
    /// A condition on a directory property: the property, the value to compare with, and how.
    /// </summary>
    [DataContract(Namespace = "http://www.calnelia.com")]
    [KnownType(typeof(ADValueString))]
    [KnownType(typeof(ADValueInteger))]
    [KnownType(typeof(ADValueBinary))]
    public class ADPropertyCompareCriterion
    {
        /// <summary>
        /// Leaves PropertyName and Value null and ComparsionType at Equals, the enum's zero member.
        /// </summary>
        public ADPropertyCompareCriterion()
        {
        }

        public ADPropertyCompareCriterion(ADPropertyName propertyName, IADValue value, EnumComparsionType comparsionType)
        {
            PropertyName = propertyName;
            Value = value;
            ComparsionType = comparsionType;
        }

        [DataMember]
        public ADPropertyName PropertyName { get; set; }

        [DataMember]
        public IADValue Value { get; set; }

        [DataMember]
        public EnumComparsionType ComparsionType { get; set; }
    }
}

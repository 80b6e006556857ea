using ER.Shared.Settings.Filters;

namespace Settings.Filters
{
    /// <summary>
    /// A condition with a fixed outcome for a mail field, used to test rules: it holds when Value is true.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Namespace = "http://www.calnelia.com")]
    public class FilterDiagnostic : Filter
    {
        [System.Runtime.Serialization.DataMemberAttribute()]
        public EnumFilterDiagnosticMailField FieldType { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool Value { get; set; }

        public override bool IsValid()
        {
            return true;
        }
    }
}

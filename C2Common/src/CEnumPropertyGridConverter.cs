/*
 * Lets a property grid show enum members by their display text and turn an edited text back into a
 * member. GetDescription serves both directions, so a shown text parses back to the member that
 * produced it unless two members share that text.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;

namespace C2Common
{
    /// <summary>
    /// Type converter for enum properties in a property grid: shows each member by the text of its
    /// DescriptionAttribute (its name when it has none) and reads such a text back.
    /// </summary>
    public class CEnumPropertyGridConverter : EnumConverter
    {
        public CEnumPropertyGridConverter(Type type)
            : base(type)
        {
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            // A value that is not a single declared member, such as a combined flags value, finds
            // no field in GetDescription and comes back as its ToString text.
            if (destinationType == typeof(string) && value != null && EnumType.IsInstanceOfType(value))
            {
                return GetDescription(value.ToString());
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            string strText = value as string;
            if (strText != null)
            {
                foreach (string strName in Enum.GetNames(EnumType))
                {
                    // This is an exact, case-sensitive match, and when two members share a text,
                    // the first name Enum.GetNames lists wins. Text matching no description falls
                    // to the base converter, which parses member names.
                    if (GetDescription(strName) == strText)
                    {
                        return Enum.Parse(EnumType, strName);
                    }
                }
            }

            return base.ConvertFrom(context, culture, value);
        }

        private string GetDescription(string strName)
        {
            FieldInfo field = EnumType.GetField(strName);
            DescriptionAttribute attribute = field == null ? null : (DescriptionAttribute)Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute));
            return attribute != null ? attribute.Description : strName;
        }
    }
}

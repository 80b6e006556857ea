using System;
using System.Reflection;

namespace C2Common.EnumExtensions
{
    /// <summary>
    /// Converts enum members to and from the text of their EnumDescriptionAttribute; a member
    /// without one stands for its name.
    /// </summary>
    public static class CEnumExtensions
    {
        public static string ToDescription(this Enum value)
        {
            string strName = value.ToString();
            FieldInfo field = value.GetType().GetField(strName);
            if (field == null)
            {
                return strName;
            }

            EnumDescriptionAttribute attribute = (EnumDescriptionAttribute)Attribute.GetCustomAttribute(field, typeof(EnumDescriptionAttribute));
            return attribute != null ? attribute.Description : strName;
        }

        /// <summary>
        /// The member of T whose description is strDescription; value only names the enum type.
        /// Throws ArgumentException when no member has that description.
        /// </summary>
        public static T FromDescription<T>(this T value, string strDescription, bool bIgnoreCase) where T : struct, Enum
        {
            StringComparison comparison = bIgnoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;
            foreach (T member in Enum.GetValues(typeof(T)))
            {
                if (string.Equals(member.ToDescription(), strDescription, comparison))
                {
                    return member;
                }
            }

            throw new ArgumentException(string.Format("No member of {0} has the description '{1}'.", typeof(T).Name, strDescription));
        }
    }
}

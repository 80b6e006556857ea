using System;

namespace C2Common.EnumExtensions
{
    /// <summary>
    /// The text shown for an enum member (read by ToDescription and FromDescription).
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class EnumDescriptionAttribute : Attribute
    {
        private readonly string m_strDescription;

        public EnumDescriptionAttribute(string strDescription)
        {
            m_strDescription = strDescription;
        }

        public string Description
        {
            get { return m_strDescription; }
        }
    }
}

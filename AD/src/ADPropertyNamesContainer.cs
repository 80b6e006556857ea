/*
 * A single shared table, filled only in the private constructor, maps each category to a fixed
 * list of directory properties. Callers reach it through Instance() and ask for one category's
 * display names, which come back in the order the list was built.
 */
using System.Collections.Generic;
using System.Collections.Specialized;
using C2Common.AD;

namespace AD
{
    /// <summary>
    /// The directory properties offered as dynamic fields, by category: their LDAP names and the names
    /// shown to the user (those of the directory's user properties pages).
    /// </summary>
    public class ADPropertyNamesContainer
    {
        public enum EnumPropertyNameCategory
        {
            AD_SENDER
        }

        /// <summary>
        /// Created when the type is initialized, so every caller of Instance() gets this same
        /// object and its table.
        /// </summary>
        private static readonly ADPropertyNamesContainer s_instance = new ADPropertyNamesContainer();

        private readonly Dictionary<EnumPropertyNameCategory, List<ADPropertyName>> m_categories =
            new Dictionary<EnumPropertyNameCategory, List<ADPropertyName>>();

        private ADPropertyNamesContainer()
        {
            // AD_SENDER is the only category added, so it is the only key the table holds. The
            // order of this list is the order GetDisplayNamesOfCategory returns the names in.
            m_categories.Add(EnumPropertyNameCategory.AD_SENDER, new List<ADPropertyName> {
                new ADPropertyName("givenName", "First name"),
                new ADPropertyName("initials", "Initials"),
                new ADPropertyName("sn", "Last name"),
                new ADPropertyName("displayName", "Display name"),
                new ADPropertyName("description", "Description"),
                new ADPropertyName("physicalDeliveryOfficeName", "Office"),
                new ADPropertyName("telephoneNumber", "Telephone number"),
                new ADPropertyName("mail", "E-mail"),
                new ADPropertyName("wWWHomePage", "Web page"),
                new ADPropertyName("streetAddress", "Street"),
                new ADPropertyName("postOfficeBox", "P.O. Box"),
                new ADPropertyName("l", "City"),
                new ADPropertyName("st", "State/province"),
                new ADPropertyName("postalCode", "Zip/Postal Code"),
                new ADPropertyName("co", "Country/region"),
                new ADPropertyName("homePhone", "Home"),
                new ADPropertyName("pager", "Pager"),
                new ADPropertyName("mobile", "Mobile"),
                new ADPropertyName("facsimileTelephoneNumber", "Fax"),
                new ADPropertyName("ipPhone", "IP phone"),
                new ADPropertyName("title", "Title"),
                new ADPropertyName("department", "Department"),
                new ADPropertyName("company", "Company"),
                new ADPropertyName("manager", "Manager")
            });
        }

        public static ADPropertyNamesContainer Instance()
        {
            return s_instance;
        }

        public StringCollection GetDisplayNamesOfCategory(EnumPropertyNameCategory category)
        {
            // A new collection on each call, so a caller that changes it leaves the table as it
            // is.
            StringCollection names = new StringCollection();
            // The dictionary indexer throws KeyNotFoundException for a category the constructor
            // did not add.
            foreach (ADPropertyName name in m_categories[category])
            {
                names.Add(name.DisplayName);
            }
            return names;
        }
    }
}

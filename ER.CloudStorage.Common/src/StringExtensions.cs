using System.Linq;
using System.Text;

namespace ER.CloudStorage.Common
{
    public static class StringExtensions
    {
        /// <summary>
        /// Returns the same string without the characters given in the parameters
        /// </summary>
        public static string RemoveCharacters(this string strInput, params char[] characters)
        {
            StringBuilder sb = new StringBuilder();
            foreach (char c in strInput)
                if (!characters.Contains(c))
                    sb.Append(c);
            return sb.ToString();
        }
    }
}

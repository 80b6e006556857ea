/*
 * Guard helpers that throw before a method does any work, naming the offending parameter.
 */
using System;

namespace C2Common
{
    /// <summary>
    /// Argument checks that throw the standard argument exceptions.
    /// </summary>
    public static class Ensure
    {
        public static void ParamNotNull(object param, string strParamName)
        {
            if (param == null)
            {
                throw new ArgumentNullException(strParamName);
            }
        }

        public static void ParamNotNullOrEmpty(string param, string strParamName)
        {
            // The null check comes first, so null raises ArgumentNullException rather than failing
            // on Length.
            ParamNotNull(param, strParamName);
            if (param.Length == 0)
            {
                throw new ArgumentException("The value must not be empty.", strParamName);
            }
        }
    }
}

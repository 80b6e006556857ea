/*
 * Compare first rejects a missing value, a missing criterion or a missing criterion value. If
 * either side is binary, it uses the binary branch alone. Otherwise both sides become text, a
 * single order nOrder is computed, and the comparison type decides how to read it.
 */
using System;
using System.Globalization;
using System.Linq;

namespace C2Common.AD
{
    /// <summary>
    /// Compares a directory property's value with a criterion's value the criterion's way: whole
    /// numbers by value (when both read as numbers), other text ignoring case, binary values only
    /// for equality, byte by byte.
    /// </summary>
    public static class ADValuesComparator
    {
        public static bool Compare(IADValue value, ADPropertyCompareCriterion criterion)
        {
            if (value == null || criterion == null || criterion.Value == null)
            {
                return false;
            }
            ADValueBinary binaryValue = value as ADValueBinary;
            ADValueBinary binaryCriterion = criterion.Value as ADValueBinary;
            // When only one side is binary, the result is false, whatever the comparison type.
            if (binaryValue != null || binaryCriterion != null)
            {
                return criterion.ComparsionType == EnumComparsionType.Equals && binaryValue != null && binaryCriterion != null
                    && binaryValue.Data != null && binaryCriterion.Data != null && binaryValue.Data.SequenceEqual(binaryCriterion.Data);
            }
            string strValue = value.ToString() ?? string.Empty;
            string strCriterion = criterion.Value.ToString() ?? string.Empty;
            long nValue;
            long nCriterion;
            // Numeric order is used only when both parse as integers. For example, "10" against
            // "9" gives 10 > 9, so GreaterThan is true; as text "10" sorts before "9". "abc"
            // against "9" falls back to a case-insensitive text order.
            int nOrder = long.TryParse(strValue, NumberStyles.Integer, CultureInfo.InvariantCulture, out nValue) && long.TryParse(strCriterion, NumberStyles.Integer, CultureInfo.InvariantCulture, out nCriterion)
                ? nValue.CompareTo(nCriterion)
                : string.Compare(strValue, strCriterion, StringComparison.OrdinalIgnoreCase);
            switch (criterion.ComparsionType)
            {
                case EnumComparsionType.Equals:
                    return nOrder == 0;
                case EnumComparsionType.Contains:
                    // Contains ignores nOrder and looks for a substring. For example, value "1234"
                    // contains criterion "23" even though both are numbers.
                    return strValue.IndexOf(strCriterion, StringComparison.OrdinalIgnoreCase) >= 0;
                case EnumComparsionType.GreaterThan:
                    return nOrder > 0;
                case EnumComparsionType.NotLessThan:
                    return nOrder >= 0;
                // Any value outside the four named members yields false.
                default:
                    return false;
            }
        }
    }
}

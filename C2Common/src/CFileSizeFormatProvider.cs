using System;

namespace C2Common
{
    /// <summary>
    /// Formats a byte count with the "fs" format as a readable size ("1.5 MB"); other formats pass
    /// through. Short form uses unit abbreviations, long form the unit names.
    /// </summary>
    public class CFileSizeFormatProvider : IFormatProvider, ICustomFormatter
    {
        private static readonly string[] s_shortUnits = { "bytes", "KB", "MB", "GB", "TB" };
        private static readonly string[] s_longUnits = { "bytes", "kilobytes", "megabytes", "gigabytes", "terabytes" };
        private readonly bool m_bShortForm;

        public CFileSizeFormatProvider(bool bShortForm)
        {
            m_bShortForm = bShortForm;
        }

        public object GetFormat(Type formatType)
        {
            return formatType == typeof(ICustomFormatter) ? this : null;
        }

        public string Format(string format, object arg, IFormatProvider formatProvider)
        {
            if (format != "fs" || arg == null || !(arg is IConvertible))
            {
                return arg is IFormattable ? ((IFormattable)arg).ToString(format, null) : Convert.ToString(arg);
            }
            decimal size = Convert.ToDecimal(arg);
            int nUnit = 0;
            while (Math.Abs(size) >= 1024 && nUnit < s_shortUnits.Length - 1)
            {
                size /= 1024;
                nUnit++;
            }
            string[] units = m_bShortForm ? s_shortUnits : s_longUnits;
            return string.Format("{0:0.##} {1}", size, units[nUnit]);
        }
    }
}

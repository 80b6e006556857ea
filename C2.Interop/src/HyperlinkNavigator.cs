using System;
using System.Diagnostics;

namespace C2.Interop
{
    /// <summary>
    /// Opens a URL in the user's browser: through the shell on Windows, through xdg-open elsewhere.
    /// </summary>
    public static class HyperlinkNavigator
    {
        /// <summary>
        /// An empty URL throws InvalidOperationException on every system, as Process.Start does.
        /// </summary>
        public static void Open(string strUrl)
        {
            if (Environment.OSVersion.Platform == PlatformID.Unix && !string.IsNullOrEmpty(strUrl))
            {
                using (Process.Start("xdg-open", "\"" + strUrl + "\""))
                {
                }
            }
            else
            {
                using (Process.Start(strUrl))
                {
                }
            }
        }
    }
}

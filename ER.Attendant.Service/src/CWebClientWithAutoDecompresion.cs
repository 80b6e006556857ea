/*
 * Makes every HttpWebRequest it creates accept gzip or deflate responses and decompress them
 * transparently. Other request types pass through unchanged.
 */
using System.Net;

namespace ER.Attendant.Service
{
    class CWebClientWithAutoDecompresion : WebClient
    {
        protected override WebRequest GetWebRequest(System.Uri address)
        {
            WebRequest wr = base.GetWebRequest(address);
            if (wr is HttpWebRequest)
            {
                HttpWebRequest hwr = (HttpWebRequest)wr;
                hwr.AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate;
                return hwr;
            }
            return wr;
        }
    }
}

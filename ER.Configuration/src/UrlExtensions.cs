/*
 * Joins a base URL and a relative path, stripping leading slashes from the path and adding a slash
 * only when the base lacks one.
 */
namespace ER.Configuration
{
	using System;

	public static class UrlExtensions
	{
		public static string ConcatenateUrl(this string strUrl, string strRelativePath)
		{
			// A null or empty path returns the base unchanged, with no slash added.
			if (String.IsNullOrEmpty(strRelativePath))
			{
				return strUrl;
			}

			if (!strUrl.EndsWith("/"))
			{
				strUrl += "/";
			}

			strUrl += strRelativePath.TrimStart('/');

			return strUrl;
		}

		public static Uri ConcatenateUrl(this Uri uri, string strRelativePath)
		{
			return new Uri(ConcatenateUrl(uri.ToString(), strRelativePath));
		}
	}
}

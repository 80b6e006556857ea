/*
 * Produces a Base64 SHA-256 digest of an organization ID after the same normalization AddressCodec
 * applies, so different spellings of one ID hash alike.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace ER.CloudStorage.Common
{
    public static class HashGenerator
    {
        public static string GenerateHash(string strOrganizationID)
        {
            strOrganizationID = strOrganizationID.ToLower().RemoveCharacters('}', '{', '-', ' ');
            using (var hasher = new SHA256Managed())
            {
                byte[] buffer = new UTF8Encoding().GetBytes(strOrganizationID);
                // A 32-byte digest always encodes to 44 Base64 characters.
                string hash = System.Convert.ToBase64String(hasher.ComputeHash(buffer));
                return hash;
            }
        }
    }
}

/*
 * Wraps one C2AesCodec built from a normalized organization ID and a fixed IV string, and passes
 * address strings to its Encrypt and Decrypt methods. Each instance owns that codec and releases
 * it in Dispose.
 */
using C2Common.Crypt;
using System;

namespace ER.CloudStorage.Common
{
    public class AddressCodec : IDisposable
    {
        #region Constructors
        public AddressCodec(string strOrganizationID)
        {
            // Lower-casing and removing braces, hyphens and spaces makes "{AB-CD}" and "abcd" give
            // the codec the same input; a null ID throws here.
            strOrganizationID = strOrganizationID.ToLower().RemoveCharacters('}', '{', '-', ' ');
            string strIV = @"<IV_PLACEHOLDER>";
            m_aesCodec = new C2AesCodec(strOrganizationID, strIV);
        }
        #endregion
        #region Encoding methods
        public string EncryptAddress(string strDecryptedAddressValue)
        {
            return m_aesCodec.Encrypt(strDecryptedAddressValue);
        }
        #endregion
        #region Decryption methods
        public string DecryptAddress(string strEncryptedAddressValue)
        {
            return m_aesCodec.Decrypt(strEncryptedAddressValue);
        }
        #endregion
        #region Private members
        private C2AesCodec m_aesCodec;
        #endregion

        public void Dispose()
        {
            if (m_aesCodec != null)
                m_aesCodec.Dispose();
        }
    }
}

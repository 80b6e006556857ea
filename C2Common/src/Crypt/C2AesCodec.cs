using System;
using System.Security.Cryptography;
using System.Text;

namespace C2Common.Crypt
{
    /// <summary>
    /// AES (CBC, PKCS7) over strings: the key and the IV are taken as their UTF-8 bytes (so a key
    /// of 16, 24 or 32 characters and an IV of 16), plain text is UTF-8 and cipher text Base64.
    /// </summary>
    public class C2AesCodec : IDisposable
    {
        public C2AesCodec(string strKey, string strIV)
        {
            m_aes = Aes.Create();
            m_aes.Mode = CipherMode.CBC;
            m_aes.Padding = PaddingMode.PKCS7;
            m_aes.Key = Encoding.UTF8.GetBytes(strKey);
            m_aes.IV = Encoding.UTF8.GetBytes(strIV);
        }

        public string Encrypt(string strPlainText)
        {
            byte[] aPlain = Encoding.UTF8.GetBytes(strPlainText);
            using (ICryptoTransform encryptor = m_aes.CreateEncryptor())
            {
                return Convert.ToBase64String(encryptor.TransformFinalBlock(aPlain, 0, aPlain.Length));
            }
        }

        public string Decrypt(string strCipherText)
        {
            byte[] aCipher = Convert.FromBase64String(strCipherText);
            using (ICryptoTransform decryptor = m_aes.CreateDecryptor())
            {
                return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(aCipher, 0, aCipher.Length));
            }
        }

        public void Dispose()
        {
            m_aes.Dispose();
        }

        private readonly Aes m_aes;
    }
}

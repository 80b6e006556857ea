/*
 * Checks that the AES codec and the address codec built on it round-trip their input. Each test
 * encrypts and decrypts within the test, so no fixed ciphertext is compared.
 */
using C2Common.Crypt;
using ER.CloudStorage.Common;
using Xunit;

namespace CloudStorage.Tests
{
    /// <summary>
    /// The AES codec and ER.CloudStorage.Common's address codec over it.
    /// </summary>
    public class CodecTests
    {
        [Fact]
        public void AesCodecDecryptsWhatItEncrypted()
        {
            // One codec instance handles both directions, so this checks that Decrypt inverts
            // Encrypt, including for non-ASCII text.
            using (var codec = new C2AesCodec("0123456789abcdef0123456789abcdef", "fedcba9876543210"))
            {
                string strCipher = codec.Encrypt("jöhn.doe@example.com");

                // This only shows that the output differs from the input.
                Assert.NotEqual("jöhn.doe@example.com", strCipher);
                Assert.Equal("jöhn.doe@example.com", codec.Decrypt(strCipher));
            }
        }

        [Fact]
        public void AddressCodecKeyIgnoresTheOrganizationIdsSpelling()
        {
            string strCipher;
            // The organization id has braces, dashes and upper case here but is bare and lower
            // case below. Decryption succeeds only if both spellings give the same key.
            using (var codec = new AddressCodec("{6F9619FF-8B86-D011-B42D-00CF4FC964FF}"))
            {
                strCipher = codec.EncryptAddress("user@example.com");
            }

            using (var codec = new AddressCodec("6f9619ff8b86d011b42d00cf4fc964ff"))
            {
                Assert.Equal("user@example.com", codec.DecryptAddress(strCipher));
            }
        }
    }
}

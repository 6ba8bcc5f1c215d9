using System;
using System.IO;
using System.Text;
using LanviTia.CommonData.Helpers;

namespace LanviTia.Gen7.Diving.SharedData
{
    /// <summary>
    /// Decrypts the contents of firmware packages: Base64 text in the format of the shared
    /// <see cref="SharedSecrets"/> AES helpers, the same package format the swimming programs read.
    /// </summary>
    public static class CryptoService
    {
        /// <summary>
        /// Throws on text that is not Base64 (FormatException) or was encrypted with another secret
        /// (CryptographicException), and when the secret is not loaded (ArgumentNullException).
        /// </summary>
        public static string DecryptStringAES(string cipherText, string sharedSecret)
        {
            if (string.IsNullOrEmpty(cipherText))
            {
                throw new ArgumentNullException(nameof(cipherText));
            }

            return Encoding.UTF8.GetString(SharedSecrets.Decrypt(Convert.FromBase64String(cipherText.Trim()), sharedSecret));
        }

        /// <summary>The UTF-8 bytes of the text as a readable stream, at position 0.</summary>
        public static Stream GenerateStreamFromString(string text) =>
            new MemoryStream(Encoding.UTF8.GetBytes(text ?? string.Empty));
    }
}

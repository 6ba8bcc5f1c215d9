using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace LanviTia.Gen7.Diving.SharedData
{
    /// <summary>
    /// Decrypts the contents of firmware packages. The package text is Base64 of salt (16 bytes),
    /// IV (16 bytes) and AES-CBC cipher text, keyed by PBKDF2-SHA256 (10000 rounds) of the shared
    /// secret over the salt: the same package format the swimming programs read (003 CryptoService).
    /// </summary>
    public static class CryptoService
    {
        private const int SaltSize = 16;
        private const int IvSize = 16;
        private const int KeySize = 32;
        private const int KeyDerivationIterations = 10000;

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

            if (string.IsNullOrEmpty(sharedSecret))
            {
                throw new ArgumentNullException(nameof(sharedSecret), "The shared secret is not loaded.");
            }

            var data = Convert.FromBase64String(cipherText.Trim());
            if (data.Length < SaltSize + IvSize)
            {
                throw new CryptographicException("Encrypted data is too short.");
            }

            using var aes = Aes.Create();
            aes.Key = Rfc2898DeriveBytes.Pbkdf2(sharedSecret, data.Take(SaltSize).ToArray(), KeyDerivationIterations, HashAlgorithmName.SHA256, KeySize);
            var plain = aes.DecryptCbc(data.AsSpan(SaltSize + IvSize), data.AsSpan(SaltSize, IvSize));
            return Encoding.UTF8.GetString(plain);
        }

        /// <summary>The UTF-8 bytes of the text as a readable stream, at position 0.</summary>
        public static Stream GenerateStreamFromString(string text) =>
            new MemoryStream(Encoding.UTF8.GetBytes(text ?? string.Empty));
    }
}

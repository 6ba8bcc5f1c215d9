using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text.Json;

namespace LanviTia.CommonData.Helpers
{
    /// <summary>
    /// What the swimming and diving SharedData classes share: the settings file of named secrets (a JSON
    /// object of strings, not part of the program) and AES keyed by a shared secret. The key is derived
    /// from the secret with PBKDF2-SHA256 over a random salt; the output is salt, IV and AES-CBC cipher
    /// text, in that order, so each result decrypts on its own with the same secret.
    /// </summary>
    public static class SharedSecrets
    {
        private const int SaltSize = 16;
        private const int IvSize = 16;
        private const int KeySize = 32;
        private const int KeyDerivationIterations = 10000;

        /// <summary>
        /// The settings file to read: the path set in code, else the file the environment variable names,
        /// else the product's default.
        /// </summary>
        public static string ResolveSettingsFilePath(string settingsFilePath, string environmentVariable, Func<string> defaultPath)
        {
            if (!string.IsNullOrWhiteSpace(settingsFilePath))
            {
                return settingsFilePath;
            }

            var fromEnvironment = Environment.GetEnvironmentVariable(environmentVariable);
            return string.IsNullOrWhiteSpace(fromEnvironment) ? defaultPath() : fromEnvironment;
        }

        /// <summary>
        /// Reads the secrets. Gives (false, reason) and no secrets when the file is absent or is not a
        /// JSON object of strings.
        /// </summary>
        public static (bool, string) Load(string path, out Dictionary<string, string> secrets)
        {
            secrets = new Dictionary<string, string>(StringComparer.Ordinal);

            if (!File.Exists(path))
            {
                return (false, $"shared data file not found: {path}");
            }

            try
            {
                var values = JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path));
                if (values == null)
                {
                    return (false, $"shared data file is empty: {path}");
                }

                secrets = new Dictionary<string, string>(values, StringComparer.Ordinal);
                return (true, string.Empty);
            }
            catch (Exception e) when (e is JsonException or IOException or UnauthorizedAccessException)
            {
                return (false, $"shared data file could not be read: {path}: {e.Message}");
            }
        }

        public static byte[] Encrypt(byte[] plain, string sharedSecret)
        {
            var salt = RandomNumberGenerator.GetBytes(SaltSize);
            using var aes = Aes.Create();
            aes.Key = DeriveKey(sharedSecret, salt);
            aes.GenerateIV();

            return salt.Concat(aes.IV).Concat(aes.EncryptCbc(plain, aes.IV)).ToArray();
        }

        /// <summary>
        /// Throws CryptographicException on data that is too short or was encrypted with another secret.
        /// </summary>
        public static byte[] Decrypt(byte[] data, string sharedSecret)
        {
            if (data.Length < SaltSize + IvSize)
            {
                throw new CryptographicException("Encrypted data is too short.");
            }

            using var aes = Aes.Create();
            aes.Key = DeriveKey(sharedSecret, data.AsSpan(0, SaltSize).ToArray());

            return aes.DecryptCbc(data.AsSpan(SaltSize + IvSize), data.AsSpan(SaltSize, IvSize));
        }

        /// <summary>
        /// A missing secret (SharedDataConstants not loaded) fails here rather than encrypting with an empty key.
        /// </summary>
        private static byte[] DeriveKey(string sharedSecret, byte[] salt)
        {
            if (string.IsNullOrEmpty(sharedSecret))
            {
                throw new ArgumentNullException(nameof(sharedSecret), "The shared secret is not loaded.");
            }

            return Rfc2898DeriveBytes.Pbkdf2(sharedSecret, salt, KeyDerivationIterations, HashAlgorithmName.SHA256, KeySize);
        }
    }
}

using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace LanviTia.Gen7.Swimming.SharedData;

/// <summary>
/// AES helpers keyed by a shared secret. The key is derived from the secret with PBKDF2 over a
/// random salt; the output is salt, IV and AES-CBC cipher text, in that order (Base64 for strings),
/// so each result decrypts on its own with the same secret.
/// </summary>
public static class CryptoService
{
    private const int SaltSize = 16;
    private const int IvSize = 16;
    private const int KeySize = 32;
    private const int KeyDerivationIterations = 10000;

    public static string EncryptStringAES(string plainText, string sharedSecret)
    {
        if (plainText == null)
        {
            throw new ArgumentNullException(nameof(plainText));
        }

        return Convert.ToBase64String(Encrypt(Encoding.UTF8.GetBytes(plainText), sharedSecret));
    }

    /// <summary>
    /// Throws on text that is not Base64 (FormatException) or was encrypted with another secret
    /// (CryptographicException).
    /// </summary>
    public static string DecryptStringAES(string cipherText, string sharedSecret)
    {
        if (string.IsNullOrEmpty(cipherText))
        {
            throw new ArgumentNullException(nameof(cipherText));
        }

        return Encoding.UTF8.GetString(Decrypt(Convert.FromBase64String(cipherText), sharedSecret));
    }

    /// <summary>
    /// Encrypts a block of a file streamed to a client, keyed by <see cref="SharedDataConstants.DebugLogSecret"/>.
    /// </summary>
    public static byte[] EncryptArray(byte[] data)
    {
        return Encrypt(data ?? throw new ArgumentNullException(nameof(data)), SharedDataConstants.DebugLogSecret);
    }

    private static byte[] Encrypt(byte[] plain, string sharedSecret)
    {
        var salt = RandomNumberGenerator.GetBytes(SaltSize);
        using var aes = Aes.Create();
        aes.Key = DeriveKey(sharedSecret, salt);
        aes.GenerateIV();

        return salt.Concat(aes.IV).Concat(aes.EncryptCbc(plain, aes.IV)).ToArray();
    }

    private static byte[] Decrypt(byte[] data, string sharedSecret)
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

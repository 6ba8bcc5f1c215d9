using System;
using System.Text;
using LanviTia.CommonData.Helpers;

namespace LanviTia.Gen7.Swimming.SharedData;

/// <summary>
/// AES helpers keyed by a shared secret (see <see cref="SharedSecrets"/>); strings travel as Base64.
/// </summary>
public static class CryptoService
{

    public static string EncryptStringAES(string plainText, string sharedSecret)
    {
        if (plainText == null)
        {
            throw new ArgumentNullException(nameof(plainText));
        }

        return Convert.ToBase64String(SharedSecrets.Encrypt(Encoding.UTF8.GetBytes(plainText), sharedSecret));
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

        return Encoding.UTF8.GetString(SharedSecrets.Decrypt(Convert.FromBase64String(cipherText), sharedSecret));
    }

    /// <summary>
    /// Encrypts a block of a file streamed to a client, keyed by <see cref="SharedDataConstants.DebugLogSecret"/>.
    /// </summary>
    public static byte[] EncryptArray(byte[] data)
    {
        return SharedSecrets.Encrypt(data ?? throw new ArgumentNullException(nameof(data)), SharedDataConstants.DebugLogSecret);
    }
}

namespace Welvanix.DisplayLink.Inputs.SelreRen
{
    using System;
    using System.IO;
    using System.Security.Cryptography;
    using System.Text;

    /// <summary>
    /// Cryptography service to read encrypted settings
    /// </summary>
    public class CryptoService
    {
        // Default salt, make sure this is filled in with the same value as in the application that encrypts the settings as well.
        private static readonly byte[] _salt = Encoding.ASCII.GetBytes("SALT_PLACEHOLDER");

        /// <summary>
        /// Encrypt the given string using TripleDES.  The string can be decrypted using 
        /// DecryptStringAES().  The sharedSecret parameters must match. Based on:
        /// http://security.stackexchange.com/questions/90077/net-rfc-2898-ensure-salt-is-unique-when-using-rfc2898derivebytes-to-derive-a 
        /// </summary>
        /// <param name="plainText">The text to encrypt.</param>
        /// <param name="sharedSecret">A password used to generate a key for encryption.</param>
        public string EncryptStringAES(string plainText, string sharedSecret)
        {
            // Empty strings are rejected as well as null, and both raise ArgumentNullException.
            if (string.IsNullOrEmpty(plainText))
            {
                throw new ArgumentNullException("plainText");
            }

            if (string.IsNullOrEmpty(sharedSecret))
            {
                throw new ArgumentNullException("sharedSecret");
            }

            string outStr = null;
            TripleDESCryptoServiceProvider aesAlg = null;

            try
            {
                // generate the key from the shared secret and the salt
                var key = new Rfc2898DeriveBytes(sharedSecret, _salt);

                // Create the streams used for encryption.
                using (var msEncrypt = new MemoryStream())
                {

                    // Create a TripleDES object
                    aesAlg = new TripleDESCryptoServiceProvider();
                    // KeySize is in bits, so a 192-bit TripleDES key takes 24 derived bytes. The
                    // salt must match the side that decrypts, or the derived key differs.
                    aesAlg.Key = key.GetBytes(aesAlg.KeySize / 8);
                    
                    // Create a encryptor to perform the stream transform.
                    var encryptor = aesAlg.CreateEncryptor(aesAlg.Key, aesAlg.IV);

                    // prepend the IV
                    msEncrypt.Write(BitConverter.GetBytes(aesAlg.IV.Length), 0, 4); 
                    // Output layout is a 4-byte IV length in machine byte order, then the IV, then
                    // the ciphertext. ReadByteArray parses this same prefix, so both methods must
                    // change together. An 8-byte TripleDES IV gives 12 bytes before the
                    // ciphertext.
                    msEncrypt.Write(aesAlg.IV, 0, aesAlg.IV.Length);

                    using (var csEncrypt = new CryptoStream(msEncrypt, encryptor, CryptoStreamMode.Write))
                    {
                        using (var swEncrypt = new StreamWriter(csEncrypt))
                        {
                            // Write all data to the stream.
                            swEncrypt.Write(plainText);
                        }
                    }

                    // This runs only after the CryptoStream is disposed, because disposing writes
                    // the final padded block. ToArray still works on the closed MemoryStream.
                    outStr = Convert.ToBase64String(msEncrypt.ToArray());
                }
            }
            finally
            {
                // Clear the TripleDES object.
                if (aesAlg != null)
                {
                    // Runs on failure too, so the provider's key material is cleared on every
                    // path.
                    aesAlg.Clear();
                }
            }

            // Return the encrypted bytes from the memory stream.
            return outStr;
        }

        /// <summary>
        /// Decrypt the specified string.  The string should be encrypted using EncryptStringAES(). 
        /// The sharedSecret parameters must match. Based on:
        /// http://security.stackexchange.com/questions/90077/net-rfc-2898-ensure-salt-is-unique-when-using-rfc2898derivebytes-to-derive-a 
        /// </summary>
        /// <param name="cipherText">The cypher text.</param>
        /// <param name="sharedSecret">A password used to generate a key for decryption.</param>
        public string DecryptStringAES(string cipherText, string sharedSecret)
        {
            if (string.IsNullOrEmpty(cipherText))
            {
                throw new ArgumentNullException("cipherText");
            }

            if (string.IsNullOrEmpty(sharedSecret))
            {
                throw new ArgumentNullException("sharedSecret");
            }
            TripleDESCryptoServiceProvider aesAlg = null;

            // Declare the string used to hold the decrypted text.
            string outStr = null;

            try
            {
                // generate the key from the shared secret and the salt
                var key = new Rfc2898DeriveBytes(sharedSecret, _salt);

                // Create the streams used for decryption.
                using (var msDecrypt = new MemoryStream(Convert.FromBase64String(cipherText)))
                {
                    // Create a TripleDES object
                    aesAlg = new TripleDESCryptoServiceProvider();
                    aesAlg.Key = key.GetBytes(aesAlg.KeySize / 8);
                    // Consumes the length and IV prefix, which leaves the stream at the first
                    // ciphertext byte for the CryptoStream to read.
                    aesAlg.IV = ReadByteArray(msDecrypt);

                    // Create a decrytor to perform the stream transform.
                    var decryptor = aesAlg.CreateDecryptor(aesAlg.Key, aesAlg.IV);
                    // A wrong secret or damaged data surfaces here as a CryptographicException
                    // during the read. The finally block still clears the provider.
                    using (var csDecrypt = new CryptoStream(msDecrypt, decryptor, CryptoStreamMode.Read))
                    {
                        using (var srDecrypt = new StreamReader(csDecrypt))
                        {
                            // Read the decrypted bytes from the decrypting stream
                            // and place them in a string.
                            outStr = srDecrypt.ReadToEnd();
                        }
                    }
                }
            }
            finally
            {
                // Clear the TripleDES object.
                if(aesAlg != null)
                {
                    aesAlg.Clear();
                }
            }

            return outStr;
        }

        /// <summary>
        /// Reads a 4-byte length followed by that many bytes, with one Read call for each part. A
        /// short read throws SystemException instead of returning partial data.
        /// </summary>
        private byte[] ReadByteArray(Stream s)
        {
            var rawLength = new byte[sizeof(int)];
            if (s.Read(rawLength, 0, rawLength.Length) != rawLength.Length)
            {
                throw new SystemException("Stream did not contain properly formatted byte array");
            }

            var buffer = new byte[BitConverter.ToInt32(rawLength, 0)];
            if (s.Read(buffer, 0, buffer.Length) != buffer.Length)
            {
                throw new SystemException("Did not read byte array properly");
            }

            return buffer;
        }
    }
}

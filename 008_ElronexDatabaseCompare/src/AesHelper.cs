using System;
using System.IO;
using System.Security.Cryptography;

namespace Elronex.DatabaseCompare
{
    /// <summary>
    /// Class AesHelper.
    /// </summary>
    internal class AesHelper
    {
        /// <summary>
        /// The key
        /// </summary>
        private static readonly byte[] Key = new byte[32];

        /// <summary>
        /// The vector
        /// </summary>
        private static readonly byte[] Vector = new byte[16];

        /// <summary>
        /// Encrypts the specified plain text.
        /// </summary>
        /// <param name="plainText">The plain text.</param>
        /// <returns>System.String.</returns>
        /// <exception cref="ArgumentNullException">plainText</exception>
        public static string Encrypt(string plainText)
        {
            // Uses the class-wide vector, so the result can only be read back through Decrypt with
            // that same vector.
            return Encrypt(plainText, Vector);
        }

        /// <summary>
        /// Encrypts the specified plain text.
        /// </summary>
        /// <param name="plainText">The plain text.</param>
        /// <param name="vector">The vector.</param>
        /// <returns>System.String.</returns>
        /// <exception cref="ArgumentNullException">
        /// The <paramref name="plainText" /> is <c>null</c>.
        /// </exception>
        public static string Encrypt(string plainText, byte[] vector)
        {
            // Check arguments.
            if (plainText == null || plainText.Length <= 0)
            {
                // An empty string throws ArgumentNullException too, not ArgumentException.
                throw new ArgumentNullException(nameof(plainText));
            }

            byte[] encrypted;

            // Create an AesManaged object with the specified key and IV.
            using (var aesAlg = new AesManaged())
            {
                // Key is fixed at 32 bytes, so this is AES-256. The vector must be 16 bytes (one
                // AES block) or CreateEncryptor throws. With PKCS7 padding, 5 UTF-8 bytes become
                // 16 cipher bytes (24 Base64 chars), and exactly 16 bytes become 32.
                using (var encryptor = aesAlg.CreateEncryptor(Key, vector))
                {
                    // Create the streams used for encryption.
                    using (var msEncrypt = new MemoryStream())
                    {
                        using (var csEncrypt = new CryptoStream(msEncrypt, encryptor, CryptoStreamMode.Write))
                        {
                            // Disposing the writer also disposes the CryptoStream, which writes
                            // the final padded block.
                            using (var swEncrypt = new StreamWriter(csEncrypt))
                            {
                                // Write all data to the stream.
                                swEncrypt.Write(plainText);
                            }

                            // This must come after the writer is disposed; reading the buffer
                            // earlier would miss the last block.
                            encrypted = msEncrypt.ToArray();
                        }
                    }
                }
            }

            // Return the encrypted bytes from the memory stream.
            return Convert.ToBase64String(encrypted);
        }

        /// <summary>
        /// Decrypts the specified encrypted data.
        /// </summary>
        /// <param name="encryptedString">The encrypted string.</param>
        /// <returns>System.String.</returns>
        /// <exception cref="ArgumentNullException">
        /// The <paramref name="encryptedString" /> is <c>null</c>.
        /// </exception>
        public static string Decrypt(string encryptedString)
        {
            // Uses the same class-wide vector as the one-argument Encrypt.
            return Decrypt(encryptedString, Vector);
        }

        /// <summary>
        /// Decrypts the specified cipher text.
        /// </summary>
        /// <param name="encryptedString">The encrypted string.</param>
        /// <param name="vector">The vector.</param>
        /// <returns>System.String.</returns>
        /// <exception cref="ArgumentNullException">
        /// The <paramref name="encryptedString" /> is <c>null</c>.
        /// </exception>
        public static string Decrypt(string encryptedString, byte[] vector)
        {
            // Check arguments.
            if (encryptedString == null || encryptedString.Length <= 0)
            {
                // An empty string throws ArgumentNullException too.
                throw new ArgumentNullException(nameof(encryptedString));
            }

            // Input that is not valid Base64 throws FormatException here.
            var cipherText = Convert.FromBase64String(encryptedString);
            string plaintext;

            // Create an AesManaged object with the specified key and IV.
            using (var aesAlg = new AesManaged())
            {
                // Create a decrytor to perform the stream transform.
                using (var decryptor = aesAlg.CreateDecryptor(Key, vector))
                {
                    // Create the streams used for decryption.
                    using (var msDecrypt = new MemoryStream(cipherText))
                    {
                        // A wrong key or vector, or truncated data, surfaces as a
                        // CryptographicException while ReadToEnd checks the padding.
                        using (var csDecrypt = new CryptoStream(msDecrypt, decryptor, CryptoStreamMode.Read))
                        {
                            // Reads UTF-8 by default, matching the writer in Encrypt.
                            using (var srDecrypt = new StreamReader(csDecrypt))
                            {
                                // Read the decrypted bytes from the decrypting stream
                                // and place them in a string.
                                plaintext = srDecrypt.ReadToEnd();
                            }
                        }
                    }
                }
            }

            return plaintext;
        }
    }
}

/*
 * Provides string helpers: fixed-size chunking, joining with null or blank filtering, a
 * deterministic 32-bit hash, and AES encryption to and from Base64 text. The AES extension methods
 * forward to a nested helper holding a fixed key and a default initialization vector; overloads
 * that take a vector use it instead, and text must be decrypted with the vector it was encrypted
 * with.
 */
namespace Elronex.Library.Extensions
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Security.Cryptography;
    using System.IO;

    /// <summary>
    /// The string extensions class.
    /// </summary>
    public static class StringExtensions
    {
        /// <summary>
        /// Splits a string into chunks of the given size.
        /// </summary>        
        public static IEnumerable<string> Split(this string stringToSplit, int chunkSize)
        {
            if (string.IsNullOrEmpty(stringToSplit)) yield break;

            int index = 0;
            while (index < stringToSplit.Length)
            {
                // The last chunk may be shorter, so "abcde" in chunks of 2 gives "ab", "cd", "e".
                yield return stringToSplit.Substring(index, Math.Min(chunkSize, stringToSplit.Length - index));
                index += chunkSize;
            }
        }

        public static string JoinWithFilter(string separator, JoinFilter joinFilter, IEnumerable<string> values)
        {
            IEnumerable<string> filtered;
            switch (joinFilter)
            {
                case JoinFilter.NullAndEmpty:
                    filtered = values.Where(value => value != null && !string.IsNullOrEmpty(value));
                    break;
                case JoinFilter.NullAndWhiteSpace:
                    filtered = values.Where(value => value != null && !string.IsNullOrWhiteSpace(value));
                    break;
                default:
                    filtered = values;
                    break;
            }

            // Nothing left after filtering gives null, not an empty string.
            if (!filtered.Any())
            {
                return null;
            }

            // Trim applies to the joined text, so only its outer ends are trimmed, not each value.
            return string.Join(separator, filtered).Trim();
        }

        public static string JoinWithFilter(string separator, JoinFilter joinFilter, params string[] values)
        {
            return JoinWithFilter(separator, joinFilter, values.ToList());
        }

        public static string ToNullOrValue(this string value)
        {
            return string.IsNullOrEmpty(value) ? null : value;
        }

        /// <summary>
        /// Packs characters two at a time into a 32-bit word, second character in the high half,
        /// and alternates between two accumulators: characters 0-1 feed hash1, 2-3 feed hash2, and
        /// so on. An odd last character pairs with zero, so "abc" feeds ('b'&lt;&lt;16|'a') into
        /// hash1 and 'c' into hash2. The result depends only on the characters, so it is the same
        /// in every process.
        /// </summary>
        public static int GetHashCode32(this string value)
        {
            char[] sequence = value.ToCharArray();
            // Highest valid index; an empty string gives -1, skips the loop and returns the
            // combination of the two start values.
            int length = sequence.Length - 1;
            int hash1 = (5381 << 16) + 5381;
            int hash2 = hash1;

            int index = 0;
            while (index <= length)
            {
                char key = sequence[index];
                char otherKey = (++index > length) ? (char)0 : sequence[index];

                hash1 = ((hash1 << 5) + hash1 + (hash1 >> 27)) ^ (otherKey << 16 | key);

                // Stops once hash1 has taken the last character or pair, leaving hash2 as it was.
                if (++index > length)
                {
                    break;
                }

                key = sequence[index];
                // Index moves past the pair only when a second character exists; otherwise it is
                // already beyond length and the loop ends.
                otherKey = (++index > length) ? (char)0 : sequence[index++];

                hash2 = ((hash2 << 5) + hash2 + (hash2 >> 27)) ^ (otherKey << 16 | key);
            }

            return hash1 + hash2 * 1566083941;
        }

        public static string GetFirstChars(this string value, int maxLength)
        {
            // The whole string comes back when it is shorter than maxLength.
            return value.Substring(0, Math.Min(value.Length, maxLength));
        }

        public static void IsNotNullOrEmpty(this string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                // Thrown for the empty string as well as for null.
                throw new ArgumentNullException();
            }
        }

        public static string EncryptWithAes(this string plainText) => AesHelper.Encrypt(plainText);

        public static string EncryptWithAes(this string plainText, byte[] vector) => AesHelper.Encrypt(plainText, vector);

        public static string DecryptWithAes(this string encryptedString) => AesHelper.Decrypt(encryptedString);

        public static string DecryptWithAes(this string encryptedString, byte[] vector) => AesHelper.Decrypt(encryptedString, vector);

        private static class AesHelper
        {
            /// <summary>
            /// The key is 32 bytes, so AES runs with a 256-bit key; the 16-byte vector matches the
            /// AES block size.
            /// </summary>
            private static readonly byte[] Key = new byte[]
            {
                0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00,
                0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00
            };

            private static readonly byte[] Vector = new byte[]
            {
                0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00
            };

            public static string Encrypt(string plainText)
            {
               return Encrypt(plainText, Vector);
            }

            public static string Encrypt(string plainText, byte[] vector)
            {
                if (plainText == null || plainText.Length <= 0)
                {
                    throw new ArgumentNullException(nameof(plainText));
                }
                
                byte[] encrypted;

                // AesManaged defaults to CBC mode with PKCS7 padding, so the cipher text is a
                // whole number of 16-byte blocks.
                using (var aesAlg = new AesManaged())
                {
                    using (var encryptor = aesAlg.CreateEncryptor(Key, vector))
                    {
                        using (var msEncrypt = new MemoryStream())
                        {
                            using (var csEncrypt = new CryptoStream(msEncrypt, encryptor, CryptoStreamMode.Write))
                            {
                                using (var swEncrypt = new StreamWriter(csEncrypt))
                                {
                                    swEncrypt.Write(plainText);
                                }
                                // Read only after the writer is disposed: disposing it closes the
                                // CryptoStream, which writes the final padded block, and
                                // MemoryStream.ToArray still works on a closed stream.
                                encrypted = msEncrypt.ToArray();
                            }
                        }
                    }
                }

                return Convert.ToBase64String(encrypted);
            }

            public static string Decrypt(string encryptedString)
            {
                return Decrypt(encryptedString, Vector);
            }

            public static string Decrypt(string encryptedString, byte[] vector)
            {
                if (encryptedString == null || encryptedString.Length <= 0)
                {
                    throw new ArgumentNullException(nameof(encryptedString));
                }

                // Throws FormatException when the text is not valid Base64.
                var cipherText = Convert.FromBase64String(encryptedString);

                string plaintext;
                using (var aesAlg = new AesManaged())
                {
                    using (var decryptor = aesAlg.CreateDecryptor(Key, vector))
                    {
                        using (var msDecrypt = new MemoryStream(cipherText))
                        {
                            using (var csDecrypt = new CryptoStream(msDecrypt, decryptor, CryptoStreamMode.Read))
                            {
                                using (var srDecrypt = new StreamReader(csDecrypt))
                                {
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
}

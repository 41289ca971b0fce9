/*
 * Encrypts text by turning it into UTF-8 bytes, running them through one shared static Rijndael
 * cipher and returning Base64; decryption reverses those steps. The cipher is built once with a
 * fixed key and IV, so output from EncryptString decrypts with DecryptString. DecryptString hands
 * back its input unchanged when it is empty or when any step throws.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Melbevik.Core.Encryption
{
    /// <summary>
    /// StringEncryption ecrypts/decrypts strings
    /// </summary>
    public class StringEncryption
    {
        private static RijndaelManaged _cipher = CreateCipher();

        private static RijndaelManaged CreateCipher()
        {
            RijndaelManaged cipher = new RijndaelManaged();

            cipher.KeySize = 256;
            // A 256-bit block is Rijndael-specific, since AES allows only 128, so decrypting needs
            // a Rijndael implementation with these same settings.
            cipher.BlockSize = 256;
            cipher.Mode = CipherMode.CBC;
            // ISO10126 always adds 1 to 32 padding bytes, so a 5-byte input becomes 32 bytes of
            // ciphertext and 44 Base64 characters.
            cipher.Padding = PaddingMode.ISO10126;
            // The key and IV must each be 32 bytes to match the 256-bit sizes set above.
            cipher.Key = Encoding.UTF8.GetBytes("KEY-PLACEHOLDER-32-CHARACTERS-00");
            cipher.IV = Encoding.UTF8.GetBytes("IV-PLACEHOLDER-32-CHARACTERS-000");

            return cipher;
        }

        /// <summary>
        /// Encrypt a string
        /// </summary>
        /// <param name="plainText">String to encrypt</param>
        /// <returns>Encrypted string</returns>
        public static string EncryptString(string plainText)
        {
            byte[] plainBytes = Encoding.UTF8.GetBytes(plainText);
            MemoryStream stream = new MemoryStream();

            CryptoStream cryptStream = new CryptoStream(stream, _cipher.CreateEncryptor(), CryptoStreamMode.Write);

            cryptStream.Write(plainBytes, 0, plainBytes.Length);
            // This writes the padded final block, without which ToArray would miss the last data.
            cryptStream.FlushFinalBlock();

            byte[] encryptBytes = stream.ToArray();

            stream.Close();
            cryptStream.Close();

            string cipherText = Convert.ToBase64String(encryptBytes);

            return cipherText;
        }

        /// <summary>
        /// Decrypt an encrypted string
        /// </summary>
        /// <param name="cipherText">String to decrypt</param>
        /// <returns>Decrypted string</returns>
        public static string DecryptString(string cipherText)
        {
            try
            {
                if (cipherText.Length > 0)
                {
                    byte[] encryptBytes = Convert.FromBase64String(cipherText);
                    MemoryStream stream = new MemoryStream(encryptBytes);

                    CryptoStream cryptStream = new CryptoStream(stream, _cipher.CreateDecryptor(), CryptoStreamMode.Read);

                    // Plaintext is never longer than its ciphertext once padding is stripped, so
                    // this size is enough.
                    byte[] plainBytes = new Byte[encryptBytes.Length];
                    int iCount = cryptStream.Read(plainBytes, 0, plainBytes.Length);

                    stream.Close();
                    cryptStream.Close();

                    string plainText = Encoding.UTF8.GetString(plainBytes, 0, iCount);
                    return plainText;
                }
            }
            catch (Exception) { }

            // Reached for empty input or on any exception, such as bad Base64 or bad padding.
            return cipherText;
        }
    }
}

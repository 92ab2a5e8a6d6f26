/*
 * Encrypts and decrypts text with AES, using a key made by hashing the key string with SHA-256.
 * PckString draws a random 16-byte IV, puts it in front of the ciphertext and Base64-encodes the
 * whole. UnpckString reverses this: it decodes, splits off the IV and decrypts the rest with the
 * same derived key. Both return an empty string if any step throws.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace Solnedor.Prt.Crypto
{
    public class DFCryptHelper
    {
        public static string PckString(string inText, string inKey)
        {
            byte[] encryptedText = new byte[0];
            // A fresh random IV on each call means the same text and key give different output
            // each time.
            byte[] ivBytes = new byte[16];
            using (RandomNumberGenerator random = RandomNumberGenerator.Create())
            {
                random.GetBytes(ivBytes);
            }
            List<byte> temporaryList = new List<byte>(ivBytes);

            try
            {
                SHA256 sha256 = SHA256.Create();

                using (Aes encryptor = Aes.Create())
                {
                    // SHA-256 always yields 32 bytes, so the AES key is 256-bit whatever the key
                    // string's length.
                    encryptor.Key = sha256.ComputeHash(Encoding.UTF8.GetBytes(inKey));
                    encryptor.IV = temporaryList.ToArray();

                    ICryptoTransform transformation = encryptor.CreateEncryptor(encryptor.Key, encryptor.IV);

                    using (var memoryStream = new MemoryStream())
                    {
                        // The inner using block closes the writer and crypto stream before
                        // ToArray, which flushes the final padded block; reading the stream
                        // earlier would lose it.
                        using (var cryptoStream = new CryptoStream(memoryStream, transformation, CryptoStreamMode.Write))
                        using (var streamWriter = new StreamWriter(cryptoStream))
                        {
                            streamWriter.Write(inText);
                        }
                        encryptedText = memoryStream.ToArray();
                    }
                }

                // Output layout is 16 IV bytes followed by the ciphertext.
                temporaryList.AddRange(encryptedText);
                return Convert.ToBase64String(temporaryList.ToArray());
            }
            catch (Exception ex) { return "";  }
        }

        public static string UnpckString(string inText, string inKey)
        {
            string yourText = "";

            try
            {
                byte[] data = Convert.FromBase64String(inText);
                // Mirrors PckString's layout: the first 16 bytes are the IV and the remainder is
                // ciphertext.
                byte[] ivBytes = data.Take(16).ToArray();
                byte[] dataBytes = data.Skip(16).ToArray();
                SHA256 sha256 = SHA256.Create();

                using (Aes encryptor = Aes.Create())
                {
                    encryptor.Key = sha256.ComputeHash(Encoding.UTF8.GetBytes(inKey));
                    encryptor.IV = ivBytes;
                    ICryptoTransform transformation = encryptor.CreateDecryptor(encryptor.Key, encryptor.IV);

                    using (var memoryStream = new MemoryStream(dataBytes))
                    using (var cryptoStream = new CryptoStream(memoryStream, transformation, CryptoStreamMode.Read))
                    using (var streamReader = new StreamReader(cryptoStream))
                    {
                        yourText = streamReader.ReadToEnd();
                    }
                }

                return yourText;

            }
            catch (Exception ex) { return ""; }

        }
    }

    /// <summary>
    /// Pairs encrypted bytes with a salt; neither method in this class builds or reads it.
    /// </summary>
    public struct DESreturn
    {
        public byte[] encryptedData;
        public byte[] salt;
    }

}

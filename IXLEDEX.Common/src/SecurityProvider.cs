/*
 * Turns strings into Base64 Triple DES ciphertext and back, using a key string given per call or a
 * shared static default. Encrypt and Decrypt each derive a 24-byte key and an 8-byte IV from that
 * key string, then pass them to private helpers that run the cipher over in-memory streams. Text
 * is UTF-8 inside the cipher, so Decrypt with the same key string returns what Encrypt was given.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using System.IO;

namespace IXLEDEX.Common
{
    public static class SecurityProvider
    {
        /// <summary>
        /// Public and writable, so changing it changes the default for every later call without a
        /// key, and text encrypted under the old value stops decrypting.
        /// </summary>
        public static string ENCRYPTIONKEY = "PLACEHOLDER-KEY-24-CHARS";//privatekey
        /// <summary>
        /// The key string needs at least 24 characters or Substring throws; the IV is its
        /// characters 8 to 15, so it repeats part of the key.
        /// </summary>
        public static string Encrypt(string source, string encryptionPrivateKey = "")
        {
            // Null or empty input comes back unchanged, matching Decrypt, so these values
            // round-trip.
            if (string.IsNullOrEmpty(source)) return source;
            if (string.IsNullOrEmpty(encryptionPrivateKey))
                encryptionPrivateKey = ENCRYPTIONKEY;
            //Get AlgorithmProvider
            TripleDESCryptoServiceProvider mCSP = new TripleDESCryptoServiceProvider();
            //PrivateKey
            mCSP.Key = new ASCIIEncoding().GetBytes(encryptionPrivateKey.Substring(0, 24));
            //IV
            mCSP.IV = new ASCIIEncoding().GetBytes(encryptionPrivateKey.Substring(8, 8));
            //Encrypt the data
            var encBytes = EncryptTextToMemory(source, mCSP.Key, mCSP.IV);
            //Change the results to a string, that is easier to store in files or databases
            string cipherread = Convert.ToBase64String(encBytes);
            return cipherread;
        }

        /// <summary>
        /// Throws FormatException when source is not valid Base64.
        /// </summary>
        public static string Decrypt(string source, string encryptionPrivateKey = "")
        {
            if (string.IsNullOrEmpty(source)) return source;

            if (string.IsNullOrEmpty(encryptionPrivateKey))
                encryptionPrivateKey = ENCRYPTIONKEY;
            //Get AlgorithmProvider
            TripleDESCryptoServiceProvider mCSP = new TripleDESCryptoServiceProvider();
            //PrivateKey
            mCSP.Key = new ASCIIEncoding().GetBytes(encryptionPrivateKey.Substring(0, 24));
            //IV
            mCSP.IV = new ASCIIEncoding().GetBytes(encryptionPrivateKey.Substring(8, 8));
            //Convert the data to a byte array.
            byte[] converted = Convert.FromBase64String(source);
            //Call the decrypt object.
            var txtResult = DecryptTextFromMemory(converted, mCSP.Key, mCSP.IV);
            return txtResult;
        }

        private static byte[] EncryptTextToMemory(string data, byte[] key, byte[] iv)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                using (CryptoStream cs = new CryptoStream(ms, new TripleDESCryptoServiceProvider().CreateEncryptor(key, iv), CryptoStreamMode.Write))
                {
                    byte[] toEncrypt = new UTF8Encoding().GetBytes(data);
                    cs.Write(toEncrypt, 0, toEncrypt.Length);
                    // Writes the padded final block; without it the last bytes would be missing
                    // from ms.
                    cs.FlushFinalBlock();
                }
                return ms.ToArray();
            }
        }

        private static string DecryptTextFromMemory(byte[] data, byte[] key, byte[] iv)
        {
            using (MemoryStream ms = new MemoryStream(data))
            {
                using (CryptoStream cs = new CryptoStream(ms, new TripleDESCryptoServiceProvider().CreateDecryptor(key, iv), CryptoStreamMode.Read))
                {
                    StreamReader sr = new StreamReader(cs, new UTF8Encoding());
                    return sr.ReadToEnd();
                }
            }
        }
    }
}

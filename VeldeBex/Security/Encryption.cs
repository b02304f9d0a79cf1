/*
 * Turns stored strings into Base64 AES cipher text and back. Encrypt and Decrypt both derive the
 * key again on each call from the passphrase setting, so a value decrypts only while that setting
 * matches the one it was encrypted with.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace VeldeBex.Security
{
    /// <summary>
    /// Encrypts and decrypts stored values (user passwords, password change dates).
    /// </summary>
    public interface IEncryptionProvider
    {
        string Encrypt(string plainText);
        string Decrypt(string cipherText);
    }

    /// <summary>
    /// AES (CBC, PKCS7) with a key derived (PBKDF2) from the "EncryptionPassphrase" app setting
    /// ("VeldeBex" when absent); the cipher text is Base64 of a random IV followed by the
    /// encrypted bytes. Empty text stays empty.
    /// </summary>
    public class EncryptionProvider : IEncryptionProvider
    {
        private const string PassphraseKey = "EncryptionPassphrase";
        private const string DefaultPassphrase = "VeldeBex";
        private static readonly byte[] Salt = Encoding.UTF8.GetBytes("VeldeBex.Security.EncryptionProvider");

        /// <summary>
        /// The fixed salt and iteration count make the same passphrase give the same 32 bytes, an
        /// AES-256 key, which Decrypt needs in order to rebuild it.
        /// </summary>
        private static byte[] GetKey()
        {
            var setting = AppContext.AppSettings.Settings[PassphraseKey];
            string passphrase = setting == null || string.IsNullOrEmpty(setting.Value) ? DefaultPassphrase : setting.Value;
            using (Rfc2898DeriveBytes derive = new Rfc2898DeriveBytes(passphrase, Salt, 10000))
                return derive.GetBytes(32);
        }

        public string Encrypt(string plainText)
        {
            if (string.IsNullOrEmpty(plainText))
                return string.Empty;
            using (Aes aes = Aes.Create())
            {
                aes.Key = GetKey();
                // A fresh IV on each call makes two encryptions of the same text differ; it is
                // written first, unencrypted, so that Decrypt can read it back.
                aes.GenerateIV();
                using (MemoryStream output = new MemoryStream())
                {
                    output.Write(aes.IV, 0, aes.IV.Length);
                    using (CryptoStream crypto = new CryptoStream(output, aes.CreateEncryptor(), CryptoStreamMode.Write))
                    {
                        byte[] data = Encoding.UTF8.GetBytes(plainText);
                        crypto.Write(data, 0, data.Length);
                    }
                    // The CryptoStream is disposed before ToArray so that the final padded block
                    // is written. For example, 5 bytes of text become the 16 IV bytes plus one
                    // 16-byte block: 32 bytes, or 44 Base64 characters.
                    return Convert.ToBase64String(output.ToArray());
                }
            }
        }

        /// <summary>
        /// Throws BLLException when the text is not a value this provider encrypted.
        /// </summary>
        public string Decrypt(string cipherText)
        {
            if (string.IsNullOrEmpty(cipherText))
                return string.Empty;
            try
            {
                byte[] data = Convert.FromBase64String(cipherText);
                using (Aes aes = Aes.Create())
                {
                    aes.Key = GetKey();
                    // AES blocks are 128 bits, so the IV is the first 16 bytes, and a value of 16
                    // bytes or fewer holds no cipher text.
                    byte[] iv = new byte[aes.BlockSize / 8];
                    if (data.Length <= iv.Length)
                        throw new CryptographicException("The value is too short.");
                    Array.Copy(data, iv, iv.Length);
                    aes.IV = iv;
                    using (MemoryStream input = new MemoryStream(data, iv.Length, data.Length - iv.Length))
                    using (CryptoStream crypto = new CryptoStream(input, aes.CreateDecryptor(), CryptoStreamMode.Read))
                    using (StreamReader reader = new StreamReader(crypto, Encoding.UTF8))
                        return reader.ReadToEnd();
                }
            }
            catch (Exception ex) when (ex is FormatException || ex is CryptographicException)
            {
                // Only bad Base64 and cryptographic failures, such as bad padding, become
                // BLLException; other exceptions pass through unchanged.
                throw new VeldeBex.Core.BLLException("The stored value cannot be decrypted.", ex);
            }
        }
    }
}

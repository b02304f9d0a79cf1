/*
 * Computes and checks HMAC-SHA256 checksums. The secret key and the joined parameter string are
 * UTF-8 encoded and hashed, and toHex renders the hash as lowercase hex. verifyChecksum compares
 * that hex against the received value.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace MobiKwik
{
    public static class ChecksumCalculator
    {
        public static string toHex(byte[] bytes)
        {
            // Each byte becomes exactly two lowercase hex digits, so 0x0A gives "0a" and a 32-byte
            // SHA-256 hash yields 64 characters.
            StringBuilder stringBuilder = new StringBuilder(bytes.Length * 2);
            foreach (byte b in bytes)
                stringBuilder.AppendFormat("{0:x2}", b);
            return stringBuilder.ToString();
        }

        public static string calculateChecksum(string secretkey, string allparamvalues)
        {
            byte[] paramBytes = Encoding.UTF8.GetBytes(allparamvalues);
            byte[] keyBytes = Encoding.UTF8.GetBytes(secretkey);
            HMACSHA256 hmac = new HMACSHA256(keyBytes);
            byte[] hash = hmac.ComputeHash(paramBytes);
            return ChecksumCalculator.toHex(hash);
        }

        public static bool verifyChecksum(
          string secretKey,
          string allParamVauleExceptChecksum,
          string checksumReceived)
        {
            byte[] paramBytes = Encoding.UTF8.GetBytes(allParamVauleExceptChecksum);
            byte[] keyBytes = Encoding.UTF8.GetBytes(secretKey);
            HMACSHA256 hmac = new HMACSHA256(keyBytes);
            byte[] hash = hmac.ComputeHash(paramBytes);
            string checksumCalculated = ChecksumCalculator.toHex(hash);
            // The comparison is ordinal and case-sensitive, so an uppercase hex checksum does not
            // match, and a null checksumReceived throws here.
            if (checksumReceived.Equals(checksumCalculated))
            {
                return true;
            }
            return false;
        }
    }
}

using System;
using System.Security.Cryptography;
using System.Text;

namespace MobiKwik
{
    public static class ChecksumCalculator
    {
        /// <summary>
        /// Writes each byte as two lowercase hex digits, so a 32-byte HMAC-SHA256 hash becomes a
        /// 64-character string.
        /// </summary>
        public static string toHex(byte[] bytes)
        {
            StringBuilder stringBuilder = new StringBuilder(bytes.Length * 2);
            foreach (byte b in bytes)
                stringBuilder.AppendFormat("{0:x2}", (object)b);
            return stringBuilder.ToString();
        }

        /// <summary>
        /// Both strings are UTF-8 encoded; the result is the lowercase hex form of HMAC-SHA256
        /// keyed by the secret over the concatenated parameter values.
        /// </summary>
        public static string calculateChecksum(string secretkey, string allparamvalues)
        {
            byte[] bytes1 = Encoding.UTF8.GetBytes(allparamvalues);
            byte[] bytes2 = Encoding.UTF8.GetBytes(secretkey);
            HMACSHA256 hmacshA256 = new HMACSHA256(bytes2);
            byte[] hash = hmacshA256.ComputeHash(bytes1);
            string str = ChecksumCalculator.toHex(hash);
            return str;
        }

        public static bool verifyChecksum(
          string secretKey,
          string allParamVauleExceptChecksum,
          string checksumReceived)
        {
            byte[] bytes1 = Encoding.UTF8.GetBytes(allParamVauleExceptChecksum);
            byte[] bytes2 = Encoding.UTF8.GetBytes(secretKey);
            HMACSHA256 hmacshA256 = new HMACSHA256(bytes2);
            byte[] hash = hmacshA256.ComputeHash(bytes1);
            string val2 = ChecksumCalculator.toHex(hash);
            // The comparison is ordinal and case-sensitive, so an uppercase hex checksum from the
            // other side fails; a null checksumReceived throws.
            if (checksumReceived.Equals(val2))
            {
                return true;
            }
            return false;
        }
    }
}

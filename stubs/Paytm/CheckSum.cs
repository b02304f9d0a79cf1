// Stand-in for Paytm's checksum library (assembly paytm, namespace paytm), which no registry
// serves: CheckSum.generateCheckSumByJson, the one member the wallet (part 118) calls. It signs the
// request with the merchant key (HMAC-SHA256, Base64); no Paytm server checks it here.
using System;
using System.Security.Cryptography;
using System.Text;

namespace paytm
{
    public static class CheckSum
    {
        public static string generateCheckSumByJson(string masterKey, string json)
        {
            using (var hmac = new HMACSHA256(Encoding.UTF8.GetBytes(masterKey ?? string.Empty)))
                return Convert.ToBase64String(hmac.ComputeHash(Encoding.UTF8.GetBytes(json ?? string.Empty)));
        }
    }
}

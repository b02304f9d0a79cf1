// Stand-in for the outside assembly LicenseManager: the encryption helpers of its licence data.
// The licence data format is the licence vendor's; this stand-in neither reads nor makes it.
using System;

namespace LicenseManager.Types
{
    /// <summary>
    /// Encryption of licence data: not available, every call throws.
    /// </summary>
    public static class Utilities
    {
        public static string Decrypt(string value, string key)
        {
            throw new NotSupportedException("Licence data can not be read by this build.");
        }

        public static string Encrypt(string value, string key)
        {
            throw new NotSupportedException("Licence data can not be written by this build.");
        }
    }
}

/*
 * Both methods swap characters one at a time between two fixed tables of equal use. Encrypt finds
 * each character's position in alphabet and emits the character at that position in crypto_key,
 * and Decrypt does the reverse lookup. A space, or a character missing from the lookup table, is
 * copied unchanged, so the output has the same length as the input. The two methods each carry
 * their own copy of both tables, so a change to one copy must be made to the other for a round
 * trip to give back the input.
 */
using System;

namespace IXLEDEX.Common
{

    public class EncryptDecryptManager
    {
        public static string Encrypt(string stringToEncrypt)
        {
            int intLength = 0;
            int i = 0;
            int serchindex = -1;
            string ichar = "";
            string strReturn = "";
            // The tables pair by index: the character at position n of alphabet becomes the
            // character at position n of crypto_key.
            string alphabet = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqr(stuvwxyz1234567890`~!@#$%^&*_+|-)=\\{}[]:\";<>?,./";
            string crypto_key = "zxcvbn?><m}{poiuqwerty\":lkjhasdfg~!@#$%^&|+_*)ASDFGH;LKJ\\=-09876`1234(5QWERTYU][POI/.,MNBZXCV";

            // A null argument throws here; an empty string skips the loop and returns an empty
            // string.
            intLength = stringToEncrypt.Length;

            for (i = 0; i < intLength; i++)
            {
                ichar = stringToEncrypt.Substring(i, 1);

                if (ichar == " ")
                {
                    strReturn = strReturn + " ";
                }
                else
                {
                    serchindex = alphabet.IndexOf(ichar);

                    if (serchindex >= 0)
                    {
                        // The found position in alphabet selects the replacement from crypto_key.
                        strReturn = strReturn + crypto_key.Substring(serchindex, 1);
                    }
                    else
                    {
                        strReturn = strReturn + ichar;
                    }
                }
            }

            return strReturn;
        }

        public static string Decrypt(string stringToDecrypt)
        {
            int intLength = 0;
            int i = 0;
            int serchindex = -1;
            string ichar = "";
            string strReturn = "";

            string alphabet = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqr(stuvwxyz1234567890`~!@#$%^&*_+|-)=\\{}[]:\";<>?,./";
            string crypto_key = "zxcvbn?><m}{poiuqwerty\":lkjhasdfg~!@#$%^&|+_*)ASDFGH;LKJ\\=-09876`1234(5QWERTYU][POI/.,MNBZXCV";

            intLength = stringToDecrypt.Length;

            for (i = 0; i < intLength; i++)
            {
                ichar = stringToDecrypt.Substring(i, 1);

                if (ichar == " ")
                {
                    strReturn = strReturn + " ";
                }
                else
                {
                    // This is the reverse lookup: the position in crypto_key selects the character
                    // of alphabet, so it undoes Encrypt only while both methods hold the same
                    // tables.
                    serchindex = crypto_key.IndexOf(ichar);

                    if (serchindex >= 0)
                    {
                        strReturn = strReturn + alphabet.Substring(serchindex, 1);
                    }
                    else
                    {
                        strReturn = strReturn + ichar;
                    }
                }
            }

            return strReturn;
        }

    }
}

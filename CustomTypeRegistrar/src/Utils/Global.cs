using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace CustomTypeRegistrar.Utils
{
    public static class Global
    {
        /// <summary>
        /// True only when the dialog closes with OK; Cancel or closing the window gives false. The
        /// dialog is disposed before returning.
        /// </summary>
        public static bool AuthenticateSupport()
        {
            var passwordDialog = new PasswordDialog();
            bool state = true;
            if (passwordDialog.ShowDialog() != DialogResult.OK) state = false;
            passwordDialog.Dispose();
            return state;
        }

        // Email format
        public static bool IsAnEmail(string text)
        {
            if (string.IsNullOrEmpty(text))
                return false;
            else if (!String.IsNullOrEmpty(text) && !new Regex(@"^[A-Za-z0-9._%+-]+@[A-Za-z0-9.-]+\.[A-Za-z]{2,4}$").IsMatch(text))
            {
                return false;
            }

            return true;
        }

        // Email Server
        public static bool IsAnEmailServer(string text)
        {
            // At least two dots are required: "smtp.example.com" passes, "example.com" and
            // "localhost" fail.
            if (string.IsNullOrEmpty(text))
                return false;
            else if (!String.IsNullOrEmpty(text) && !new Regex(@"^[A-Za-z0-9._%+-]+\.[A-Za-z0-9.-]+\.[A-Za-z]{2,4}$").IsMatch(text))
            {
                return false;
            }

            return true;
        }

        // Replacement variable format: <name>
        public static bool IsAVariable(string text)
        {
            // Unlike the other checks, null or empty returns true. "<ab>" passes; "<a>" fails
            // because at least two characters are needed inside the brackets.
            if (!String.IsNullOrEmpty(text) && !new Regex(@"^<[A-Za-z0-9_]{2,}>$").IsMatch(text))
            {
                return false;
            }
            return true;
        }

        // This method removes empty elements in the inputs as well as distinct inputs separated by ";"
        public static string UniqueEmails(string rawEmailList)
        {
            string uniqueEmailStr = string.Empty;

            try
            {
                uniqueEmailStr = rawEmailList
                                .Split(';')             // Splits the input into parts separated by ';'
                                .Where(i => !string.IsNullOrWhiteSpace(i))       // Select strings that are not empty
                                .Select(i => i.Trim())      // Trim trailing spaces        
                                .Distinct()     // Remove duplicate strings
                                .DefaultIfEmpty(string.Empty)
                                .Aggregate((i, j) => i + ";" + j);          // Combine remaining strings again but with ';' delimiter
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return uniqueEmailStr;
        }

        // This method validates each string input separated by ';'. Returns empty string if all the inputs are valid.
        // Otherwise returns all the invalid inputs separated by new line character. The invalid inputs are preceded by
        // a message specified by titleMsg
        public static string ValidateMultipleEmails(string customEmails, string titleMsg)
        {
            string result = titleMsg + Environment.NewLine;

            try
            {
                List<string> emailList = customEmails
                                            .Split(';')                     // Splits the input into parts separated by ';'
                                            .Where(i => !string.IsNullOrWhiteSpace(i))       // Select strings that are not empty
                                            .Select(i => i.Trim())         // Trim trailing spaces
                                            .Distinct()                    // Remove duplicate strings
                                            .ToList();                     // Convert IEnumerable of string to List of string

                bool foundErroneousEmails = false;
                List<string> validEmailsList = new List<string>();
                foreach (string email in emailList)
                {
                    if (IsAnEmail(email))
                    {
                        validEmailsList.Add(email);
                    }
                    else
                    {
                        foundErroneousEmails = true;
                        result += email + Environment.NewLine;
                    }
                }

                if (!foundErroneousEmails)
                {
                    result = string.Empty;  // This will force empty result if no erroneous email addresses exists
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return result;
        }

    }
}

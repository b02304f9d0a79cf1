/*
 * Checks whether a user may override OTP validation: the override-role query must return a row for
 * the user and the supplied password must match the stored one. On success the user's id is
 * returned through userId; on failure failureReason says which check failed.
 */
using VeldeBex;
using VeldeBex.Security;
using Microsoft.Practices.Unity;
using IXLEDEX.SharedBusiness.DataAccess.SQL;
using System.Security.Cryptography;

namespace IXLEDEX.SharedBusiness.Business
{
    public class LoyaltyMemberAuthorizationModel
    {
        public bool IsUserAuthorizedForOveriddingOTPSecurity(string userName, string password, out int? userId, out string failureReason)
        {
            failureReason = string.Empty;
            userId = null;


            SharedDataAccess DAL = new SharedDataAccess();
            var dataset = DAL.GetOveridingOTPSecurityRoleForUser(userName);

            if (dataset.Tables[0].Rows.Count == 0)
            {
                failureReason = string.Format("User '{0}' is not authorized to override OTP validation. Try using different user.", userName);
                return false;
            }
            string Encryptedpassword = VeldeBex.DBValueToCLRConverter.ToString(dataset.Tables[0].Rows[0]["Password"], "");

            IEncryptionProvider ecp = VeldeBex.Unity.Instance.Resolve<IEncryptionProvider>();

            // The supplied password is encrypted with the resolved provider and compared with the
            // stored encrypted text, and any difference counts as a wrong password.
            string providedpwdEncrypted = ecp.Encrypt(password);
            if (string.Compare(Encryptedpassword, providedpwdEncrypted) != 0)
            {
                failureReason = "Password is wrong. Please retry using correct password.";

                return false;
            }

            userId = VeldeBex.DBValueToCLRConverter.ToNullableInt(dataset.Tables[0].Rows[0]["UserId"]);

            return true;
        }
        public LoyaltyMemberAuthorizationModel()
        { 
        
        }
    }
}

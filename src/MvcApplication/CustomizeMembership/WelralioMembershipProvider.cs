/*
 * Backs ASP.NET membership with the dbEmployee records of the current request's unit of work, so
 * MvcApplication.OpenDatabase must have run before any lookup. An employee is found by exact SCode
 * match, and a password matches when encrypting it under PasswordKey yields exactly the stored
 * Pass text; ciphertexts are compared and nothing is decrypted. ChangePassword reuses that check
 * on the old password before saving the new one.
 */
namespace MvcApplication.CustomizeMembership
{
    using System;
    using System.Linq;
    using System.Web.Security;
    using RENRIRA.Utils;
    using RENRIRA.Web45;
    using RENRIRA.Web45.Code.Entity;

    /// <summary>
    /// Signs employees in by their code (SCode) and the password kept encrypted in dbEmployee.Pass.
    /// Only what the program calls is supported: ValidateUser, GetUser and ChangePassword.
    /// </summary>
    public class WelralioMembershipProvider : MembershipProvider
    {
        /// <summary>
        /// The key under which every stored password is encrypted.
        /// </summary>
        public const string PasswordKey = "RENRIRA";

        public override string ApplicationName
        {
            // Taken from this provider's assembly name; the empty setter discards any configured
            // value.
            get { return this.GetType().Assembly.GetName().Name; }
            set { }
        }

        public override bool ValidateUser(string username, string password)
        {
            var user = FindEmployee(username);
            // A null password fails before Encrypt is reached; the comparison works only because
            // Encrypt gives the same text for the same password and key.
            return user != null && password != null && user.Pass == CryptographyManager.Encrypt(password, PasswordKey);
        }

        public override MembershipUser GetUser(string username, bool userIsOnline)
        {
            var user = FindEmployee(username);
            // Unknown codes give null rather than an exception.
            if (user == null) return null;
            // The user carries only SCode and Id, with no email, question or comment, approved and
            // not locked out, every date DateTime.MinValue; userIsOnline is ignored.
            return new MembershipUser(Name, user.SCode, user.Id, null, null, null, true, false,
                DateTime.MinValue, DateTime.MinValue, DateTime.MinValue, DateTime.MinValue, DateTime.MinValue);
        }

        public override bool ChangePassword(string username, string oldPassword, string newPassword)
        {
            // An empty new password or a failing old one returns false with nothing changed;
            // passing the old-password check also ensures First below finds the employee.
            if (string.IsNullOrEmpty(newPassword) || !ValidateUser(username, oldPassword)) return false;
            var unitOfWork = MvcApplication._unitOfWorkScope.Current;
            // Encrypted the same way ValidateUser compares, so it accepts the new password once
            // SaveChanges commits it.
            unitOfWork.dbEmployees.First(a => a.SCode == username).Pass = CryptographyManager.Encrypt(newPassword, PasswordKey);
            unitOfWork.SaveChanges();
            return true;
        }

        private static dbEmployee FindEmployee(string username)
        {
            // Null or empty codes return null without querying, so callers treat them as unknown.
            if (string.IsNullOrEmpty(username)) return null;
            // When several employees share a code, the first match is used.
            return MvcApplication._unitOfWorkScope.Current.dbEmployees.FirstOrDefault(a => a.SCode == username);
        }

        #region Not supported

        public override bool EnablePasswordRetrieval { get { return false; } }
        public override bool EnablePasswordReset { get { return false; } }
        public override bool RequiresQuestionAndAnswer { get { return false; } }
        /// <summary>
        /// Unlimited attempts and a zero window: nothing here locks an account after wrong
        /// passwords.
        /// </summary>
        public override int MaxInvalidPasswordAttempts { get { return int.MaxValue; } }
        public override int PasswordAttemptWindow { get { return 0; } }
        public override bool RequiresUniqueEmail { get { return false; } }
        /// <summary>
        /// Matches how Pass is stored, yet GetPassword throws, so no password is handed back.
        /// </summary>
        public override MembershipPasswordFormat PasswordFormat { get { return MembershipPasswordFormat.Encrypted; } }
        public override int MinRequiredPasswordLength { get { return 1; } }
        public override int MinRequiredNonAlphanumericCharacters { get { return 0; } }
        public override string PasswordStrengthRegularExpression { get { return string.Empty; } }

        public override MembershipUser CreateUser(string username, string password, string email, string passwordQuestion, string passwordAnswer, bool isApproved, object providerUserKey, out MembershipCreateStatus status) { throw new NotSupportedException(); }
        public override bool ChangePasswordQuestionAndAnswer(string username, string password, string newPasswordQuestion, string newPasswordAnswer) { throw new NotSupportedException(); }
        public override string GetPassword(string username, string answer) { throw new NotSupportedException(); }
        public override string ResetPassword(string username, string answer) { throw new NotSupportedException(); }
        public override void UpdateUser(MembershipUser user) { throw new NotSupportedException(); }
        public override bool UnlockUser(string userName) { throw new NotSupportedException(); }
        public override MembershipUser GetUser(object providerUserKey, bool userIsOnline) { throw new NotSupportedException(); }
        public override string GetUserNameByEmail(string email) { throw new NotSupportedException(); }
        public override bool DeleteUser(string username, bool deleteAllRelatedData) { throw new NotSupportedException(); }
        public override MembershipUserCollection GetAllUsers(int pageIndex, int pageSize, out int totalRecords) { throw new NotSupportedException(); }
        public override int GetNumberOfUsersOnline() { throw new NotSupportedException(); }
        public override MembershipUserCollection FindUsersByName(string usernameToMatch, int pageIndex, int pageSize, out int totalRecords) { throw new NotSupportedException(); }
        public override MembershipUserCollection FindUsersByEmail(string emailToMatch, int pageIndex, int pageSize, out int totalRecords) { throw new NotSupportedException(); }

        #endregion
    }
}

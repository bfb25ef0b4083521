/*
 * Checks passwords against a length and character-class policy, stores BCrypt hashes per user in a
 * central password table, and authenticates logins by email. ValidateLogin loads active users from
 * a tenant view and skips locked users and users outside the requested tenant. It accepts a user
 * when the stored BCrypt hash verifies or, when no hash is stored, when the legacy cipher in
 * pal_User equals the freshly encrypted input. SetPassword writes the hash and then blanks the
 * legacy column, so the migration query, which needs a non-empty legacy value, passes that user by
 * on later runs.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Linq;

using BCrypt.Net;

using framework_library;

namespace framework_business
{
    /// <summary>
    /// Outcome of PasswordPolicy.Validate; IsValid starts true there and is set false by every
    /// failed rule, and each failed rule also adds one message to Errors.
    /// </summary>
    public class PasswordValidationResult
    {
        public bool IsValid { get; set; }
        public System.Collections.Generic.List<string> Errors { get; } = new System.Collections.Generic.List<string>();

        public string GetSummary()
        {
            // Messages are joined with single spaces, e.g. two failures give "Password must
            // include a digit. Password is too common."; an empty list yields an empty string.
            return Errors.Count == 0 ? string.Empty : string.Join(" ", Errors);
        }
    }

    public static class PasswordPolicy
    {
        private const int DefaultMinLength = 12;
        private const int MinAllowedLength = 8;
        private const int MaxAllowedLength = 128;

        /// <summary>
        /// The environment variable wins over the app setting. A parsed value is clamped to 8..128,
        /// so "6" gives 8 and "200" gives 128, while a missing or non-numeric value gives 12.
        /// </summary>
        public static int GetMinLength()
        {
            string configured = System.Environment.GetEnvironmentVariable("PASSWORD_MIN_LENGTH");
            if (string.IsNullOrEmpty(configured))
                configured = ConfigResolver.GetAppSetting("PASSWORD_MIN_LENGTH");

            if (int.TryParse(configured, out int length))
            {
                if (length < MinAllowedLength) return MinAllowedLength;
                if (length > MaxAllowedLength) return MaxAllowedLength;
                return length;
            }
            return DefaultMinLength;
        }

        /// <summary>
        /// Reads the minimum length on each call, so the text follows the current configuration.
        /// </summary>
        public static string GetRequirementsMessage()
        {
            return "Password must be at least " + GetMinLength() + " characters and include upper case, lower case, a digit, and a special character.";
        }

        /// <summary>
        /// Compared case-insensitively and against the whole password only, so "PASSWORD" is
        /// rejected here but "password!" is not matched.
        /// </summary>
        private static readonly System.Collections.Generic.HashSet<string> CommonPasswords =
            new System.Collections.Generic.HashSet<string>(StringComparer.OrdinalIgnoreCase)
            {
                "password",
                "password1",
                "password123",
                "123456",
                "12345678",
                "123456789",
                "1234567890",
                "qwerty",
                "qwerty123",
                "letmein",
                "welcome",
                "admin",
                "administrator",
                "login",
                "passw0rd",
                "changeme",
                "secret",
                "iloveyou",
                "monkey",
                "dragon",
                "football",
                "baseball",
                "master",
                "sunshine",
                "princess",
                "shadow",
                "trustno1",
                "exampl3s0ftware"
            };

        /// <summary>
        /// Every rule runs and all failures are reported together; only a null or empty password
        /// returns early with the single "required" message.
        /// </summary>
        public static PasswordValidationResult Validate(string password, string email = null)
        {
            var result = new PasswordValidationResult { IsValid = true };

            if (string.IsNullOrEmpty(password))
            {
                result.IsValid = false;
                result.Errors.Add("Password is required.");
                return result;
            }

            int minLength = GetMinLength();
            if (password.Length < minLength)
            {
                result.IsValid = false;
                result.Errors.Add("Password must be at least " + minLength + " characters.");
            }

            // char.IsUpper, IsLower and IsDigit are Unicode-aware, so letters and digits outside
            // ASCII also satisfy these rules.
            if (!password.Any(char.IsUpper))
            {
                result.IsValid = false;
                result.Errors.Add("Password must include an upper case letter.");
            }

            if (!password.Any(char.IsLower))
            {
                result.IsValid = false;
                result.Errors.Add("Password must include a lower case letter.");
            }

            if (!password.Any(char.IsDigit))
            {
                result.IsValid = false;
                result.Errors.Add("Password must include a digit.");
            }

            if (!password.Any(IsSpecialCharacter))
            {
                result.IsValid = false;
                result.Errors.Add("Password must include a special character.");
            }

            if (CommonPasswords.Contains(password))
            {
                result.IsValid = false;
                result.Errors.Add("Password is too common.");
            }

            string emailLocalPart = GetEmailLocalPart(email);
            if (!string.IsNullOrEmpty(emailLocalPart) &&
                emailLocalPart.Length >= 3 &&
                password.IndexOf(emailLocalPart, StringComparison.OrdinalIgnoreCase) >= 0)
            {
                result.IsValid = false;
                result.Errors.Add("Password must not contain your email address.");
            }

            return result;
        }

        /// <summary>Throws InvalidOperationException when the password does not meet policy.</summary>
        public static void Enforce(string password, string email = null)
        {
            // SetPassword calls this when enforcement is on; the exception message is GetSummary,
            // so every failed rule appears in it.
            PasswordValidationResult validation = Validate(password, email);
            if (!validation.IsValid)
                throw new InvalidOperationException(validation.GetSummary());
        }

        /// <summary>
        /// Anything that is neither a letter nor a digit counts, including spaces and punctuation.
        /// </summary>
        private static bool IsSpecialCharacter(char c)
        {
            return !char.IsLetterOrDigit(c);
        }

        private static string GetEmailLocalPart(string email)
        {
            if (string.IsNullOrWhiteSpace(email))
                return string.Empty;

            string trimmed = email.Trim();
            int at = trimmed.IndexOf('@');
            // If there is no '@', or it is the first character (index 0), the whole trimmed string
            // is returned; e.g. "@x.com" yields "@x.com".
            return at > 0 ? trimmed.Substring(0, at) : trimmed;
        }
    }

    /// <summary>
    /// Counters filled by MigrateEltavex1LegacyPasswords; a dry run counts would-be migrations
    /// under Migrated.
    /// </summary>
    public class PasswordMigrationResult
    {
        public int Migrated { get; set; }
        public int Skipped { get; set; }
        public int Failed { get; set; }
    }

    public static class PasswordService
    {
        /// <summary>
        /// ValidateLogin uses this to encrypt the typed password once, so the result can be
        /// compared with the stored legacy value.
        /// </summary>
        private static readonly encryption LegacyEncrypt = new encryption("<legacy-encryption-key>");

        private const int DefaultWorkFactor = 12;
        private const int DefaultMaxLoginAttempts = 5;

        /// <summary>
        /// Only the environment variable is read. A value outside 4..31, or a non-numeric value,
        /// falls back to 12 rather than being clamped, so "3" gives 12.
        /// </summary>
        public static int GetWorkFactor()
        {
            string configured = System.Environment.GetEnvironmentVariable("BCRYPT_WORK_FACTOR");
            if (int.TryParse(configured, out int workFactor) && workFactor >= 4 && workFactor <= 31)
                return workFactor;

            return DefaultWorkFactor;
        }

        public static string Hash(string plain)
        {
            if (string.IsNullOrEmpty(plain))
                throw new ArgumentException("Password cannot be empty.", nameof(plain));

            // The third argument turns enhanced entropy off, and Verify below passes the same
            // false, so hashes made here can be checked there.
            return BCrypt.Net.BCrypt.HashPassword(plain, GetWorkFactor(), false);
        }

        /// <summary>
        /// Null or empty input on either side returns false without calling BCrypt.
        /// </summary>
        public static bool Verify(string plain, string hash)
        {
            if (string.IsNullOrEmpty(plain) || string.IsNullOrEmpty(hash))
                return false;

            return BCrypt.Net.BCrypt.Verify(plain, hash, false, HashType.SHA384);
        }

        /// <summary>
        /// Returns an empty string when the user has no row or a NULL hash; VerifyUserPassword
        /// treats empty as "no hash" and falls back to the legacy path.
        /// </summary>
        public static string GetPasswordHash(int userId)
        {
            using (SqlConnection conn = OpenCentralConnection())
            using (SqlCommand cmd = new SqlCommand(
                "SELECT passwordHash FROM dbo.pal_UserPassword WHERE userId = @userId",
                conn))
            {
                cmd.Parameters.Add("@userId", SqlDbType.Int).Value = userId;
                object result = cmd.ExecuteScalar();
                return result == null || result == DBNull.Value ? string.Empty : result.ToString();
            }
        }

        public static void DeletePassword(int userId)
        {
            // Non-positive ids are ignored without an exception, unlike SetPassword.
            if (userId <= 0)
                return;

            using (SqlConnection conn = OpenCentralConnection())
            using (SqlCommand cmd = new SqlCommand(
                "DELETE FROM dbo.pal_UserPassword WHERE userId = @userId",
                conn))
            {
                cmd.Parameters.Add("@userId", SqlDbType.Int).Value = userId;
                cmd.ExecuteNonQuery();
            }
        }

        public static void SetPassword(int userId, string plain)
        {
            // Always applies the policy, with no email for the local-part rule.
            SetPassword(userId, plain, true);
        }

        public static void SetPassword(
            int userId,
            string plain,
            bool enforcePolicy,
            string emailForPolicy = null)
        {
            if (userId <= 0)
                throw new ArgumentOutOfRangeException(nameof(userId), "userId must be positive.");

            // When enforcePolicy is false, only Hash's empty check remains; the migration relies
            // on this to keep passwords that predate the policy.
            if (enforcePolicy)
                PasswordPolicy.Enforce(plain, emailForPolicy);

            // Hashing happens before the connection opens, so an empty password throws without
            // touching the database.
            string hash = Hash(plain);
            using (SqlConnection conn = OpenCentralConnection())
            {
                // MERGE updates the user's row when one exists and inserts it otherwise, setting
                // both dates on insert.
                using (SqlCommand cmd = new SqlCommand(
                    @"MERGE dbo.pal_UserPassword AS target
USING (SELECT @userId AS userId) AS source
ON target.userId = source.userId
WHEN MATCHED THEN
  UPDATE SET passwordHash = @hash, hashAlgorithm = 'BCrypt', dateUpdated = GETDATE()
WHEN NOT MATCHED THEN
  INSERT (userId, passwordHash, hashAlgorithm, dateCreated, dateUpdated)
  VALUES (@userId, @hash, 'BCrypt', GETDATE(), GETDATE());",
                    conn))
                {
                    cmd.Parameters.Add("@userId", SqlDbType.Int).Value = userId;
                    cmd.Parameters.Add("@hash", SqlDbType.NVarChar, 255).Value = hash;
                    cmd.ExecuteNonQuery();
                }

                // Runs after the hash is stored. It removes the legacy fallback in
                // VerifyUserPassword and drops the user from the migration query. The two commands
                // share a connection but not a transaction.
                using (SqlCommand scrub = new SqlCommand(
                    "UPDATE dbo.pal_User SET password = '' WHERE recId = @userId",
                    conn))
                {
                    scrub.Parameters.Add("@userId", SqlDbType.Int).Value = userId;
                    scrub.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Validates email + password against tenant users. Uses BCrypt when a hash exists,
        /// otherwise falls back to legacy encrypted password in pal_User.
        /// </summary>
        public static ArrayList ValidateLogin(string email, string plainPassword)
        {
            return ValidateLogin(email, plainPassword, null);
        }

        /// <summary>
        /// Several users can share an email across tenants, so every match is returned, and an
        /// empty list means none. This method never changes attempt counters.
        /// </summary>
        public static ArrayList ValidateLogin(string email, string plainPassword, string customerCode)
        {
            ArrayList returnValue = new ArrayList();
            // A whitespace email or empty password returns the empty list before any database
            // access.
            if (string.IsNullOrWhiteSpace(email) || string.IsNullOrEmpty(plainPassword))
                return returnValue;

            string normalizedEmail = email.Trim();
            ArrayList users = LoadActiveUsersByEmail(normalizedEmail);
            // Encrypted once, outside the loop. The equality check in VerifyUserPassword depends
            // on the legacy encryption giving the same output for the same input.
            string legacyCipher = LegacyEncrypt.encryptValue(plainPassword);

            foreach (oUser user in users)
            {
                // Locked users are skipped even when the password is right, so a correct password
                // does not get past the lockout.
                if (user == null || IsLoginLocked(user))
                    continue;

                // A null or empty customerCode means any tenant; otherwise MatchesLoginTenant
                // decides.
                if (!string.IsNullOrEmpty(customerCode) && !MatchesLoginTenant(user, customerCode))
                    continue;
                if (VerifyUserPassword(user.recId, plainPassword, user.password, legacyCipher))
                    returnValue.Add(user);
            }

            return returnValue;
        }

        /// <summary>
        /// Zero is accepted and disables lockout; negative or non-numeric values give 5.
        /// </summary>
        public static int GetMaxLoginAttempts()
        {
            string configured = System.Environment.GetEnvironmentVariable("LOGIN_MAX_ATTEMPTS");
            if (string.IsNullOrEmpty(configured))
                configured = ConfigResolver.GetAppSetting("LOGIN_MAX_ATTEMPTS");

            if (int.TryParse(configured, out int attempts) && attempts >= 0)
                return attempts;

            return DefaultMaxLoginAttempts;
        }

        public static bool IsLoginLocked(oUser user)
        {
            int max = GetMaxLoginAttempts();
            // With max 5, a user at 5 or more wrong attempts is locked; with max 0, no one is.
            return max > 0 && user != null && user.verifyCodeWrongAttempts >= max;
        }

        public static void RecordFailedLoginAttempt(string email, string customerCode)
        {
            int max = GetMaxLoginAttempts();
            // Unlike ValidateLogin, an empty customerCode is not treated as "any tenant"; it is
            // passed to MatchesLoginTenant as is.
            if (max <= 0 || string.IsNullOrWhiteSpace(email))
                return;

            ArrayList users = LoadActiveUsersByEmail(email.Trim());
            foreach (oUser user in users)
            {
                if (!MatchesLoginTenant(user, customerCode) || IsLoginLocked(user))
                    continue;

                // Only the first matching, not-yet-locked user is incremented; the break stops the
                // loop so other tenants' users with the same email are untouched.
                user.verifyCodeWrongAttempts++;
                handler.UpdateCentralUser(user);
                break;
            }
        }

        public static void ResetLoginAttempts(oUser user)
        {
            // Skips the write when the id is not positive or the counter is already zero.
            if (user == null || user.recId <= 0 || user.verifyCodeWrongAttempts == 0)
                return;

            user.verifyCodeWrongAttempts = 0;
            handler.UpdateCentralUser(user);
        }

        /// <summary>
        /// Checks only fields already on the object; nothing is reloaded.
        /// </summary>
        public static bool IsLoginAllowed(oUser user)
        {
            return user != null && user.recId > 0 && user.isActive && !user.isDeactivated;
        }

        /// <summary>Loads a user by recId from the tenant vUser view.</summary>
        public static oUser LoadUserById(int userId)
        {
            // Non-positive ids and ids with no row both return null.
            if (userId <= 0)
                return null;

            DataTable dt = new DataTable();
            using (SqlConnection conn = OpenTenantConnection())
            using (SqlCommand cmd = new SqlCommand(
                "SELECT * FROM pal_vUserShared WHERE recId = @userId",
                conn))
            {
                cmd.Parameters.Add("@userId", SqlDbType.Int).Value = userId;
                using (SqlDataAdapter da = new SqlDataAdapter(cmd))
                {
                    da.Fill(dt);
                }
            }

            if (dt.Rows.Count == 0)
                return null;

            ArrayList list = utils.ConvertDataTableToList(dt, typeof(oUser));
            return list.Count > 0 ? (oUser)list[0] : null;
        }

        public static bool SetUserDeactivated(int userId, bool deactivated)
        {
            if (userId <= 0)
                return false;

            // Deactivating stamps dateDeactivated. Reactivating zeroes wrong attempts and clears
            // isReset and resetCode, so a reactivated user is no longer locked. Returns true when
            // at least one row was updated.
            using (SqlConnection conn = OpenCentralConnection())
            using (SqlCommand cmd = new SqlCommand(
                deactivated
                    ? "UPDATE dbo.pal_User SET isDeactivated = 1, dateDeactivated = GETDATE(), dateUpdated = GETDATE() WHERE recId = @userId"
                    : "UPDATE dbo.pal_User SET isDeactivated = 0, verifyCodeWrongAttempts = 0, isReset = 0, resetCode = '', dateUpdated = GETDATE() WHERE recId = @userId",
                conn))
            {
                cmd.Parameters.Add("@userId", SqlDbType.Int).Value = userId;
                return cmd.ExecuteNonQuery() > 0;
            }
        }

        public static bool ConfirmRegistrationUser(int userId)
        {
            // The pre-check reads the tenant view, and the UPDATE repeats isActive = 0 and
            // isDeactivated = 0 in its WHERE. If the central row changed since the read, no row
            // matches and false is returned.
            oUser user = LoadUserById(userId);
            if (user == null || user.isDeactivated || user.isActive)
                return false;

            using (SqlConnection conn = OpenCentralConnection())
            using (SqlCommand cmd = new SqlCommand(
                "UPDATE dbo.pal_User SET isActive = 1, dateUpdated = GETDATE() WHERE recId = @userId AND isActive = 0 AND isDeactivated = 0",
                conn))
            {
                cmd.Parameters.Add("@userId", SqlDbType.Int).Value = userId;
                return cmd.ExecuteNonQuery() > 0;
            }
        }

        private static bool MatchesLoginTenant(oUser user, string customerCode)
        {
            // String equality here is ordinal and case-sensitive. GetHashCode on these enum values
            // returns their underlying integer, so the userType tests below are numeric.
            if (user.customerCode == customerCode)
                return true;

            // FENLENIA-1 users above PowerUser, other than SuperUser, match any tenant.
            return user.customerCode == "FENLENIA-1"
                && user.userType > pNums.UserType.PowerUser.GetHashCode()
                && user.userType != pNums.UserType.SuperUser.GetHashCode();
        }

        /// <summary>Migrates ELTAVEX-1 shared users with legacy encrypted passwords to BCrypt.</summary>
        public static PasswordMigrationResult MigrateEltavex1LegacyPasswords(bool dryRun)
        {
            // In a dry run the rows are read and decrypted but nothing is written.
            PasswordMigrationResult result = new PasswordMigrationResult();
            // Built with the same key argument as LegacyEncrypt, so it decrypts the same values
            // that ValidateLogin compares.
            encryption crypt = new encryption("<legacy-encryption-key>");

            // Every row is read and the reader closed before any SetPassword call, which opens its
            // own connections.
            System.Collections.Generic.List<object[]> distinctRows = new System.Collections.Generic.List<object[]>();
            using (SqlConnection conn = OpenTenantConnection())
            using (SqlCommand cmd = new SqlCommand(
                @"SELECT u.recId, u.password, p.passwordHash
FROM pal_vUserShared u
LEFT JOIN pal_vUserPasswordShared p ON p.userId = u.recId
WHERE u.customerCode = 'ELTAVEX-1'
  AND u.password <> ''",
                conn))
            using (SqlDataReader dr = cmd.ExecuteReader())
            {
                while (dr.Read())
                {
                    distinctRows.Add(new object[]
                    {
                        dr.GetInt32(0),
                        dr.IsDBNull(1) ? string.Empty : dr.GetString(1),
                        dr.IsDBNull(2) ? string.Empty : dr.GetString(2)
                    });
                }
            }

            foreach (object[] row in distinctRows)
            {
                int userId = (int)row[0];
                string legacyCipher = (string)row[1];
                string existingHash = (string)row[2];

                if (string.IsNullOrEmpty(legacyCipher))
                {
                    result.Skipped++;
                    continue;
                }

                // A user with a hash is counted as skipped even when the legacy value is still
                // present.
                if (!string.IsNullOrEmpty(existingHash))
                {
                    result.Skipped++;
                    continue;
                }

                string plain;
                try
                {
                    // Any exception from decryption counts as a failure; only the user id is
                    // logged, never the value.
                    plain = crypt.decryptData(legacyCipher);
                }
                catch
                {
                    result.Failed++;
                    System.Console.WriteLine("Failed decrypt: userId=" + userId);
                    continue;
                }

                if (string.IsNullOrEmpty(plain))
                {
                    result.Failed++;
                    System.Console.WriteLine("Empty decrypt: userId=" + userId);
                    continue;
                }

                if (dryRun)
                {
                    System.Console.WriteLine("Would migrate: userId=" + userId);
                    result.Migrated++;
                    continue;
                }

                // Policy is off, so passwords that predate the current rules are kept. SetPassword
                // also blanks the legacy value, so a second run skips this user. An exception here
                // is not caught and ends the run.
                SetPassword(userId, plain, false);
                result.Migrated++;
            }

            return result;
        }

        private static bool VerifyUserPassword(int userId, string plainPassword, string legacyStored, string legacyCipher)
        {
            // A stored hash always takes precedence; the legacy value is consulted only when no
            // hash exists. Each call opens its own central connection.
            string hash = GetPasswordHash(userId);
            if (!string.IsNullOrEmpty(hash))
                return Verify(plainPassword, hash);

            if (string.IsNullOrEmpty(legacyStored))
                return false;

            // Ordinal comparison of the two ciphers; an empty legacy value was already rejected
            // above.
            return string.Equals(legacyCipher, legacyStored, StringComparison.Ordinal);
        }

        /// <summary>
        /// Returns only active, non-deactivated users whose email equals the value passed;
        /// ValidateLogin trims it first.
        /// </summary>
        private static ArrayList LoadActiveUsersByEmail(string email)
        {
            DataTable dt = new DataTable();
            using (SqlConnection conn = OpenTenantConnection())
            using (SqlCommand cmd = new SqlCommand(
                "SELECT * FROM pal_vUserShared WHERE isActive = 1 AND isDeactivated = 0 AND email = @email",
                conn))
            {
                cmd.Parameters.Add("@email", SqlDbType.NVarChar, 255).Value = email;
                using (SqlDataAdapter da = new SqlDataAdapter(cmd))
                {
                    da.Fill(dt);
                }
            }

            return utils.ConvertDataTableToList(dt, typeof(oUser));
        }

        /// <summary>
        /// The tenant connection serves reads of the shared user views; the central one serves the
        /// password table and pal_User writes. Callers dispose both through using.
        /// </summary>
        private static SqlConnection OpenTenantConnection()
        {
            return ConfigResolver.OpenConnection("conn");
        }

        private static SqlConnection OpenCentralConnection()
        {
            return ConfigResolver.OpenConnection("connLive");
        }
    }
}

/*
 * Checks password hashing and the password policy. A hash must verify only the exact password it
 * was made from. Each weak password in the theory breaks one rule, whose wording must show in the
 * summary and whose Enforce call must throw.
 */
using System;
using Xunit;

namespace framework_business.tests
{
    public class PasswordTests
    {
        [Fact]
        public void HashVerifiesOnlyItsOwnPassword()
        {
            string hash = PasswordService.Hash("Str0ng!Passw0rd");

            // Verification is case-sensitive, and an empty hash yields false instead of an
            // exception.
            Assert.StartsWith("$2", hash);
            Assert.True(PasswordService.Verify("Str0ng!Passw0rd", hash));
            Assert.False(PasswordService.Verify("str0ng!Passw0rd", hash));
            Assert.False(PasswordService.Verify("Str0ng!Passw0rd", ""));
        }

        /// <summary>
        /// The last case builds the password from the part of the account's email before the @, in
        /// different case, so the email check is expected to ignore case.
        /// </summary>
        [Theory]
        [InlineData("Sh0rt!a", "at least 12 characters")]
        [InlineData("alllowercase1!x", "upper case")]
        [InlineData("ALLUPPERCASE1!X", "lower case")]
        [InlineData("NoDigitsHere!!x", "a digit")]
        [InlineData("NoSpecial1234x", "special character")]
        [InlineData("Jane.Doe1!xyzw", "email address")]
        public void PolicyRefusesWeakPasswords(string password, string reason)
        {
            PasswordValidationResult result = PasswordPolicy.Validate(password, "jane.doe@clinic.co.za");

            Assert.False(result.IsValid);
            Assert.Contains(reason, result.GetSummary());
            Assert.Throws<InvalidOperationException>(() => PasswordPolicy.Enforce(password, "jane.doe@clinic.co.za"));
        }

        [Fact]
        public void PolicyAcceptsAStrongPassword()
        {
            Assert.True(PasswordPolicy.Validate("Str0ng!Passw0rd", "jane.doe@clinic.co.za").IsValid);
        }
    }
}

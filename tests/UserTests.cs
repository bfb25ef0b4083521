using System;
using System.Collections;
using System.Data;
using Xunit;

namespace framework_business.tests
{
    /// <summary>
    /// J16/J17: passwords, logins and central users, through the central (connLive) and tenant
    /// (conn) connections.
    /// </summary>
    public class UserTests
    {
        private static oUser NewUser(string customerCode, int userType = 4)
        {
            oUser user = new oUser { email = "user" + Fixtures.Unique() + "@clinic.co.za", name = "Jane", surname = "Doe", customerCode = customerCode, userType = userType, isActive = true };
            user.recId = handler.SaveCentralUser(user);
            return user;
        }

        [Fact]
        public void SetPasswordThenLoginFindsTheUserAndRefusesAWrongPassword()
        {
            WebHost.Start();
            oUser user = NewUser(Fixtures.SetupCode);

            PasswordService.SetPassword(user.recId, "Str0ng!Passw0rd");
            ArrayList found = PasswordService.ValidateLogin(user.email, "Str0ng!Passw0rd", Fixtures.SetupCode);
            ArrayList refused = PasswordService.ValidateLogin(user.email, "Wr0ng!Passw0rd", Fixtures.SetupCode);

            Assert.Equal(user.recId, ((oUser)Assert.Single(found)).recId);
            Assert.Empty(refused);
            Assert.StartsWith("$2", PasswordService.GetPasswordHash(user.recId));
        }
    }
}

/*
 * xUnit tests that drive PasswordService and handler against the database and a simulated web
 * request. Each test calls WebHost.Start before it touches HttpContext.Current.Session. Most tests
 * then create a central user with a unique email and exercise one rule through the public API:
 * login, lockout, tenant scoping, legacy password migration, session lookups, canvas and page
 * permissions, route values or banner HTML. handler reads the "osetup" and "user" session keys, so
 * the tests write those keys to steer it.
 */
using System;
using System.Collections;
using System.Data;
using System.Reflection;
using System.Web;
using System.Web.Routing;
using Framework.Business.Frontend;
using framework_library;
using Xunit;

namespace framework_business.tests
{
    /// <summary>
    /// Passwords, logins and central users, through the central (connLive) and tenant
    /// (conn) connections.
    /// </summary>
    public class UserTests
    {
        /// <summary>
        /// Satisfies the password policy that SetPassword enforces when its policy flag is true;
        /// "jane1234" in the policy test is refused.
        /// </summary>
        private const string Strong = "Str0ng!Passw0rd";

        /// <summary>
        /// Unique() keeps each email distinct, so the Assert.Single checks on a login by email can
        /// only match this user; isActive true lets the user log in without confirming
        /// registration.
        /// </summary>
        private static oUser NewUser(string customerCode, int userType = 4)
        {
            oUser user = new oUser { email = "user" + Fixtures.Unique() + "@clinic.co.za", name = "Jane", surname = "Doe", customerCode = customerCode, userType = userType, isActive = true };
            // Later calls identify the user by recId, so the id returned by the insert is kept on
            // the object.
            user.recId = handler.SaveCentralUser(user);
            return user;
        }

        private static oUser NewUserWithPassword(string customerCode, int userType = 4)
        {
            oUser user = NewUser(customerCode, userType);
            // Uses the two-argument overload, which stores the password without the policy check.
            PasswordService.SetPassword(user.recId, Strong);
            return user;
        }

        /// <summary>The active setup (TEST-1) under another code, as a tenant branch's session would hold it.</summary>
        private static void SessionSetup(string code)
        {
            // Keeps the active setup's other data but changes its code, so handler sees a
            // different tenant in the session.
            oSetup setup = Fixtures.Setup();
            setup.code = code;
            HttpContext.Current.Session["osetup"] = setup;
        }

        /// <summary>
        /// Each call records one failure for this email in the user's own tenant; with no limit
        /// configured, the fifth failure locks the login.
        /// </summary>
        private static void FailLogins(oUser user, int times)
        {
            for (int i = 0; i < times; i++)
                PasswordService.RecordFailedLoginAttempt(user.email, user.customerCode);
        }

        private static bool CanLogIn(oUser user)
        {
            // Login succeeds only when exactly one user matches the email, password and tenant.
            return PasswordService.ValidateLogin(user.email, Strong, user.customerCode).Count == 1;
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
            // "$2" is the BCrypt hash prefix, so the password is stored as a hash rather than as
            // plain or encrypted text.
            Assert.StartsWith("$2", PasswordService.GetPasswordHash(user.recId));
        }

        [Fact]
        public void SetPasswordWithPolicyRefusesAWeakPasswordAndStoresABCryptHashForAStrongOne()
        {
            WebHost.Start();
            oUser user = NewUser(Fixtures.SetupCode);

            Assert.Throws<InvalidOperationException>(() => PasswordService.SetPassword(user.recId, "jane1234", true, user.email));
            // The hash is still empty after the refusal, so the policy check throws before
            // anything is stored.
            Assert.Equal(string.Empty, PasswordService.GetPasswordHash(user.recId));

            PasswordService.SetPassword(user.recId, Strong, true, user.email);
            Assert.True(PasswordService.Verify(Strong, PasswordService.GetPasswordHash(user.recId)));
        }

        [Fact]
        public void FindLoginUsersFindsTheUserOnlyInTheActiveSetupsTenant()
        {
            WebHost.Start();
            Fixtures.Setup();
            oUser user = NewUserWithPassword(Fixtures.SetupCode);

            // FindLoginUsers takes the tenant from the session's setup rather than from a
            // parameter; once the session holds OTHER-1, the same email and password find nobody.
            Assert.Equal(user.recId, ((oUser)Assert.Single(handler.FindLoginUsers(user.email, Strong))).recId);
            Assert.Empty(PasswordService.ValidateLogin(user.email, Strong, "OTHER-1"));
            SessionSetup("OTHER-1");
            Assert.Empty(handler.FindLoginUsers(user.email, Strong));
        }

        [Fact]
        public void FiveWrongPasswordsLockTheLogin()
        {
            WebHost.Start();
            oUser user = NewUserWithPassword(Fixtures.SetupCode);

            // Four failures leave the login open; the fifth one locks it.
            FailLogins(user, 4);
            Assert.True(CanLogIn(user));
            FailLogins(user, 1);

            Assert.False(CanLogIn(user));
            Assert.True(PasswordService.IsLoginLocked(PasswordService.LoadUserById(user.recId)));
        }

        [Fact]
        public void ResetAfterAGoodLoginLetsTheUserFailAfresh()
        {
            WebHost.Start();
            oUser user = NewUserWithPassword(Fixtures.SetupCode);
            FailLogins(user, 4);

            // The reset is applied to the user returned by a successful login. If the counter were
            // not cleared, the next four failures would make eight and lock the login; instead it
            // reads 4.
            PasswordService.ResetLoginAttempts((oUser)PasswordService.ValidateLogin(user.email, Strong, user.customerCode)[0]);
            FailLogins(user, 4);

            Assert.True(CanLogIn(user));
            Assert.Equal(4, PasswordService.LoadUserById(user.recId).verifyCodeWrongAttempts);
        }

        [Fact]
        public void ConfirmRegistrationThenDeactivateAndReactivate()
        {
            WebHost.Start();
            // isActive is left unset, so the user is unconfirmed and login is refused until
            // ConfirmRegistrationUser succeeds. A second confirmation returns false.
            oUser user = new oUser { email = "user" + Fixtures.Unique() + "@clinic.co.za", name = "Jane", customerCode = Fixtures.SetupCode, userType = 4 };
            user.recId = handler.SaveCentralUser(user);
            PasswordService.SetPassword(user.recId, Strong);
            Assert.False(CanLogIn(user));

            Assert.True(handler.ConfirmRegistrationUser(user.recId));
            Assert.False(handler.ConfirmRegistrationUser(user.recId));
            Assert.True(CanLogIn(user));

            Assert.True(PasswordService.SetUserDeactivated(user.recId, true));
            Assert.False(CanLogIn(user));
            Assert.False(PasswordService.IsLoginAllowed(PasswordService.LoadUserById(user.recId)));

            Assert.True(PasswordService.SetUserDeactivated(user.recId, false));
            Assert.True(CanLogIn(user));
        }

        [Fact]
        public void MigrateEltavex1LegacyPasswordsMovesALegacyCipherToBCrypt()
        {
            WebHost.Start();
            oUser user = NewUser("ELTAVEX-1");
            // Reads PasswordService's private static encryptor to write a password in the legacy
            // format, which login still accepts.
            encryption legacy = (encryption)typeof(PasswordService).GetField("LegacyEncrypt", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            user.password = legacy.encryptValue(Strong);
            handler.UpdateCentralUser(user);
            Assert.True(CanLogIn(user));

            // With true, the migration reports users but writes no hash. The count is at least one
            // because other ELTAVEX-1 users may be counted as well.
            Assert.True(PasswordService.MigrateEltavex1LegacyPasswords(true).Migrated >= 1);
            Assert.Equal(string.Empty, PasswordService.GetPasswordHash(user.recId));

            // With false, the migration stores a BCrypt hash that verifies against the old
            // password and empties the legacy password column, and login keeps working.
            Assert.True(PasswordService.MigrateEltavex1LegacyPasswords(false).Migrated >= 1);
            Assert.True(PasswordService.Verify(Strong, PasswordService.GetPasswordHash(user.recId)));
            Assert.Equal(string.Empty, PasswordService.LoadUserById(user.recId).password);
            Assert.True(CanLogIn(user));
        }

        [Fact]
        public void ReturnSetupAndUserComeFromSessionOrWithoutAContextFromTheDatabase()
        {
            WebHost.Start();
            Fixtures.Setup();
            oUser user = NewUser(Fixtures.SetupCode);
            HttpContext.Current.Session["user"] = user;
            SessionSetup("OTHER-1");

            // Session values take precedence. ReturnSetup(true) goes to the database and returns
            // the fixture's code instead of the session's OTHER-1.
            Assert.Equal("OTHER-1", handler.ReturnSetup().code);
            Assert.Same(user, handler.ReturnUser());
            Assert.Equal(Fixtures.SetupCode, handler.ReturnSetup(true).code);

            // With no context, ReturnSetup reads the database and ReturnUser returns a user whose
            // recId is 0.
            HttpContext.Current = null;
            Assert.Equal(Fixtures.SetupCode, handler.ReturnSetup().code);
            Assert.Equal(0, handler.ReturnUser().recId);
        }

        [Fact]
        public void ValidateCanvasLetsRestrictedCanvasesThroughByUserIdOrByUserType()
        {
            WebHost.Start();
            Fixtures.Setup();
            oUser custom = new oUser { recId = 71, userType = (int)pNums.UserType.CustomUser, customerCode = Fixtures.SetupCode };
            oUser admin = new oUser { recId = 72, userType = (int)pNums.UserType.AdminUser, customerCode = Fixtures.SetupCode };
            // Custom user 71 passes byId through its id list "70,71" and fails byType. Admin 72
            // passes byType, which lists 72, and fails byId. An unrestricted canvas passes for
            // either user.
            oCanvas byId = new oCanvas { isRestricted = true, customUsers = "70,71", userTypes = "5" };
            oCanvas byType = new oCanvas { isRestricted = true, userTypes = "3,4", customUsers = "72" };

            HttpContext.Current.Session["user"] = custom;
            Assert.True(handler.validateCanvas(byId));
            Assert.False(handler.validateCanvas(byType));
            Assert.True(handler.validateCanvas(new oCanvas()));

            HttpContext.Current.Session["user"] = admin;
            Assert.True(handler.validateCanvas(byType));
            Assert.False(handler.validateCanvas(byId));
        }

        [Fact]
        public void ValidatePermissionMatchesTheUsersModulesAgainstModulePaths()
        {
            WebHost.Start();
            string path = "admin/sales" + Fixtures.Unique() + ".aspx";
            // The new module's id goes into the user's comma list "3, id", space included. Its
            // path must match the requested path once "~/" is removed.
            int module = xData.SaveTyped("recId", typeof(oModule), new oModule { isActive = true, module = "Sales", path = path });

            HttpContext.Current.Session["user"] = new oUser { recId = 7, userType = (int)pNums.UserType.AdminUser, modules = "3, " + module };
            Assert.True(handler.ValidatePermission("~/" + path));
            Assert.False(handler.ValidatePermission("~/admin/x" + Fixtures.Unique() + ".aspx"));

            // The user lists only module+1, so the saved module's path is no longer granted.
            HttpContext.Current.Session["user"] = new oUser { recId = 7, userType = (int)pNums.UserType.AdminUser, modules = (module + 1).ToString() };
            Assert.False(handler.ValidatePermission("~/" + path));
        }

        [Fact]
        public void GetRoutedDataReadsTheRequestsRouteValues()
        {
            HttpContext context = WebHost.Start();
            HttpContextWrapper wrapper = new HttpContextWrapper(context);
            // The worker request's page is default.aspx, so the "{page}" route yields page =
            // "default.aspx". canvasId is added by hand, and an absent key such as surfaceId reads
            // as an empty string.
            RouteData route = new Route("{page}", new PageRouteHandler("~/canvas.aspx")).GetRouteData(wrapper);
            route.Values["canvasId"] = "42";
            wrapper.Request.RequestContext = new RequestContext(wrapper, route);

            Assert.Equal("42", handler.GetRoutedData("canvasId"));
            Assert.Equal("default.aspx", handler.GetRoutedData("page"));
            Assert.Equal(string.Empty, handler.GetRoutedData("surfaceId"));
        }

        [Fact]
        public void ReturnBannerCarouselShowsOnlyBannersWithinTheirDates()
        {
            WebHost.Start();
            int type = xData.SaveTyped("recId", typeof(oBannerType), new oBannerType { bannerType = "home" + Fixtures.Unique() });
            DateTime today = DateTime.Today;
            // Only the banner whose start and end dates enclose today is shown. "Now" ends today,
            // which still counts as within.
            xData.SaveTyped("recId", typeof(oBanner), new oBanner { bannerTypeId = type, sequence = 1, isActive = true, startDate = today.AddDays(-3), endDate = today.AddDays(-1), title = "Past", fileName = "past.jpg", path = "" });
            xData.SaveTyped("recId", typeof(oBanner), new oBanner { bannerTypeId = type, sequence = 2, isActive = true, startDate = today.AddDays(-1), endDate = today, title = "Now", caption = "On today", fileName = "now.jpg", path = "/sale" });
            xData.SaveTyped("recId", typeof(oBanner), new oBanner { bannerTypeId = type, sequence = 3, isActive = true, startDate = today.AddDays(1), endDate = today.AddDays(3), title = "Later", fileName = "later.jpg", path = "" });

            string html = handler.ReturnBannerCarousel(type, "carousel", true, true, true);

            // The image folder is named after the banner type "home"+unique, and the banner's path
            // becomes the link around the image.
            Assert.Contains("<a href=\"/sale\"><img src=\"/upload/banner/home", html);
            Assert.Contains("/now.jpg\"/></a><div class=\"carousel-caption\"><h4>Now</h4><p>On today</p></div>", html);
            Assert.DoesNotContain("past.jpg", html);
            Assert.DoesNotContain("later.jpg", html);
            // No indicator for a second slide appears, so exactly one banner was rendered.
            Assert.DoesNotContain("data-slide-to=\"1\"", html);
        }

        [Fact]
        public void CentralUserSaveUpdateExistsDeactivateReactivateAndRollback()
        {
            WebHost.Start();
            oUser user = NewUserWithPassword(Fixtures.SetupCode);
            Assert.True(handler.CentralUserExists(user.email, Fixtures.SetupCode));
            Assert.False(handler.CentralUserExists(user.email, "OTHER-1"));

            user.surname = "Smith";
            Assert.True(handler.UpdateCentralUser(user));
            Assert.Equal("Smith", PasswordService.LoadUserById(user.recId).surname);

            Assert.True(handler.DeactivateCentralUser(user.recId));
            Assert.True(PasswordService.LoadUserById(user.recId).isDeactivated);
            Assert.True(handler.ReactivateCentralUser(user.recId));
            Assert.False(PasswordService.LoadUserById(user.recId).isDeactivated);

            // The rollback removes the user and the password hash. Deactivating afterwards returns
            // false because no such user remains.
            handler.RollbackCentralUser(user.recId);
            Assert.False(handler.CentralUserExists(user.email, Fixtures.SetupCode));
            Assert.Equal(string.Empty, PasswordService.GetPasswordHash(user.recId));
            Assert.False(handler.DeactivateCentralUser(user.recId));
        }

        [Theory]
        [InlineData("OTHER-1", 5, null, false, true)]
        [InlineData(null, 3, "3", false, false)]
        [InlineData(null, 5, "0", false, true)]
        [InlineData(null, 5, null, true, true)]
        public void LockoutRules(string failTenant, int failures, string maxAttempts, bool reactivate, bool canLogIn)
        {
            WebHost.Start();
            oUser user = NewUserWithPassword(Fixtures.SetupCode);
            // Setting the variable to null removes it. The finally block clears it again so other
            // tests keep the default limit.
            Environment.SetEnvironmentVariable("LOGIN_MAX_ATTEMPTS", maxAttempts);
            try
            {
                // The rows show that failures recorded under another tenant don't lock, a limit of
                // 3 locks after 3 failures, "0" leaves 5 failures unlocked, and reactivating a
                // locked user lets them log in again.
                for (int i = 0; i < failures; i++)
                    PasswordService.RecordFailedLoginAttempt(user.email, failTenant ?? user.customerCode);
                if (reactivate)
                    PasswordService.SetUserDeactivated(user.recId, false);

                Assert.Equal(canLogIn, CanLogIn(user));
            }
            finally
            {
                Environment.SetEnvironmentVariable("LOGIN_MAX_ATTEMPTS", null);
            }
        }

        [Theory]
        [InlineData("STUD-1", "EVOL-1", 4, 0, true)]
        [InlineData("DISA-1", "EVOL-1", 4, 0, true)]
        [InlineData(Fixtures.SetupCode, "EVOL-1", 4, 0, false)]
        [InlineData("STUD-1", Fixtures.SetupCode, 4, 0, false)]
        [InlineData("STUD-1", Fixtures.SetupCode, 5, 4, true)]
        [InlineData("DISA-1", Fixtures.SetupCode, 5, 4, false)]
        public void TenantRulesOpenRestrictedCanvases(string setupCode, string customerCode, int userType, int mimicUserType, bool expected)
        {
            WebHost.Start();
            SessionSetup(setupCode);
            // The rows show that STUD-1 and DISA-1 setups open the canvas for an EVOL-1 type-4
            // user but not for their own-tenant type-4 user. A type-5 user mimicking type 4 gets
            // in under STUD-1 only, and the fixture setup refuses the EVOL-1 user.
            HttpContext.Current.Session["user"] = new oUser { recId = 73, userType = userType, mimicUserType = mimicUserType, customerCode = customerCode };

            Assert.Equal(expected, handler.validateCanvas(new oCanvas { isRestricted = true, userTypes = "1" }));
        }

        [Theory]
        [InlineData(4, true)]
        [InlineData(3, false)]
        [InlineData(2, false)]
        public void TenantRuleFenlenia1UsersAbovePowerUserButSuperUserLogInToAnyTenant(int userType, bool expected)
        {
            WebHost.Start();
            Fixtures.Setup();
            oUser user = NewUserWithPassword("FENLENIA-1", userType);

            // The user belongs to FENLENIA-1, yet type 4 is found in the active setup's tenant;
            // types 3 and 2 are not.
            Assert.Equal(expected, handler.FindLoginUsers(user.email, Strong).Count == 1);
        }

        [Theory]
        [InlineData(-1, 1, true)]
        [InlineData(-1, 4, true)]
        [InlineData(0, 4, false)]
        public void TenantRuleRecIdMinusOneHasEveryPagePermission(int recId, int userType, bool expected)
        {
            WebHost.Start();
            HttpContext.Current.Session["user"] = new oUser { recId = recId, userType = userType, modules = "" };

            // recId -1 is granted the page with an empty module list for types 1 and 4, while
            // recId 0 is refused.
            Assert.Equal(expected, handler.ValidatePermission("~/admin/sales.aspx"));
        }
    }
}

/*
 * Tests calendar invitee lookup against a fresh calendar built by MakeCalendar. The calendar gets
 * two event modules: one reads contacts from a surface's field data through four mapped field ids,
 * and one reads central users. MakeCalendar stores the new ids in the static fields, so each test
 * calls it first and then reads those fields. Two central users share a name and surname, and only
 * one of them has the setup's customer code.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace framework_business.tests
{
    /// <summary>
    /// Calendar invitees from central users (through the central data service) and from a
    /// surface's items (through the calendar procedures).
    /// </summary>
    public class CalendarTests
    {
        /// <summary>
        /// Field ids used both when saving the contact's values and in the Surface module's name,
        /// surname, email and mobile mapping, which is how the calendar reaches those values.
        /// </summary>
        private const int nameField = 9101, surnameField = 9102, emailField = 9103, mobileField = 9104;

        /// <summary>
        /// Set by MakeCalendar; being static, they hold the ids of the latest call, so a test must
        /// call MakeCalendar before reading them.
        /// </summary>
        private static int calendar;
        private static int userId;
        private static int contactId;

        private static void MakeCalendar()
        {
            WebHost.Start();
            Fixtures.Setup();
            calendar = Fixtures.Unique();
            int surface = Fixtures.Unique();
            // A unique tag in the surnames keeps the search term from matching rows that other
            // runs left in the same database.
            string tag = "Zq" + Fixtures.Unique();

            userId = handler.SaveCentralUser(new oUser { name = "Ann", surname = "O'Neil" + tag, email = "ann" + tag + "@clinic.co.za", customerCode = Fixtures.SetupCode, isActive = true });
            // Same name and surname but customer code OTHER-1; the search expects a single user
            // match, so a user of another tenant must not be returned.
            handler.SaveCentralUser(new oUser { name = "Ann", surname = "O'Neil" + tag, email = "other" + tag + "@clinic.co.za", customerCode = "OTHER-1", isActive = true });

            contactId = xData.SaveTyped("recId", typeof(oSurfaceItem), new oSurfaceItem { surfaceId = surface, isActive = true });
            // Values line up by index with the field ids below; the contact's surname is the
            // user's surname plus "son", so one search term matches both.
            string[] values = { "Bob", "O'Neil" + tag + "son", "bob@supplier.co.za", "0821234567" };
            int[] fields = { nameField, surnameField, emailField, mobileField };
            for (int i = 0; i < fields.Length; i++)
                xData.SaveTyped("recId", typeof(oSurfaceFieldData), new oSurfaceFieldData { surfaceId = surface, surfaceItemId = contactId, surfaceFieldID = fields[i], surfaceFieldValueChar = values[i] });

            xData.SaveTyped("recId", typeof(oCalendarEventModule), new oCalendarEventModule { calendarId = calendar, moduleId = (int)pNums.Module.Surface, entityId = surface, entityNameField = nameField, entitySurnameField = surnameField, entityEmailField = emailField, entityMobileField = mobileField });
            // The Users module sets no entity or field mapping; its invitees come from central
            // users.
            xData.SaveTyped("recId", typeof(oCalendarEventModule), new oCalendarEventModule { calendarId = calendar, moduleId = (int)pNums.Module.Users });
        }

        [Fact]
        public void SearchFindsTenantUsersAndSurfaceContacts()
        {
            MakeCalendar();
            // The search term is read back from the stored user rather than rebuilt from the tag.
            string surname = ((oUser)xData.GetTypedByCriteriaSpecific("recId", typeof(oUser), "recId", userId.ToString())[0]).surname;

            List<string> found = xCalendar.SearchCalendar(surname, calendar);

            // Contact first, then user; each entry is name, space, surname, hyphen and id, and the
            // OTHER-1 user is absent.
            Assert.Equal(new[] { "Bob " + surname + "son-" + contactId, "Ann " + surname + "-" + userId }, found);
        }

        [Fact]
        public void UsersForCalendarKeepsInviteesOfEveryModule()
        {
            MakeCalendar();

            // Invitee ids are one comma-separated string that mixes a central user id with a
            // surface item id.
            ArrayList users = xCalendar.GetUsersForCalendar(calendar, userId + "," + contactId);

            // The contact's email can only come from its field data through the module's email
            // field mapping.
            Assert.Equal("bob@supplier.co.za", users.Cast<oUser>().Single(u => u.name == "Bob").email);
            Assert.Contains(users.Cast<oUser>(), u => u.recId == userId && u.name == "Ann");
        }
    }
}

using System;
using System.Text;

namespace framework_library
{
    /// <summary>
    /// Logs an exception with the method and user it happened for, and swallows it: callers go on
    /// to return their own failure value.
    /// </summary>
    public static class exception
    {
        public static bool HandleException(string source, string methodName, Exception ex, object user = null, bool notify = false)
        {
            try
            {
                StringBuilder builder = new StringBuilder();
                builder.AppendLine("Method: " + methodName);
                builder.AppendLine("User: " + ReturnUserDisplay(user));
                for (Exception inner = ex; inner != null; inner = inner.InnerException)
                {
                    builder.AppendLine("Error Message: " + inner.Message);
                    builder.AppendLine("Stack Trace: " + inner.StackTrace);
                }
                logWriter.LogInfo(builder.ToString(), source, notify ? "notify" : "");
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// The user is a business record (oUser), an id or null; its email is logged when it has
        /// one.
        /// </summary>
        private static string ReturnUserDisplay(object user)
        {
            if (user == null)
                return string.Empty;
            System.Reflection.PropertyInfo email = user.GetType().GetProperty("email");
            return email != null ? Convert.ToString(email.GetValue(user, null)) : user.ToString();
        }
    }
}

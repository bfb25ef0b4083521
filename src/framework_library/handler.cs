/*
 * Exposes ConfigResolver's app-setting lookup through one public static method.
 */
namespace framework_library
{
    public static class handler
    {
        public static string ReturnConfigAppSetting(string key)
        {
            return ConfigResolver.GetAppSetting(key);
        }
    }
}

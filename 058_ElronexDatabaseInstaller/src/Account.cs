/*
 * Holds the installer's database login name, password and role as static, writable settings.
 */
namespace Elronex.Database.Installer
{
    internal static class Account
    {
        public static string User = "apn";
        public static string Password = "<password>";
        public static string Role = "alphaControl";
    }
}

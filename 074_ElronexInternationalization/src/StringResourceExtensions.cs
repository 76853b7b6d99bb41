namespace Elronex.Internationalization
{
    /// <summary>
    /// Looks a resource key up in the current language: "resNA".GetString().
    /// </summary>
    public static class StringResourceExtensions
    {
        public static string GetString(this string resourceName)
        {
            return ResourceStrings.GetString(resourceName);
        }
    }
}

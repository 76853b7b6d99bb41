/*
 * Adds string properties to the partial Resources class, and each one looks up a single key in
 * ResourceManager for resourceCulture every time it is read.
 */
namespace Elronex.AlphaControl.Properties
{
    /// <summary>
    /// Texts the code reads that the generated resource classes lack.
    /// </summary>
    internal partial class Resources
    {
        internal static string SettingsSystemTagWriterSelectionDescription
        {
            get
            {
                // The key is the property name. If a key is absent from the resource files,
                // GetString returns null instead of throwing.
                return ResourceManager.GetString("SettingsSystemTagWriterSelectionDescription", resourceCulture);
            }
        }

        internal static string FileImportDatalog
        {
            get
            {
                return ResourceManager.GetString("FileImportDatalog", resourceCulture);
            }
        }

        internal static string EmptyDatalogMessage
        {
            get
            {
                return ResourceManager.GetString("EmptyDatalogMessage", resourceCulture);
            }
        }

        internal static string EmptyDatalogTitle
        {
            get
            {
                return ResourceManager.GetString("EmptyDatalogTitle", resourceCulture);
            }
        }

        /// <summary>
        /// The two FilteredDatalogImport texts differ only in the key they read. Choosing between
        /// them is left to the code that reads them.
        /// </summary>
        internal static string FilteredDatalogImportAllLogExists
        {
            get
            {
                return ResourceManager.GetString("FilteredDatalogImportAllLogExists", resourceCulture);
            }
        }

        internal static string FilteredDatalogImportSomeLogExists
        {
            get
            {
                return ResourceManager.GetString("FilteredDatalogImportSomeLogExists", resourceCulture);
            }
        }
    }
}

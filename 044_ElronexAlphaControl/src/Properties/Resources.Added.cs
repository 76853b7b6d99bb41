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
                return ResourceManager.GetString("SettingsSystemTagWriterSelectionDescription", resourceCulture);
            }
        }
    }
}

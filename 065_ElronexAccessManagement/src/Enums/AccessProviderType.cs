using System.ComponentModel;

namespace Elronex.AccessManagement.Enums
{
    /// <summary>
    /// Only Module exists at present; the Description text duplicates the XML comment.
    /// </summary>
    public enum AccessProviderType
    {
        /// <summary>
        /// Access provider for modules
        /// </summary>
        [Description("Access provider for modules")]
        Module
    }
}

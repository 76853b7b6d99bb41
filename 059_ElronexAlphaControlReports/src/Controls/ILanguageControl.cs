/*
 * Declares a contract for controls that pair a resource key with display text.
 */
namespace Elronex.AlphaControl.Reports.Controls
{
    public interface ILanguageControl
    {
        string ResourceKey { get; set; }

        string Text { get; set; }
    }
}

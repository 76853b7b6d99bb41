using System;
using System.Windows.Markup;
using Elronex.AlphaControl.Properties;

namespace Elronex.AlphaControl.Presentation.Localization
{
    /// <summary>
    /// XAML markup extension giving the text of a key of the application resources in the current
    /// UI culture; a key the resources lack shows as the key itself.
    /// </summary>
    [MarkupExtensionReturnType(typeof(string))]
    public class Loc : MarkupExtension
    {
        public Loc()
        {
        }

        public Loc(string key)
        {
            Key = key;
        }

        public string Key { get; set; }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            if (string.IsNullOrEmpty(Key))
            {
                return string.Empty;
            }

            return Resources.ResourceManager.GetString(Key, Resources.Culture) ?? Key;
        }
    }
}

/*
 * Represents one selectable culture in a menu. SwitchCulture applies it to the current thread, the
 * localization engine and the generated resources, and publishes a Changing message on the event
 * aggregator before the switch and a Changed message after it. A culture with an empty name is
 * replaced by en-GB, and the display name is the native name with its first letter upper-cased.
 */
using System;
using System.Diagnostics;
using Caliburn.Micro;
using Elronex.AlphaControl.Application.Messages;
using Elronex.AlphaControl.Properties;
using WPFLocalizeExtension.Engine;

namespace Elronex.AlphaControl.Application.ViewModels
{
    [DebuggerDisplay("Name = {Name}, IsChecked = {IsChecked}")]
    public class CultureMenuViewModel : ViewModelBase
    {
        private readonly IEventAggregator _messenger;

        public CultureMenuViewModel(System.Globalization.CultureInfo cultureInfo, IEventAggregator messenger)
        {
            _messenger = messenger;

            // The invariant culture has an empty Name, so it is shown and applied as en-GB
            // instead.
            CultureInfo = string.IsNullOrEmpty(cultureInfo.Name) ? new System.Globalization.CultureInfo("en-GB") : cultureInfo;
            // Upper-cases only the first character and keeps the rest as is, e.g. a native name
            // beginning "deutsch" becomes "Deutsch".
            DisplayName = CultureInfo.NativeName.Substring(0, 1).ToUpper() + CultureInfo.NativeName.Substring(1);
        }

        public System.Globalization.CultureInfo CultureInfo { get; set; }

        public string Name { get { return CultureInfo.Name; } }
        public bool IsChecked { get; set; }

        public void SwitchCulture()
        {
            // A culture that is already checked is not applied again, so no Changing/Changed pair
            // is published for it.
            if (IsChecked)
                return;

            // Changing goes out before any culture is touched, and Changed goes out only after all
            // four cultures are set and IsChecked is true.
            _messenger.Publish(new CultureChangeMessage(CultureChangeMessage.ChangeType.Changing));

            System.Threading.Thread.CurrentThread.CurrentCulture = CultureInfo;
            System.Threading.Thread.CurrentThread.CurrentUICulture = CultureInfo;
            LocalizeDictionary.Instance.Culture = CultureInfo;
            Resources.Culture = CultureInfo;
            IsChecked = true;

            _messenger.Publish(new CultureChangeMessage(CultureChangeMessage.ChangeType.Changed));
        }
    }
}

// Stand-in for WPFLocalizeExtension (not served): WPFLocalizeExtension.Engine.LocalizeDictionary, the culture
// the application's localized texts are shown in.
using System;
using System.ComponentModel;
using System.Globalization;
using System.Threading;

namespace WPFLocalizeExtension.Engine
{
    public class LocalizeDictionary : INotifyPropertyChanged
    {
        private static readonly LocalizeDictionary _instance = new LocalizeDictionary();

        private CultureInfo _culture = Thread.CurrentThread.CurrentUICulture;

        public static LocalizeDictionary Instance
        {
            get { return _instance; }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The culture the texts are looked up in. Setting it also sets the culture of the calling thread, and
        /// tells listeners (markup extensions, views) to look their texts up again.
        /// </summary>
        public CultureInfo Culture
        {
            get { return _culture; }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException(nameof(value));
                }

                _culture = value;
                Thread.CurrentThread.CurrentCulture = value;
                Thread.CurrentThread.CurrentUICulture = value;

                var handler = PropertyChanged;
                if (handler != null)
                {
                    handler(this, new PropertyChangedEventArgs(nameof(Culture)));
                }
            }
        }
    }
}

// Stand-in for WPFLocalizeExtension (not served): WPFLocalizeExtension.Providers.ResxLocalizationProvider and
// ResxLocalizationProviderConfig, the resource assembly/dictionary the texts come from and the cultures it has.
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace WPFLocalizeExtension.Providers
{
    public class ResxLocalizationProviderConfig
    {
        private static readonly ResxLocalizationProviderConfig _instance = new ResxLocalizationProviderConfig();

        public static ResxLocalizationProviderConfig Instance
        {
            get { return _instance; }
        }

        /// <summary>Name of the assembly that holds the resources (e.g. "Elronex.A2").</summary>
        public string DefaultAssembly { get; set; }

        /// <summary>Name of the resource file in that assembly (e.g. "Resources").</summary>
        public string DefaultDictionary { get; set; }
    }

    public class ResxLocalizationProvider
    {
        private static readonly ResxLocalizationProvider _instance = new ResxLocalizationProvider();

        public static ResxLocalizationProvider Instance
        {
            get { return _instance; }
        }

        /// <summary>
        /// The invariant culture (the neutral resources in the assembly itself) and every culture for which a
        /// satellite assembly "&lt;culture&gt;/&lt;DefaultAssembly&gt;.resources.dll" lies next to the default assembly.
        /// </summary>
        public ObservableCollection<CultureInfo> AvailableCultures
        {
            get
            {
                var cultures = new ObservableCollection<CultureInfo> { CultureInfo.InvariantCulture };

                var assembly = FindDefaultAssembly();
                if (assembly == null || string.IsNullOrEmpty(assembly.Location))
                {
                    return cultures;
                }

                var directory = Path.GetDirectoryName(assembly.Location);
                var satelliteName = assembly.GetName().Name + ".resources.dll";
                foreach (var subDirectory in Directory.GetDirectories(directory).OrderBy(d => d, StringComparer.OrdinalIgnoreCase))
                {
                    if (!File.Exists(Path.Combine(subDirectory, satelliteName)))
                    {
                        continue;
                    }

                    CultureInfo culture;
                    try
                    {
                        culture = CultureInfo.GetCultureInfo(Path.GetFileName(subDirectory));
                    }
                    catch (CultureNotFoundException)
                    {
                        continue;
                    }

                    cultures.Add(culture);
                }

                return cultures;
            }
        }

        private static Assembly FindDefaultAssembly()
        {
            var name = ResxLocalizationProviderConfig.Instance.DefaultAssembly;
            if (string.IsNullOrEmpty(name))
            {
                return Assembly.GetEntryAssembly();
            }

            return AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(a => a.GetName().Name == name)
                ?? Assembly.GetEntryAssembly();
        }
    }
}

/*
 * Resolves assemblies that the runtime fails to find by serving them from resources embedded in
 * the executing assembly. Attach hooks ResolveAssembly to the AppDomain's AssemblyResolve event.
 * ResolveAssembly first looks for an already loaded assembly with the same simple name and
 * culture. If there is none, it reads the embedded copy, inflating it when the resource name ends
 * in .zip and loading a symbol resource when one is mapped. The static constructor fills the two
 * name maps the lookup uses, and nullCache remembers names that failed so they are not searched
 * again.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Reflection;

namespace Costura
{
    static class AssemblyLoader
    {
        /// <summary>
        /// Holds names, exactly as passed to ResolveAssembly, that found neither a loaded nor an
        /// embedded assembly. A hit here returns null without any search, and entries are never
        /// removed.
        /// </summary>
        static readonly Dictionary<string, bool> nullCache = new Dictionary<string, bool>();
        /// <summary>
        /// Maps a lower-case simple name, prefixed by a culture name and a dot for culture-specific
        /// requests, to the manifest resource name holding the assembly image.
        /// </summary>
        static readonly Dictionary<string, string> assemblyNames = new Dictionary<string, string>();
        /// <summary>
        /// Uses the same keys as assemblyNames but points to the symbol resource; a key missing
        /// here only means the assembly loads without symbols.
        /// </summary>
        static readonly Dictionary<string, string> symbolNames = new Dictionary<string, string>();

        /// <summary>
        /// Maps a null culture to the empty string, so comparisons in ReadExistingAssembly treat it
        /// like the neutral culture, whose Name is also empty.
        /// </summary>
        static string CultureToString(CultureInfo culture)
        {
            if (culture == null)
            {
                return "";
            }
            return culture.Name;
        }

        /// <summary>
        /// Returns the first assembly in the current AppDomain whose simple name and culture name
        /// match the request, ignoring case. Version and public key token are not compared, so any
        /// loaded version satisfies the request. Returns null when nothing matches.
        /// </summary>
        static Assembly ReadExistingAssembly(AssemblyName name)
        {
            var currentDomain = AppDomain.CurrentDomain;
            var loadedAssemblies = currentDomain.GetAssemblies();

            foreach (var assembly in loadedAssemblies)
            {
                var assemblyName = assembly.GetName();

                if (string.Equals(assemblyName.Name, name.Name, StringComparison.InvariantCultureIgnoreCase) && string.Equals(CultureToString(assemblyName.CultureInfo), CultureToString(name.CultureInfo), StringComparison.InvariantCultureIgnoreCase))
                {
                    return assembly;
                }
            }

            return null;
        }

        /// <summary>
        /// Copies in 81920-byte chunks until Read returns 0, which marks the end of the source.
        /// </summary>
        static void CopyTo(Stream source, Stream destination)
        {
            var buffer = new byte[81920];
            int count;
            while ((count = source.Read(buffer, 0, buffer.Length)) != 0)
            {
                destination.Write(buffer, 0, count);
            }
        }

        /// <summary>
        /// Opens a manifest resource of this assembly by its exact name. A name ending in .zip
        /// holds deflate data: it is inflated fully into a MemoryStream, rewound to position 0 so
        /// callers read from the start, and the resource stream is disposed. Any other name returns
        /// the resource stream as is, or null when no such resource exists.
        /// </summary>
        static Stream LoadStream(string fullname)
        {
            var callingAssembly = Assembly.GetExecutingAssembly();

            if (fullname.EndsWith(".zip"))
            {
                using (var stream = callingAssembly.GetManifestResourceStream(fullname))
                using (var compressionStream = new DeflateStream(stream, CompressionMode.Decompress))
                {
                    var memStream = new MemoryStream();
                    CopyTo(compressionStream, memStream);
                    memStream.Position = 0;
                    return memStream;
                }
            }

            return callingAssembly.GetManifestResourceStream(fullname);
        }

        /// <summary>
        /// Returns null when the key is not in the map, which callers read as 'not embedded'.
        /// </summary>
        static Stream LoadStream(Dictionary<string,string> resourceNames, string name)
        {
            string resourceName;
            if (resourceNames.TryGetValue(name, out resourceName))
            {
                return LoadStream(resourceName);
            }
            return null;
        }

        /// <summary>
        /// Sizes the buffer from the stream's Length, so the stream must report its length, as the
        /// MemoryStream built for .zip resources does.
        /// </summary>
        static byte[] ReadStream(Stream stream)
        {
            var buffer = new byte[stream.Length];
            stream.Read(buffer, 0, buffer.Length);
            return buffer;
        }

        /// <summary>
        /// Returns null when no assembly resource is mapped for the key. Otherwise it loads the
        /// image from bytes, also passing the symbol bytes when a symbol resource is mapped.
        /// </summary>
        static Assembly ReadFromEmbeddedResources(Dictionary<string, string> assemblyNames, Dictionary<string, string> symbolNames, AssemblyName requestedAssemblyName)
        {
            // Builds the lookup key. For example, "Elronex.Extensions" with culture "fr" becomes
            // "fr.elronex.extensions".
            var assemblyName = requestedAssemblyName.Name.ToLowerInvariant();
            if (requestedAssemblyName.CultureInfo != null && !string.IsNullOrEmpty(requestedAssemblyName.CultureInfo.Name))
            {
                assemblyName = string.Format("{0}.{1}", requestedAssemblyName.CultureInfo.Name, assemblyName);
            }
            byte[] assemblyData;
            using (var stream = LoadStream(assemblyNames, assemblyName))
            {
                if (stream == null) 
                {
                    return null;
                }
                assemblyData = ReadStream(stream);
            }
            using (var stream = LoadStream(symbolNames, assemblyName))
            {
                if (stream != null)
                {
                    var symbolData = ReadStream(stream);
                    return Assembly.Load(assemblyData, symbolData);
                }
            }
            return Assembly.Load(assemblyData);
        }


        /// <summary>
        /// Called from the AssemblyResolve handler with the full display name raised by the
        /// runtime. An already loaded match wins over the embedded copy, so the same assembly is
        /// not loaded twice from bytes.
        /// </summary>
        public static Assembly ResolveAssembly(string assemblyName)
        {
            if (nullCache.ContainsKey(assemblyName))
            {
                return null;
            }
            var requestedAssemblyName = new AssemblyName(assemblyName);
            var assembly = ReadExistingAssembly(requestedAssemblyName) ?? ReadFromEmbeddedResources(assemblyNames, symbolNames, requestedAssemblyName);
            
            if (assembly == null)
            {
                // The name is recorded as unresolvable before the fallback below runs, so later
                // requests for it return null at once even when that fallback succeeds.
                nullCache.Add(assemblyName, true);
                // Only a name whose flags equal exactly Retargetable gets a final Assembly.Load by
                // name.
                if (requestedAssemblyName.Flags == AssemblyNameFlags.Retargetable)
                {
                    assembly = Assembly.Load(requestedAssemblyName);
                }
            }

            return assembly;
        }

        /// <summary>
        /// Keys are lower-case simple names because ReadFromEmbeddedResources lowers the requested
        /// name before lookup. None carries a culture prefix, so a request with a non-empty culture
        /// finds nothing here. Of the elronex entries, all except autoupdater also map a symbol
        /// resource. A duplicate key would make Add throw the first time the type is used.
        /// </summary>
        static AssemblyLoader()
        {
            assemblyNames.Add("microsoft.reportviewer.winforms", "costura.microsoft.reportviewer.winforms.dll.zip");
            assemblyNames.Add("microsoft.web.xmltransform", "costura.microsoft.web.xmltransform.dll.zip");
            assemblyNames.Add("elronex.autoupdater", "costura.elronex.autoupdater.dll.zip");
            assemblyNames.Add("elronex.errordetection", "costura.elronex.errordetection.dll.zip");
            symbolNames.Add("elronex.errordetection", "costura.elronex.errordetection.pdb.zip");
            assemblyNames.Add("elronex.extensions", "costura.elronex.extensions.dll.zip");
            symbolNames.Add("elronex.extensions", "costura.elronex.extensions.pdb.zip");
            assemblyNames.Add("elronex.internationalization", "costura.elronex.internationalization.dll.zip");
            symbolNames.Add("elronex.internationalization", "costura.elronex.internationalization.pdb.zip");
            assemblyNames.Add("elronex.irda", "costura.elronex.irda.dll.zip");
            symbolNames.Add("elronex.irda", "costura.elronex.irda.pdb.zip");
            assemblyNames.Add("elronex.serialization", "costura.elronex.serialization.dll.zip");
            symbolNames.Add("elronex.serialization", "costura.elronex.serialization.pdb.zip");
            assemblyNames.Add("elronex.usb", "costura.elronex.usb.dll.zip");
            symbolNames.Add("elronex.usb", "costura.elronex.usb.pdb.zip");
            assemblyNames.Add("nevron.chart", "costura.nevron.chart.dll.zip");
            assemblyNames.Add("nevron.chart.winform", "costura.nevron.chart.winform.dll.zip");
            assemblyNames.Add("nevron.graphicsgl", "costura.nevron.graphicsgl.dll.zip");
            assemblyNames.Add("nevron.presentation", "costura.nevron.presentation.dll.zip");
            assemblyNames.Add("nevron.system", "costura.nevron.system.dll.zip");
            assemblyNames.Add("nevron.ui.winform.docking", "costura.nevron.ui.winform.docking.dll.zip");
            assemblyNames.Add("nuget.core", "costura.nuget.core.dll.zip");
        }

        /// <summary>
        /// Must run before the first embedded assembly is needed, since the runtime raises
        /// AssemblyResolve only after its own probing fails. Each call adds another handler.
        /// </summary>
        public static void Attach()
        {
            var currentDomain = AppDomain.CurrentDomain;
            currentDomain.AssemblyResolve += (sender, e) => ResolveAssembly(e.Name);
        }
    }
}

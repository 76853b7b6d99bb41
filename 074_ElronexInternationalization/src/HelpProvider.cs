/*
 * Extracts a culture-specific PDF help file embedded in this assembly and writes it next to the
 * application. GetLocalizedHelp picks a resource key from the culture name and a target path from
 * the culture's LCID, then reads the resource bytes and writes them to that path. Any failure in
 * these steps is rethrown as ResourceUnavailableException, naming the culture and keeping the
 * original exception as the inner one.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace Elronex.Internationalization
{
    /// <summary>
    /// Helps provide method to retrieve localized help files
    /// </summary>
    public static class HelpProvider
    {
        /// <summary>
        /// Writes the selected localized Help file to the running directory and provides its path
        /// </summary>
        /// <param name="currentCulture">The current culture.</param>
        /// <returns>The path of the written Help file.</returns>
        /// <exception cref="ResourceUnavailableException">Thrown when localized Help file is unavailable.</exception>
        public static string GetLocalizedHelp(CultureInfo currentCulture)
        {
            // Declared outside the try so it can be returned; the catch always throws, so it is
            // assigned whenever the return is reached.
            string targetFile;
            try
            {
                var sourceFile = GetSourceFileName(currentCulture);
                targetFile = GenerateTargetFilePath(currentCulture);
                var helpBytes = ExtractHelpFileFromAssembly(sourceFile);
                WriteHelpFileToLocalDirectory(targetFile, helpBytes);
            }
            catch (Exception ex)
            {
                var message = string.Format("{0} resource is unavailable.", currentCulture.Name);
                throw new ResourceUnavailableException(message, ex);
            }
            
            return targetFile;
        }

        /// <summary>
        /// Names the output by LCID rather than culture name, so for example de-DE (LCID 1031)
        /// becomes BaseDirectory + "1031.pdf". Plain concatenation relies on BaseDirectory already
        /// ending with a separator.
        /// </summary>
        private static string GenerateTargetFilePath(CultureInfo currentCulture)
        {
            var lcid = currentCulture.LCID.ToString();
            return AppDomain.CurrentDomain.BaseDirectory + lcid + ".pdf";
        }

        private static string GetSourceFileName(CultureInfo currentCulture)
        {
            // Any culture matched by no prefix keeps this English default, for example "ko-KR"
            // gives HelpFile_en. The first matching prefix wins, so "fr-CA" must be tested before
            // "fr", or Canadian French would get the generic French file.
            var sourceFile = "HelpFile_en";
            if (currentCulture.Name.StartsWith("sq")) sourceFile = "HelpFile_sq";
            else if (currentCulture.Name.StartsWith("en")) sourceFile = "HelpFile_en";
            else if (currentCulture.Name.StartsWith("de")) sourceFile = "HelpFile_de";
            else if (currentCulture.Name.StartsWith("fr-CA")) sourceFile = "HelpFile_fr-CA";
            else if (currentCulture.Name.StartsWith("fr")) sourceFile = "HelpFile_fr";
            else if (currentCulture.Name.StartsWith("it-IT")) sourceFile = "HelpFile_it-IT";
            else if (currentCulture.Name.StartsWith("da-DK")) sourceFile = "HelpFile_da-DK";
            else if (currentCulture.Name.StartsWith("el-GR")) sourceFile = "HelpFile_el-GR";
            else if (currentCulture.Name.StartsWith("es-ES")) sourceFile = "HelpFile_es-ES";
            else if (currentCulture.Name.StartsWith("es-MX")) sourceFile = "HelpFile_es-MX";
            else if (currentCulture.Name.StartsWith("fi")) sourceFile = "HelpFile_fi";
            else if (currentCulture.Name.StartsWith("hu-HU")) sourceFile = "HelpFile_hu-HU";
            else if (currentCulture.Name.StartsWith("ja-JP")) sourceFile = "HelpFile_ja-JP";
            else if (currentCulture.Name.StartsWith("nb-NO")) sourceFile = "HelpFile_nb-NO";
            else if (currentCulture.Name.StartsWith("nl")) sourceFile = "HelpFile_nl";
            else if (currentCulture.Name.StartsWith("pl")) sourceFile = "HelpFile_pl";
            else if (currentCulture.Name.StartsWith("pt-BR")) sourceFile = "HelpFile_pt-BR";
            else if (currentCulture.Name.StartsWith("pt-PT")) sourceFile = "HelpFile_pt-PT";
            else if (currentCulture.Name.StartsWith("ru")) sourceFile = "HelpFile_ru";
            else if (currentCulture.Name.StartsWith("sv-SE")) sourceFile = "HelpFile_sv-SE";
            else if (currentCulture.Name.StartsWith("tr")) sourceFile = "HelpFile_tr";
            else if (currentCulture.Name.StartsWith("zh-CHS")) sourceFile = "HelpFile_zh-CHS";
            return sourceFile;
        }

        private static byte[] ExtractHelpFileFromAssembly(string sourceFile)
        {
            // Collects every embedded resource name so the key can be searched by substring.
            var matchingList = new List<string>();
            matchingList.AddRange(Assembly.GetExecutingAssembly().GetManifestResourceNames());
            // Matched by substring, preferring a name where the key is followed by a dot so that a
            // bare language key does not pick a regional resource. No match
            // leaves resourceName null, and the stream lookup below then fails.
            string resourceName = matchingList.Find(str => str.Contains(sourceFile + ".")) ?? matchingList.Find(str => str.Contains(sourceFile));
            Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName);
            // The buffer is sized to the whole resource, so the resource is read in a single call.
            var helpBytes = new byte[stream.Length];
            // The two seeks leave the position at the start, so the read begins at the first byte.
            stream.Seek(0, SeekOrigin.End);
            stream.Seek(0, SeekOrigin.Begin);
            stream.Read(helpBytes, 0, (int)stream.Length);
            return helpBytes;
        }

        private static void WriteHelpFileToLocalDirectory(string filePath, byte[] helpBytes)
        {
            // FileMode.Create replaces any earlier file with the same LCID name. The using block
            // closes the file before its path is returned.
            using (var fs = new FileStream(filePath, FileMode.Create, FileAccess.Write))
            {
                fs.Write(helpBytes, 0, helpBytes.Length);
            }
        }
    }
}

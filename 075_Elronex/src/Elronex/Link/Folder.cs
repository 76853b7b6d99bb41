/*
 * Lists a folder's matching files followed by all its subdirectories, lazily, and tests entries
 * for the hidden flag or directory status.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Elronex.Link
{
    public static class Folder
    {
        public static IEnumerable<FileSystemInfo> GetContents(String folderName, String fileExtensionFilter)
        {
            // Nothing is read until enumeration begins; the filter applies only to files, and
            // neither call looks below the top level.
            foreach (var fileName in System.IO.Directory.GetFiles(folderName, fileExtensionFilter))
            {
                yield return new FileInfo(fileName);
            }
            foreach (var directoryName in System.IO.Directory.GetDirectories(folderName))
            {
                yield return new DirectoryInfo(directoryName);
            }
        }

        public static Boolean IsHidden(FileSystemInfo di)
        {
            return ((di.Attributes & FileAttributes.Hidden) == FileAttributes.Hidden);
        }

        /// <summary>
        /// Returns true for any path that is not an existing file, so a path that does not exist
        /// also counts as a directory.
        /// </summary>
        public static Boolean IsDirectory(String path)
        {
            return (!File.Exists(path));
        }
    }
}

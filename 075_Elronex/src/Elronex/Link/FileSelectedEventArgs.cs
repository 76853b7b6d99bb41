/*
 * Event arguments carrying one file name in a public field.
 */
using System;

namespace Elronex.Link
{
    public class FileSelectedEventArgs : EventArgs
    {
        public String FileName;

        public FileSelectedEventArgs(String fileName)
        {
            this.FileName = fileName;
        }
    }
}

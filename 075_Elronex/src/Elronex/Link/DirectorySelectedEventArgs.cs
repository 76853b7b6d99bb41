/*
 * Event arguments carrying one directory name, set by the constructor into a public field.
 */
using System;

namespace Elronex.Link
{
    public class DirectorySelectedEventArgs : EventArgs
    {
        public String DirectoryName;

        public DirectorySelectedEventArgs(String directoryName)
        {
            this.DirectoryName = directoryName;
        }
    }
}

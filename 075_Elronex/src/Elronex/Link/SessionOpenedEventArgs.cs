/*
 * Event data that holds the file path of an opened session.
 */
using System;

namespace Elronex.Link
{
    public class SessionOpenedEventArgs : EventArgs
    {
        public string FilePath;

        public SessionOpenedEventArgs(string path)
        {
            FilePath = path;
        }
    }
}

namespace Elronex.Link.Sessions
{
    /// <summary>
    /// Used to offer identification of the status of our file that holds sessions.
    /// </summary>
    public enum SessionState
    {
        /// <summary>
        /// Empty is 0, so a default-initialised value reads as Empty.
        /// </summary>
        Empty,
        NewDownload,    
        FileBacked   
    }
}

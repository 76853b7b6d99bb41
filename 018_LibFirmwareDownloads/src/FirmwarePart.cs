namespace Lib.FirmwareDownloads
{
    /// <summary>
    /// Default implementation of IFirmwarePart
    /// </summary>
    internal class FirmwarePart : IFirmwarePart
    {
        /// <summary>
        /// The updatable part
        /// 
        /// Latest version of the update can be obtained from the package
        /// </summary>
        public UpdatablePart Part { get; private set; }

        /// <summary>
        /// The path to the file, the version returned is the latest version
        /// </summary>
        public string FullPath { get; private set; }

        /// <summary>
        /// Set once. The extractor and loader always pass an absolute path from Path.GetFullPath.
        /// </summary>
        internal FirmwarePart(UpdatablePart part, string fullPath)
        {
            Part = part;
            FullPath = fullPath;
        }

    }
}

/*
 * Describes firmware updates and their progress. Update bundles the expected target and
 * application versions with the firmware stream, framer, protocol and translator for one update.
 * Its Progress reads completion from that same stream.
 */
using System;
using ApplicationLayer;
using Bootloader;
using Bootloader.WireTypes;
using Elronex.NetworkProtocols;
using Bootloader.Translator;

namespace ispbase.ApplicationLayer
{
    public class Progress
    {
        private readonly FirmwareStream firmwareStream;

        /// <summary>
        /// Read from the firmware stream on each access rather than stored here.
        /// </summary>
        public double PercentComplete { get { return firmwareStream.PercentComplete; } }
        public BootApp.BootResults Results { get; internal set; }
        internal bool Started { get; set; }

        public Progress(FirmwareStream firmwareStream)
        {
            this.firmwareStream = firmwareStream;
            // Starts as Unknown until a result is assigned.
            Results = BootApp.BootResults.Unknown;
        }
    }

    public class Update
    {
        public TargetVersion ExpectedTargetVersion { get; private set; }
        public ApplicationVersion ExpectedApplicationVersion { get; private set; }
        public FirmwareStream FirmwareStream { get; private set; }
        public NetworkFrames.IIspFramer Framer { get; private set; }
        public INetworkProtocol Protocol { get; private set; }
        public ITranslator Translator { get; private set; }

        public Progress CurrentProgress { get; internal set; }

        public Update(TargetVersion targetVersion, ApplicationVersion applicationVersion, FirmwareStream firmwareStream,
                      NetworkFrames.IIspFramer framer, INetworkProtocol protocol, ITranslator translator)
        {
            ExpectedTargetVersion = targetVersion;
            ExpectedApplicationVersion = applicationVersion;
            FirmwareStream = firmwareStream;
            Framer = framer;
            Translator = translator;
            Protocol = protocol;

            // Built from the same firmware stream passed in, so CurrentProgress reports completion
            // of this update's stream.
            CurrentProgress = new Progress(FirmwareStream);
        }
    }
}

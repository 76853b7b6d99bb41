using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Tag.MultiIsoInterface.Elatec;
using Tag.MultiIsoInterface.ISO15693;
using Tag.MultiIsoInterface.Tag;
using Elronex.Extensions;

namespace Tag.MultiIsoInterface
{
    /// <summary>
    /// Reader identification and configuration, and writing with lock, for the TWN4 (simple
    /// protocol), in the manner of TWN3.
    /// </summary>
    public partial class TWN4
    {
        private const string GetVersionString = "0004";
        private const string SystemReset = "0001";
        private const byte MaxVersionLength = 30;

        /// <summary>
        /// The TWN4 keeps no device id as the MultiISO EEPROM does, so the id is empty.
        /// </summary>
        public byte[] GetDeviceId(ReaderType readerType)
        {
            return new byte[0];
        }

        public int GetReaderBaudRate(ReaderType readerType)
        {
            return mSerialPort.BaudRate;
        }

        /// <summary>
        /// The TWN4 has none of the TWN3 protocol switches, so every flag stays off.
        /// </summary>
        public ProtocolConfigurationMap GetProtocolConfiguration(ReaderType rt)
        {
            return new ProtocolConfigurationMap();
        }

        /// <summary>
        /// Only ISO15693 transponders are used through the TWN4.
        /// </summary>
        public TransponderMap GetSupportedTransponders(ReaderType rt)
        {
            return new TransponderMap { ISO15693 = true };
        }

        public void StartContinuousRead()
        {
        }

        public void StopContinuousRead()
        {
        }

        /// <summary>
        /// The TWN4 has no station id.
        /// </summary>
        public byte GetStationId()
        {
            return 0;
        }

        /// <summary>
        /// Reads the version string (e.g. "TWN4/B1.64/CCF1.47/PRS1.02"); the first "major.minor"
        /// in it is the firmware version.
        /// </summary>
        public ModuleInfo GetFirmwareVersion(byte[] deviceId)
        {
            var versionCommand = new VersionCommand();
            ExecuteCommand(versionCommand);

            var match = Regex.Match(versionCommand.Version, @"(\d+)\.(\d+)");
            if (!match.Success)
            {
                return new ModuleInfo(deviceId, 0, 0, ReaderType.Unknown);
            }

            return new ModuleInfo(deviceId, Convert.ToByte(match.Groups[1].Value), Convert.ToByte(match.Groups[2].Value), ReaderType.MultiISO);
        }

        /// <summary>
        /// Sends the system reset; the reader restarts without a reply.
        /// </summary>
        public void SoftReset()
        {
            try
            {
                mSerialPort.WriteLine(SystemReset);
            }
            catch
            {
                throw new Exceptions.CommunicationException("Communication error!");
            }
        }

        /// <summary>
        /// Writes the data from the first unlocked block on (zero-padded to the end of the tag),
        /// then locks the blocks that hold the data.
        /// </summary>
        public bool WriteAndLock(ITransponderInfo transponder, List<byte> data, bool optionSet)
        {
            int numBlocks = transponder.BlockCount;
            int blockSize = transponder.BlockSize;

            int firstUnlockedBlockIndex = FindFirstUnlockedBlockIndex(transponder);
            int remainingCapacity = blockSize * (numBlocks - firstUnlockedBlockIndex);
            if (firstUnlockedBlockIndex < 0 || data.Count > remainingCapacity)
            {
                throw new ArgumentException("Data Array Greater than Transponder Capacity");
            }

            var dataArray = new List<byte>(data);
            dataArray.AddRange(new byte[remainingCapacity - data.Count]);

            for (int blockNum = firstUnlockedBlockIndex; blockNum != numBlocks; blockNum++)
            {
                var bytes = dataArray.Skip((blockNum - firstUnlockedBlockIndex) * blockSize).Take(blockSize).ToArray();
                if (!WriteDataBlock(transponder.SerialNumber, blockNum, bytes, optionSet))
                {
                    return false;
                }
            }

            int numBlocksToLock = (int)Math.Ceiling((double)data.Count / blockSize);
            for (int blockNum = firstUnlockedBlockIndex; blockNum != firstUnlockedBlockIndex + numBlocksToLock; blockNum++)
            {
                var lockCommand = new LockBlockCommand(transponder.SerialNumber, blockNum, optionSet);
                ExecuteCommand(lockCommand);
                if (!lockCommand.IsLocked)
                {
                    return false;
                }
            }

            return true;
        }

        private class VersionCommand : IRfidCommand
        {
            public string CommandString => GetVersionString + MaxVersionLength.ToHex();

            public string Version { get; private set; }

            /// <summary>
            /// The reply is the text length, then the text.
            /// </summary>
            public void ParseResults(byte[] buffer, int startIndex)
            {
                int length = Math.Min(buffer[startIndex], buffer.Length - startIndex - 1);
                Version = Encoding.ASCII.GetString(buffer, startIndex + 1, length);
            }
        }

        private class LockBlockCommand : Generic15693Command
        {
            private const Byte OK_RESULT = 0x00;

            public LockBlockCommand(byte[] id, int blockNumber, bool optionSet) : base(0x22)
            {
                var data = new List<byte>(id);
                data.Reverse();
                data.Add((byte)(blockNumber & 0xFF));

                var option = optionSet ? TransponderRequestMode.OptionFlag.Reset : TransponderRequestMode.OptionFlag.Set;
                var transponderAccess = new ISO15693.TransponderAccess(data, ISO15693.TransponderCommand.LockBlock, TransponderRequestMode.AddressFlag.Set, option);

                Flags = transponderAccess.RequestModeValue;
                Data = data.ToArray();
            }

            public bool IsLocked { get; private set; }

            public override void ParseResults(byte[] buffer, int startIndex)
            {
                IsLocked = buffer[startIndex] == OK_RESULT && buffer.Length == 2;
            }
        }
    }
}

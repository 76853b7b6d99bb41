/*
 * Drives a reader over a serial line. Each operation builds a command object, and ExecuteCommand
 * sends its text as one line, reads one reply line and turns it into bytes. It then checks the
 * first byte as the reader's status and hands the rest to the command's ParseResults. Every public
 * method creates fresh command instances, whose result properties are read after the exchange. The
 * port is opened in the constructor and closed by Dispose, and all calls share it with no locking,
 * so exchanges must not overlap.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Tag.MultiIsoInterface.Elatec;
using Tag.MultiIsoInterface.Exceptions;
using Tag.MultiIsoInterface.ISO15693;
using Tag.MultiIsoInterface.Tag;
using Elronex.Extensions;

namespace Tag.MultiIsoInterface
{
    public partial class TWN4 : IRfidInterfaceBox, ICommandSet, IDisposable
    {
        #region constant

        /// <summary>
        /// Default line speed when a caller passes no baud rate; the other line settings are fixed
        /// at no parity, eight data bits and one stop bit.
        /// </summary>
        private const int BAUD_RATE = 9600;

        #endregion

        #region Constructor/ Destructor
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="portName">COM Port name</param>
        public TWN4(string portName, int baudRate = BAUD_RATE) : this(new SerialPortFactory(), portName, baudRate)
        {
        }

        /// <summary>
        /// Lets tests supply a factory that yields a substitute port; the public constructor passes
        /// a SerialPortFactory. The port is configured and opened here, so a successfully built
        /// instance is already connected.
        /// </summary>
        internal TWN4(ISerialPortFactory serialPortFactory, string portName, int baudRate = BAUD_RATE)
        {
            PortName = portName;
            mSerialPort = serialPortFactory.Create(PortName, baudRate, System.IO.Ports.Parity.None, 8, System.IO.Ports.StopBits.One);
            // Timeouts are in milliseconds: a reply line must arrive within one second, and
            // sending a command may take at most half a second.
            mSerialPort.ReadTimeout = 1000;
            mSerialPort.WriteTimeout = 500;
            // The exchange is line based on carriage return: WriteLine ends each command with it,
            // and ReadLine returns one reply when it arrives.
            mSerialPort.NewLine = "\r";
            mSerialPort.Handshake = System.IO.Ports.Handshake.XOnXOff;
            // Opening here means that a bad or busy port makes construction fail with a
            // CommunicationException.
            Connect();
        }

        #endregion

        #region Private Member Data

        /// <summary>
        /// The single channel for all exchanges; it is opened in the constructor and closed only
        /// through Dispose.
        /// </summary>
        private ISerialPort mSerialPort;

        #endregion

        #region Serial Port Data

        #region Private Connection Methods

        private void Connect()
        {
            try
            {
                mSerialPort.Open();
            }
            catch
            {
                // Every open failure is reported with the same message and without the underlying
                // exception.
                throw new Exceptions.CommunicationException("Error opening COM-Port!");
            }
        }

        private void Disconnect()
        {
            try
            {
                mSerialPort.Close();
            }
            catch (Exception e)
            {
                throw new Exceptions.CommunicationException("Error Closing Transponder Interface COM-Port!", e);
            }

        }

        /// <summary>
        /// Runs one request-reply exchange: send the command text, wait for one reply line, convert
        /// it to bytes, check byte 0 as the reader status, then let the command parse from index 1.
        /// For reply bytes {0x00, 0x01, 0x82, ...}, the status passes and SearchTagsCommand sees
        /// 0x01 at index 1.
        /// </summary>
        private void ExecuteCommand(IRfidCommand command)
        {
            try
            {
                // Execute Command
                var commandStr = command.CommandString;


                mSerialPort.WriteLine(commandStr);
                var responseStr = mSerialPort.ReadLine();

                // Reply bytes come from the ToBinary extension; an empty result means the reader
                // sent a blank line.
                var buffer = responseStr.ToBinary();

                if (buffer.Length == 0)
                {
                    throw new TransponderException(TransponderException.ErrorType.NoResponseFromTransponder);
                }

                // The status is checked before parsing, because ParseResults reads the reply as if
                // it were a successful one.
                ValidateCommandResult(buffer[0]);
                command.ParseResults(buffer, 1);
            }
            catch
            {
                // Every failure inside the exchange ends up here, including timeouts, the
                // empty-reply check, status errors and index errors during parsing. Callers see
                // each of them as a CommunicationException with this message and no inner
                // exception.
                throw new Exceptions.CommunicationException("Communication error!");
            }
        }

        #endregion

        #region Private Command Data

        #region Private Data

        /// <summary>
        /// Contract between ExecuteCommand and each command class: the command supplies the exact
        /// text line to send and reads its own results out of the reply bytes.
        /// </summary>
        internal interface IRfidCommand
        {
            string CommandString { get; }

            /// <summary>
            /// startIndex is the first byte after the reader status byte; implementations store
            /// what they find in their own properties for the caller to read afterwards.
            /// </summary>
            void ParseResults(byte[] buffer, int startIndex);
        }

        /// <summary>
        /// Unknown, the default value, is what WriteStatus holds before any reply is parsed.
        /// </summary>
        private enum WriteResults
        {
            Unknown,
            Passed,
            Failed
        }

        #endregion

        #region Command Responses

        /// <summary>
        /// Reader status codes that ValidateCommandResult compares with the first reply byte; only
        /// Ok lets parsing go on without an exception.
        /// </summary>
        private const byte CommandResponse_Ok = 0x00;
        private const byte CommandResponse_UnknownFunction = 0x01;
        private const byte CommandResponse_MissingParameter = 0x02;
        private const byte CommandResponse_UnusedParameter = 0x03;
        private const byte CommandResponse_InvalidFunction = 0x04;
        private const byte CommandResponse_ParserError = 0x05;

        #endregion

        #region LED Control

        private const string ConfigureLed = "0400";
        /// <summary>
        /// Values are written as two hex digits at the end of the LED command text; Both equals Red
        /// | Green (0x01 | 0x02).
        /// </summary>
        public enum LedColors
        {
            Red = 0x01,
            Green = 0x02,
            Both = 0x03
        };

        /// <summary>
        /// Sends a fixed five-byte request naming one GPIO; SwitchLed runs it before any LED
        /// switching, and the reply carries nothing beyond the status byte.
        /// </summary>
        private class GpioConfigureCommand : IRfidCommand
        {
            private readonly byte GPIO;

            public GpioConfigureCommand(byte GPIO)
            {
                this.GPIO = GPIO;
            }

            #region Implementation of IRfidCommand

            public string CommandString
            {
                get
                {
                    var command = new byte[] { 0x04, 0x00, GPIO, 0x00, 0x00 };
                    // Any spaces in the hex text are removed so the line is one unbroken string;
                    // GPIO 0x01 gives the bytes 04 00 01 00 00.
                    return command.ToHex().Replace(" ", string.Empty);
                }
            }

            public void ParseResults(byte[] buffer, int startIndex)
            {

            }

            #endregion
        }

        /// <summary>
        /// Command prefixes for LED control; the two-digit color code is appended to TurnOnLed or
        /// TurnOffLed.
        /// </summary>
        private const string TurnOnLed = "0402";
        private const string TurnOffLed = "0403";
        private const string BlinkLed = "0405";

        /// <summary>
        /// Builds the on or off LED request for the given colors; nothing is parsed from the reply.
        /// </summary>
        private class SwitchLedCommand : IRfidCommand
        {
            private readonly bool switchOn;
            private readonly LedColors ledColors;

            public SwitchLedCommand(bool switchOn, LedColors ledColors)
            {
                this.switchOn = switchOn;
                this.ledColors = ledColors;
            }

            #region Implementation of IRfidCommand

            public string CommandString
            {
                get
                {
                    // Example: switchOn true with LedColors.Red gives "0402" + "01" = "040201";
                    // off with Both gives "040303".
                    var result = (switchOn ? TurnOnLed : TurnOffLed) + ((int)ledColors).ToString("X2");
                    return result;
                }
            }

            public void ParseResults(byte[] buffer, int startIndex)
            {
            }

            #endregion
        }

        #endregion

        #region Search For Tags

        /// <summary>
        /// Class that encapsulates the Sarch Tags Command
        /// </summary>
        private class SearchTagsCommand : IRfidCommand
        {
            #region private constants

            /// <summary>
            /// Value in the first parsed byte that means a tag was found; any other value is
            /// treated as no tag.
            /// </summary>
            private const Byte TAG_FOUND_RESULT = 0x01;

            #endregion

            #region Command Strings

            /// <summary>
            /// Sent verbatim; the reply layout parsed below depends on it.
            /// </summary>
            private const string SearchTags16ByteId = "050010";

            #endregion

            #region IRfidCommand Implementation

            public string CommandString => SearchTags16ByteId;

            /// <summary>
            /// Only the listed values have names; any other type byte from the reader is still cast
            /// into this enum unchanged.
            /// </summary>
            public enum TagTypes : byte
            {
                Unknown = 0x00,
                Iso15693 = 0x82
            }

            public bool HasTag { get; private set; }

            public byte[] Id { get; private set; }


            public TagTypes TagType { get; private set; }

            /// <summary>
            /// Reply layout after the status byte: found flag, tag type, one byte that is read but
            /// not used, ID length, then that many ID bytes in reader order. With startIndex 1 and
            /// a length of 8, Id is taken from buffer[5] through buffer[12].
            /// </summary>
            public void ParseResults(byte[] buffer, int startIndex)
            {
                if (buffer[startIndex] == TAG_FOUND_RESULT)
                {
                    HasTag = true;

                    TagType = (TagTypes)buffer[startIndex + 1];

                    var unknown1 = buffer[startIndex + 2];

                    var idLength = buffer[startIndex + 3];

                    // A length byte larger than the rest of the reply makes the copy below throw
                    // an IndexOutOfRangeException, which ExecuteCommand reports as a communication
                    // error.
                    Id = new byte[idLength];

                    for (int i = 0; i < idLength; i++)
                    {
                        Id[i] = buffer[startIndex + 4 + i];
                    }
                }
                else
                {
                    // With no tag, Id becomes an empty array rather than null, and TagType keeps
                    // its previous value, which is Unknown on a new instance.
                    HasTag = false;

                    Id = new byte[] { };
                }
            }

            #endregion
        }

        /// <summary>
        /// Base for the ISO 15693 requests. Subclasses set Flags from TransponderAccess and Data
        /// from the reversed UID plus their parameters, and this class frames them into the command
        /// line.
        /// </summary>
        private abstract class Generic15693Command : IRfidCommand
        {
            protected byte Flags { get; set; }
            protected byte[] Data { get; set; }
            /// <summary>
            /// Request code passed by each subclass constructor and written into the frame after
            /// the flags.
            /// </summary>
            protected byte Command { get; set; }

            protected Generic15693Command(byte command)
            {
                Command = command;
            }

            #region Implementation of IRfidCommand

            /// <summary>
            /// Frame: "0D00", flags, command, data length as two hex digits, data bytes, then "FF".
            /// For 9 data bytes the length field is "09"; Data must be non-null, and every subclass
            /// constructor assigns it.
            /// </summary>
            public virtual string CommandString
            {
                get
                {
                    var result = "0D00"
                                 + Flags.ToHex()
                                 + Command.ToHex()
                                 + Data.Length.ToString("X2")
                                 + Data.ToHex()
                                 + "FF";
                    return result;
                }
            }

            public abstract void ParseResults(byte[] buffer, int startIndex);

            #endregion
        }

        #endregion

        #region Reading and Writing Blocks

        #region Support Class

        /// <summary>
        /// Reads one block from a tag, optionally addressed by UID, and returns the block bytes in
        /// the reverse of the order in which they arrive in the reply.
        /// </summary>
        private class ReadBlockCommand : Generic15693Command
        {
            /// <summary>
            /// Tag-level success marker in the first parsed byte, separate from the reader status
            /// that ExecuteCommand checks.
            /// </summary>
            private const Byte OK_RESULT = 0x01;

            /// <summary>
            /// Length of the ReadData array, fixed before the reply is seen.
            /// </summary>
            private readonly int mBlockSize;

            /// <summary>
            /// Addressed mode requires a UID; unaddressed mode still includes a UID if one is
            /// given.
            /// </summary>
            public ReadBlockCommand(bool addressed, byte[] id, int blockNumber, int blockSize) : base(0x20)
            {
                mBlockSize = blockSize;

                var addressFlag = TransponderRequestMode.AddressFlag.Reset;

                if (addressed)
                {
                    addressFlag = TransponderRequestMode.AddressFlag.Set;
                    if (id == null || id.Length == 0)
                        throw new ArgumentNullException("serialNumber", @"Addressed Mode: Transponder Serial Number cannot be NULL.");
                }

                var data = new List<byte>();

                if (id != null)
                {
                    data.AddRange(id);
                    // Reverses the whole list, which holds only the UID at this point, so a UID
                    // {A,B,C} is sent as C,B,A followed by the block number.
                    data.Reverse();
                }

                // Only the low byte of the block number is sent: block 260 becomes 0x04.
                data.Add((byte)(blockNumber & 0xFF));

                // Flags come from TransponderAccess, built with the read request, the chosen
                // address flag and a reset option flag.
                var transponderAccess = new ISO15693.TransponderAccess(data, ISO15693.TransponderCommand.ReadSingleBlock, addressFlag, TransponderRequestMode.OptionFlag.Reset);

                Flags = transponderAccess.RequestModeValue;

                Data = data.ToArray();
            }

            public bool HasData { get; private set; }

            public byte[] ReadData { get; private set; }

            /// <summary>
            /// Layout after the reader status: success marker, byte count, then that many data
            /// bytes. Bytes are copied in reverse: with startIndex 1 and a count of 4,
            /// ReadData[0..3] come from buffer[6], [5], [4] and [3].
            /// </summary>
            public override void ParseResults(byte[] buffer, int startIndex)
            {
                // Allocated before the check, so ReadData is never null after parsing, even when
                // HasData is false.
                ReadData = new byte[mBlockSize];

                if (buffer[startIndex] == OK_RESULT && buffer.Length >= startIndex + 4)
                {
                    var size = buffer[startIndex + 1];

                    for (var i = 0; i < size; i++)
                    {
                        ReadData[i] = buffer[startIndex + 1 + size - i];
                    }
                    HasData = true;
                }
                else
                {
                    HasData = false;
                }
            }

        }

        /// <summary>
        /// Writes one block, reversing the UID and block bytes the same way ReadBlockCommand
        /// reverses them when reading, so data written here reads back in the caller's order.
        /// </summary>
        private class WriteBlockCommand : Generic15693Command
        {

            /// <summary>
            /// Here the tag success marker is zero, whereas the reading commands expect 0x01.
            /// </summary>
            private const Byte OK_RESULT = 0x00;

            public WriteBlockCommand(bool addressed, byte[] id, int blockNumber, byte[] blockData, bool optionSet) : base(0x21)
            {
                var addressFlag = TransponderRequestMode.AddressFlag.Reset;

                if (addressed)
                {
                    addressFlag = TransponderRequestMode.AddressFlag.Set;
                    if (id == null || id.Length == 0)
                        throw new ArgumentNullException("serialNumber", @"Addressed Mode: Transponder Serial Number cannot be NULL.");
                }

                // Option Flag
                var option = optionSet ? TransponderRequestMode.OptionFlag.Reset : TransponderRequestMode.OptionFlag.Set;

                var data = new List<byte>();

                if (id != null)
                {
                    data.AddRange(id);
                    data.Reverse();
                }

                data.Add((byte)(blockNumber & 0xFF));

                // Block bytes go in reverse: {1,2,3,4} is sent as 4,3,2,1 after the block number.
                for (var i = blockData.Length - 1; i >= 0; i--)
                {
                    data.Add(blockData[i]);
                }

                var transponderAccess = new ISO15693.TransponderAccess(data, ISO15693.TransponderCommand.WriteSingleBlock, addressFlag, option);

                Flags = transponderAccess.RequestModeValue;

                Data = data.ToArray();
            }

            /// <summary>
            /// Parsing always replaces Unknown with Failed or Passed.
            /// </summary>
            public WriteResults WriteStatus { get; private set; }

            public override void ParseResults(byte[] buffer, int startIndex)
            {
                // Passed needs the success marker and a reply of exactly two bytes, the reader
                // status plus that marker; any extra byte counts as a failure.
                WriteStatus = WriteResults.Failed;

                // The Write Command is Valid
                if (buffer[startIndex] == OK_RESULT && buffer.Length == 2)
                {
                    WriteStatus = WriteResults.Passed;
                }
            }
        }

        #endregion

        #region Lock Blocks

        /// <summary>
        /// Asks a tag, always in addressed mode, whether a block is locked by sending a read
        /// request with the option flag set, then reads the lock state from the reply.
        /// </summary>
        private class CheckIfBlockLockedCommand : Generic15693Command
        {
            private const Byte OK_RESULT = 0x01;

            public CheckIfBlockLockedCommand(byte[] id, int blockNumber, int blockSize) : base(0x20)
            {
                // A UID is mandatory because this request is always addressed.
                if (id == null || id.Length == 0)
                    throw new ArgumentNullException("serialNumber", @"Addressed Mode: Transponder Serial Number cannot be NULL.");

                var data = new List<byte>();
                data.AddRange(id);
                data.Reverse();

                data.Add((byte)(blockNumber & 0xFF));

                var transponderAccess = new ISO15693.TransponderAccess(data, ISO15693.TransponderCommand.ReadSingleBlock, TransponderRequestMode.AddressFlag.Set, TransponderRequestMode.OptionFlag.Set);

                Flags = transponderAccess.RequestModeValue;

                Data = data.ToArray();


            }

            public bool IsLocked { get; private set; }

            /// <summary>
            /// Checks in order that the reply has at least three bytes, that the tag success marker
            /// is present and that the stated byte count fits in the reply; any failed check
            /// throws. The byte after the count then decides: zero means unlocked, any other value
            /// locked.
            /// </summary>
            public override void ParseResults(byte[] buffer, int startIndex)
            {
                if (buffer.Length < 3)
                {
                    throw new TransponderException(TransponderException.ErrorType.GeneralFailure);
                }

                if (buffer[startIndex] != OK_RESULT)
                {
                    throw new TransponderException(TransponderException.ErrorType.GeneralFailure);
                }

                // Verify the number of bytes returned
                if (buffer[startIndex + 1] > (buffer.Length - 3))
                {
                    throw new TransponderException(TransponderException.ErrorType.GeneralFailure);
                }

                var res = buffer[startIndex + 2];

                IsLocked = res != 0;
            }
        }

        #endregion

        #endregion

        #region ISO15693 Command Support

        /// <summary>
        /// Writes the DSFID byte to a tag, addressed or not; its frame ends in "20" instead of the
        /// base class's "FF".
        /// </summary>
        private class WriteDfsidCommand : Generic15693Command
        {
            private const Byte OK_RESULT = 0x00;

            public WriteDfsidCommand(bool addressed, byte[] uid, byte DSFID) : base(0x29)
            {
                var addressFlag = TransponderRequestMode.AddressFlag.Reset;
                if (addressed)
                {
                    addressFlag = TransponderRequestMode.AddressFlag.Set;

                    if (uid == null || uid.Length == 0)
                        throw new ArgumentNullException("serialNumber", @"Addressed Mode: Transponder Serial Number cannot be NULL.");
                }
                // The option flag is always reset for this request.
                var option = TransponderRequestMode.OptionFlag.Reset;

                var data = new List<Byte>();
                if (uid != null)
                {
                    data.AddRange(uid);
                    data.Reverse();
                }

                // Data is the reversed UID, if any, followed by the single DSFID byte.
                data.Add(DSFID);
                var transponderAccess = new ISO15693.TransponderAccess(data, ISO15693.TransponderCommand.WriteDsfId, addressFlag, option);
                Flags = transponderAccess.RequestModeValue;
                Data = data.ToArray();
            }

            public override string CommandString
            {
                get
                {
                    var result = "0D00"
                                 + Flags.ToHex()
                                 + Command.ToHex()
                                 + Data.Length.ToString("X2")
                                 + Data.ToHex()
                                 + "20";
                    return result;
                }
            }

            public bool IsSuccessful { get; private set; }

            /// <summary>
            /// Guards the read of the marker; success then requires the zero marker and a reply of
            /// exactly two bytes.
            /// </summary>
            public override void ParseResults(byte[] buffer, int startIndex)
            {
                if (buffer.Length < startIndex + 1)
                {
                    throw new IndexOutOfRangeException("Index out of Range!");
                }

                IsSuccessful = ((buffer[startIndex] == OK_RESULT) && (buffer.Length == 2));
            }
        }

        /// <summary>
        /// Requests system information and extracts only the DSFID byte from the reply.
        /// </summary>
        private class GetSystemInformationCommand : Generic15693Command
        {
            private const Byte OK_RESULT = 0x01;

            public GetSystemInformationCommand(bool addressed, byte[] id) : base(0x2B)
            {
                var addressFlag = TransponderRequestMode.AddressFlag.Reset;

                if (addressed)
                {
                    addressFlag = TransponderRequestMode.AddressFlag.Set;

                    if (id == null || id.Length == 0)
                        throw new ArgumentNullException("serialNumber", @"Addressed Mode: Transponder Serial Number cannot be NULL.");
                }

                var data = new List<byte>();

                if (id != null)
                {
                    data.AddRange(id);
                    data.Reverse();
                }
                // Unaddressed requests carry an empty data field, which gives a length field of
                // "00".
                var transponderAccess = new ISO15693.TransponderAccess(data, ISO15693.TransponderCommand.GetSystemInfo, addressFlag, TransponderRequestMode.OptionFlag.Reset);
                Flags = transponderAccess.RequestModeValue;

                // In unaddressed mode no ID is added, so Data is empty but never null.
                Data = data.ToArray();
            }

            public bool HasDsfId { get; private set; }
            public byte DsfId { get; private set; }

            /// <summary>
            /// Accepts only a reply with the 0x01 marker and at least 16 bytes counted from
            /// startIndex. The DSFID is taken 11 bytes after the marker, for example buffer[12]
            /// when startIndex is 1.
            /// </summary>
            public override void ParseResults(byte[] buffer, int startIndex)
            {
                if (buffer[startIndex] == OK_RESULT && buffer.Length >= startIndex + 16)
                {
                    DsfId = buffer[startIndex + 11];
                    HasDsfId = true;
                }
                else
                {
                    HasDsfId = false;
                }
            }
        }

        #endregion

        #region Command Results

        /// <summary>
        /// Validates the Command Results
        /// </summary>
        /// <param name="result">The Command Result</param>
        private void ValidateCommandResult(byte result)
        {
            // Codes 1 to 5 throw with an error type; Ok and any value not listed return normally,
            // so parsing goes on.
            switch (result)
            {
                case CommandResponse_Ok:
                    // Normal Return!  Do Nothing
                    break;
                case CommandResponse_InvalidFunction:
                    throw new TransponderException(TransponderException.ErrorType.GeneralFailure);
                case CommandResponse_MissingParameter:
                    throw new TransponderException(TransponderException.ErrorType.ParameterOutOfRange);
                case CommandResponse_ParserError:
                    throw new TransponderException(TransponderException.ErrorType.InvalidBlockFormat);
                case CommandResponse_UnknownFunction:
                    throw new TransponderException(TransponderException.ErrorType.GeneralFailure);
                case CommandResponse_UnusedParameter:
                    throw new TransponderException(TransponderException.ErrorType.ParameterOutOfRange);
            }
        }

        #endregion


        #endregion

        #endregion

        #region IRfidInterfaceBox Implementation

        public int PortNumber { get; private set; }

        /// <summary>
        /// Stored from the constructor argument and fixed afterwards.
        /// </summary>
        public string PortName { get; private set; }

        #region Connectivity
        /// <summary>
        /// Reads the port state directly; it becomes false once Dispose has closed the port.
        /// </summary>
        public bool IsConnected => mSerialPort.IsOpen;

        #endregion

        #region Manage Transponders
        /// <summary>
        /// Searches for a tag and wraps its ID in a Transponder, which derives the type and block
        /// count from that ID.
        /// </summary>
        public ITransponderInfo SelectTransponder()
        {
            var searchCommand = new SearchTagsCommand();
            ExecuteCommand(searchCommand);

            if (searchCommand.HasTag)
            {
                return new Transponder(searchCommand.Id);
            }

            // Reached when the reader answers but reports no tag. It is thrown outside
            // ExecuteCommand, so it arrives as a TransponderException rather than a
            // CommunicationException.
            throw new TransponderException(TransponderException.ErrorType.NoResponseFromTransponder);
        }

        /// <summary>
        /// Sequence: configure GPIO 1 and 2, turn both LEDs off when switching on, then turn red on
        /// or off. Green is only ever switched off here.
        /// </summary>
        public void SwitchLed(bool switchOn)
        {
            const byte GPIO_RED = 0x01;
            const byte GPIO_GREEN = 0x02;

            var gpioConfigureRedCommand = new GpioConfigureCommand(GPIO_RED);
            ExecuteCommand(gpioConfigureRedCommand);


            var gpioConfigureGreenCommand = new GpioConfigureCommand(GPIO_GREEN);
            ExecuteCommand(gpioConfigureGreenCommand);

            if (switchOn)
            {
                var offCmd = new SwitchLedCommand(false, LedColors.Both);
                ExecuteCommand(offCmd);
            }

            var switchLedCommand = new SwitchLedCommand(switchOn, LedColors.Red);
            ExecuteCommand(switchLedCommand);
        }

        /// <summary>
        /// Addressed variant; serialNumber must be non-empty, or the command constructor throws
        /// ArgumentNullException before anything is sent.
        /// </summary>
        public byte ReadDsfId(byte[] serialNumber)
        {
            var getSystemInformationCommand = new GetSystemInformationCommand(true, serialNumber);
            ExecuteCommand(getSystemInformationCommand);

            if (getSystemInformationCommand.HasDsfId)
            {
                return getSystemInformationCommand.DsfId;
            }

            throw new TransponderException(TransponderException.ErrorType.NoResponseFromTransponder);
        }

        /// <summary>
        /// Unaddressed variant, with no UID in the request.
        /// </summary>
        public byte ReadDsfId()
        {
            var getSystemInformationCommand = new GetSystemInformationCommand(false, null);
            ExecuteCommand(getSystemInformationCommand);

            if (getSystemInformationCommand.HasDsfId)
            {
                return getSystemInformationCommand.DsfId;
            }

            throw new TransponderException(TransponderException.ErrorType.NoResponseFromTransponder);
        }

        /// <summary>
        /// Reads blocks 0 to BlockCount - 1 with one exchange each and joins them, so a tag with 28
        /// blocks of 4 bytes yields 112 bytes. The first block that fails aborts the whole read
        /// with an exception.
        /// </summary>
        public List<byte> Read(ITransponderInfo transponder)
        {
            var serialNumber = transponder.SerialNumber;
            var blockCount = transponder.BlockCount;

            var data = new List<byte>();

            for (var index = 0; index != blockCount; index++)
            {
                data.AddRange(ReadDataBlock(serialNumber, index, transponder.BlockSize));
            }

            return data;
        }


        /// <summary>
        /// Pads data with zeros to full capacity and writes every block from 0, so every byte
        /// beyond data is overwritten with zero. It stops at the first block whose write is not
        /// confirmed and returns false, and the blocks before it stay written.
        /// </summary>
        public bool Write(ITransponderInfo transponder, List<byte> data, bool optionSet)
        {
            var blockCount = transponder.BlockCount;
            var blockSize = transponder.BlockSize;
            var maxSize = blockSize * blockCount;
            // Capacity check: with 28 blocks of 4 bytes, up to 112 bytes are accepted and 113
            // bytes throw.
            if ((data.Count) > maxSize)
                throw new ArgumentException("Data Array Greater than Transponder Capacity");


            var writedData = new List<byte>(blockCount * blockSize);

            writedData.AddRange(data);

            for (var j = data.Count; j != maxSize; j++)
                writedData.Add(0);




            var startIdx = 0;
            // Block i takes bytes startIdx to startIdx + blockSize - 1; block 2 of 4-byte blocks
            // takes bytes 8 to 11.
            for (var i = 0; i != blockCount; i++)
            {
                var blockData = new byte[blockSize];
                for (var j = 0; j != blockData.Length; j++)
                    blockData[j] = (byte) writedData[startIdx + j];
          

                var writeResults = WriteDataBlock(transponder.SerialNumber, i, blockData, optionSet);
                if (!writeResults)
                    return false;
                startIdx += blockSize;
            }//for

            return true;
        }

        /// <summary>
        /// Counts the bytes from the first unlocked block to the end: with 28 blocks of 4 bytes and
        /// blocks 0 to 2 locked, the result is 112 - 3*4 = 100. Zero means every block is locked.
        /// </summary>
        public int GetAvailableBytes(ITransponderInfo transponder)
        {

            var blockCount = transponder.BlockCount;
            var blockSize = transponder.BlockSize;
            var maxSize = blockSize * blockCount;
            var firstUnlockedBlockIndex = FindFirstUnlockedBlockIndex(transponder);

            if (-1 == firstUnlockedBlockIndex) return 0;

            return maxSize - (blockSize * firstUnlockedBlockIndex);
        }

        /// <summary>
        /// writes after existing writedata 
        /// </summary>
        /// <param name="transponder"></param>
        /// <param name="data"></param>
        /// <param name="optionSet"></param>
        /// <returns></returns>
        public bool WriteAfterLockedBlocks(ITransponderInfo transponder, List<byte> data, bool optionSet)
        {
            // Works like Write but starts at the first unlocked block and pads only the space that
            // remains. With 28 blocks of 4 bytes and block 3 as the first unlocked one, 100 bytes
            // are available and the data fills blocks 3 to 27.
            var blockCount = transponder.BlockCount;
            var blockSize = transponder.BlockSize;
            var maxSize = blockSize * blockCount;

            var firstUnlockedBlockIndex = FindFirstUnlockedBlockIndex(transponder);

            var availableBytes = firstUnlockedBlockIndex != -1 ? maxSize - (blockSize * firstUnlockedBlockIndex) : 0;

            if ((data.Count) > availableBytes)
                throw new ArgumentException("Data Array Greater than Transponder Capacity");


            var writedData = new List<byte>(availableBytes);

            writedData.AddRange(data);

            for (int j = data.Count; j != availableBytes; j++)
                writedData.Add(0);


            // startIdx indexes the padded buffer while i indexes tag blocks, so byte 0 of the
            // buffer goes into the first unlocked block.
            int startIdx = 0;

            for (int i = firstUnlockedBlockIndex; i != blockCount; i++)
            {


                byte[] blockData = new byte[blockSize];
                for (int j = 0; j != blockData.Length; j++)
                    blockData[j] = (byte)writedData[(startIdx + j)];

                var writeResults = WriteDataBlock(transponder.SerialNumber, i, blockData, optionSet);
                if (!writeResults)
                    return false;
                startIdx += blockSize;




            }//for

            return true;
        }

        #endregion

        #region Reading/ Writing Transponder Blocks

        /// <summary>
        /// Always addressed, so id must be a non-empty UID; the returned array is blockSize bytes
        /// long.
        /// </summary>
        private byte[] ReadDataBlock(byte[] id, int blockIndex, int blockSize)
        {
            var readBlockCommand = new ReadBlockCommand(true, id, blockIndex, blockSize);
            ExecuteCommand(readBlockCommand);
            if (!readBlockCommand.HasData)
                throw new TransponderException(TransponderException.ErrorType.NoResponseFromTransponder, "Transponder returned null data while reading");
            return readBlockCommand.ReadData;
        }

        /// <summary>
        /// Writes one block in addressed mode; a parsed Failed status becomes false.
        /// </summary>
        private bool WriteDataBlock(byte[] id, int blockIndex, byte[] data, bool optionSet)
        {
            var writeBlockCommand = new WriteBlockCommand(true, id, blockIndex, data, optionSet);
            ExecuteCommand(writeBlockCommand);
            if (writeBlockCommand.WriteStatus == WriteResults.Failed)
                return false;
            if (writeBlockCommand.WriteStatus == WriteResults.Unknown)
            {
                var result = ReadDataBlock(id, blockIndex, data.Length);
                return !data.Where((t, temp) => !(result[temp] == t)).Any();
            }

            return true;
        }

        #endregion

        #region Locking Blocks

        /// <summary>
        /// Probes blocks from 0 upward with one lock-check exchange each and stops at the first
        /// unlocked block, returning its index, or -1 when every block reports locked. Blocks after
        /// the first unlocked one are not checked.
        /// </summary>
        private int FindFirstUnlockedBlockIndex(ITransponderInfo transponder)
        {
            var blockCount = transponder.BlockCount;

            var firstUnlockedBlockIndex = -1;

            for (var index = 0; index != blockCount; index++)
            {
                var checkCommand = new CheckIfBlockLockedCommand(transponder.SerialNumber, index, transponder.BlockSize);
                ExecuteCommand(checkCommand);
                if (!checkCommand.IsLocked)
                {
                    firstUnlockedBlockIndex = index;
                    break;
                }
            }

            return firstUnlockedBlockIndex;
        }
        #endregion

    #region Read Write DFSID

        /// <summary>
        /// Returns the command's own success result; reader-level errors still surface as a
        /// CommunicationException from ExecuteCommand.
        /// </summary>
        public bool WriteDsfId(bool addressed, bool blocking, byte[] serialNumber, byte dsfId)
        {
            var writeDfsidCommand = new WriteDfsidCommand(addressed, serialNumber, dsfId);
            ExecuteCommand(writeDfsidCommand);
            return writeDfsidCommand.IsSuccessful;
        }

    #endregion




    #endregion

    #region IDisposable Implementation

    /// <summary>
    /// Closes the port if it is open; a port that is already closed is left alone, so further calls
    /// do nothing more.
    /// </summary>
    public void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // A failure while closing is rethrown as a CommunicationException that carries the
                // original exception.
                if (IsConnected)
                    Disconnect();
            }
        }

        #endregion
    }
}

/*
 * Drives a reader module over a serial line using short ASCII commands. Most operations build a
 * command string, often with hex-formatted addresses and values, and pass it to DoTransmitReceive.
 * That method clears pending input, writes the command and reads back one CRLF-terminated line.
 * ValidateResponse then turns single-letter error replies into a TransponderException before the
 * reply is parsed or compared with the expected echo. Derived classes must call Connect before
 * sending commands, and Dispose closes the port if it is still open.
 */
using System;
using System.IO.Ports;
using System.Threading;
using Elronex.Extensions;
using Tag.MultiIsoInterface.Elatec;
using Tag.MultiIsoInterface.Exceptions;

namespace Tag.MultiIsoInterface
{
    public abstract class CommandSet : ICommandSet, IDisposable
    {
        /// <summary>
        /// The one port all I/O goes through; it is created in the constructor and never replaced,
        /// and opening and closing are left to Connect and Disconnect.
        /// </summary>
        private readonly SerialPort serialPort;

        /// <summary>
        /// Builds the port name by prefixing the number, so 3 becomes "Com3"; only this constructor
        /// sets PortNumber, and the string overload leaves it at 0.
        /// </summary>
        protected CommandSet(int portNumber, int baudRate)
            : this("Com" + portNumber, baudRate)
        {
            PortNumber = portNumber;
        }

        protected CommandSet(string portName, int baudRate)
        {
            // The port is configured here but not opened. NewLine "\r\n" is the terminator
            // ReadLine waits for, and ReadTimeout of 1000 ms bounds how long DoTransmitReceive
            // blocks on a silent module.
            serialPort = new SerialPort(portName, baudRate, Parity.None, 8, StopBits.One)
            {
                ReadTimeout = 1000,
                WriteTimeout = 500,
                NewLine = "\r\n",
                Handshake = Handshake.XOnXOff
            };

            PortName = portName;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only the disposing path does work; Disconnect can still throw CommunicationException
        /// from here if Close fails.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
                if (IsConnected)
                    Disconnect();
        }

        public int PortNumber { get; private set; }
        public string PortName { get; private set; }

        /// <summary>
        /// Any failure from Open surfaces as a CommunicationException without an inner exception,
        /// whereas Disconnect keeps the original as the inner exception.
        /// </summary>
        protected void Connect()
        {
            try
            {
                serialPort.Open();
            }
            catch
            {
                throw new CommunicationException("Error opening COM-Port!");
            }
        }

        protected void Disconnect()
        {
            try
            {
                serialPort.Close();
            }
            catch (Exception exception)
            {
                throw new CommunicationException("Error Closing Transponder Interface COM-Port!", exception);
            }
        }

        public bool IsConnected
        {
            get
            {
                return serialPort.IsOpen;
            }
        }

        /// <summary>
        /// Sends "." and reads one line, but the reply is neither validated nor returned;
        /// StopContinuousRead sends the same character to leave this mode.
        /// </summary>
        public void StartContinuousRead()
        {
            DoTransmitReceive(".");
        }

        protected byte[] Select()
        {
            // The validated reply text is converted with ToBinary from the extensions library
            // before being returned.
            var response = DoTransmitReceive("s");
            ValidateResponse(response);

            return response.ToBinary();
        }

        public byte GetStationId()
        {
            var response = DoTransmitReceive("g");
            ValidateResponse(response);

            // The reply is parsed as hex, so "1F" gives 31; a reply with more than two significant
            // hex digits makes Convert throw OverflowException.
            return Convert.ToByte(response, 16);
        }

        public ModuleInfo GetFirmwareVersion(byte[] deviceId)
        {
            // The reply is expected as a type word, a space and a dotted version: "Mifare 2.5"
            // gives Mifare, major 2, minor 5. The version parts are parsed as decimal, and a reply
            // without a space or a dot throws IndexOutOfRangeException.
            var response = DoTransmitReceive("v");
            ValidateResponse(response);
            var strings = response.Split(' ');
            var moduleType = ReaderType.Unknown;
            if (strings[0] == "MultiISO")
                moduleType = ReaderType.MultiISO;
            else if (strings[0] == "Mifare")
                moduleType = ReaderType.Mifare;
            var version = strings[1].Split('.');
            var firmwareVersionMajor = Convert.ToByte(version[0]);
            var firmwareVersionMinor = Convert.ToByte(version[1]);

            // deviceId is not sent to the module; it is only passed through into the returned
            // ModuleInfo.
            return new ModuleInfo(deviceId, firmwareVersionMajor, firmwareVersionMinor, moduleType);
        }

        public void SoftReset()
        {
            try
            {
                // Stale input is dropped before the reset command, and no reply line is read
                // afterwards.
                serialPort.DiscardInBuffer();
                serialPort.Write("x");
            }
            catch
            {
                throw new CommunicationException("Communication error!");
            }
        }

        public void StopContinuousRead()
        {
            try
            {
                // After stopping, the half-second wait lets trailing continuous-read output arrive
                // so it can be discarded; otherwise it could be read as the reply to the next
                // command.
                serialPort.Write(".");
                Thread.Sleep(500);
                serialPort.DiscardInBuffer();
            }
            catch
            {
                throw new CommunicationException("Communication error with module");
            }
        }

        protected void Cancel()
        {
            // A single space is sent as the command, and only a single-letter error reply causes
            // an exception.
            var response = DoTransmitReceive(" ");
            ValidateResponse(response);
        }

        protected LogicalState GetGPIO(GPIO ioPin)
        {
            var transmitBuffer = "ir"; //Get

            // Each pin maps to a two-digit index appended to "ir", so GPIO3 sends "ir03".
            switch (ioPin)
            {
                case GPIO.GPIO0:
                    transmitBuffer += "00";
                    break;
                case GPIO.GPIO1:
                    transmitBuffer += "01";
                    break;
                case GPIO.GPIO2:
                    transmitBuffer += "02";
                    break;
                case GPIO.GPIO3:
                    transmitBuffer += "03";
                    break;
            }

            var response = DoTransmitReceive(transmitBuffer);
            ValidateResponse(response);

            // Only an exact "01" reply counts as High; every other reply that passed validation
            // reads as Low.
            return response == "01" ? LogicalState.High : LogicalState.Low;
        }

        protected LogicalState SetGPIO(GPIO ioPin, LogicalState logicalState)
        {
            var transmitBuffer = "iw"; //Set

            switch (ioPin)
            {
                case GPIO.GPIO0:
                    transmitBuffer += "00";
                    break;
                case GPIO.GPIO1:
                    transmitBuffer += "01";
                    break;
                case GPIO.GPIO2:
                    transmitBuffer += "02";
                    break;
                case GPIO.GPIO3:
                    transmitBuffer += "03";
                    break;
            }

            // The requested level is appended after the pin index, so GPIO2 set High sends
            // "iw0201"; the returned state is read from the module's reply, not from the argument.
            transmitBuffer += logicalState == LogicalState.Low ? "00" : "01";
            var response = DoTransmitReceive(transmitBuffer);
            ValidateResponse(response);

            return response == "01" ? LogicalState.High : LogicalState.Low;
        }

        protected bool WriteValueBlock(byte blockAddress, uint value)
        {
            const string transmitBuffer = "wv"; //write value block
            
            // Block 4 with value 100 sends "wv04" followed by "00000064". The write counts as
            // successful when the reply echoes those eight hex digits.
            var transmitMessage = transmitBuffer + blockAddress.ToString("X2") + value.ToString("X8");

            var response = DoTransmitReceive(transmitMessage);
            ValidateResponse(response);

            return response == value.ToString("X8");
        }

        protected uint CreditValueBlock(byte blockAddress, uint value)
        {
            const string transmitBuffer = "+"; //credit value block

            var transmitMessage = transmitBuffer + blockAddress.ToString("X2") + value.ToString("X8");

            var response = DoTransmitReceive(transmitMessage);
            ValidateResponse(response);

            // The reply must be exactly eight hex characters, which are parsed as the block's
            // resulting value. Any other length throws AccessViolationException.
            if (response.Length != 8)
                throw new AccessViolationException("Receive Buffer Length Outside of Range");

            return Convert.ToUInt32(response, 16);
        }

        protected uint DebitValueBlock(byte blockAddress, uint value)
        {
            const string transmitBuffer = "-"; //debit value block

            var transmitMessage = transmitBuffer + blockAddress.ToString("X2") + value.ToString("X8");

            var response = DoTransmitReceive(transmitMessage);
            ValidateResponse(response);

            // Same length rule as for credit; the eight hex digits are returned as the block's
            // value after the debit.
            if (response.Length != 8)
                throw new AccessViolationException("Receive Buffer Length Outside of Range");

            return Convert.ToUInt32(response, 16);
        }

        protected byte ReadEEPROM(byte address, ReaderType readerType)
        {
            if (address < 0 || address > 255)
                throw new ArgumentException("Address Out of Range", "address");

            // MultiISO readers use the "rp" command and every other reader type uses "re", so
            // address 0x10 on a MultiISO sends "rp10".
            var transmitMessage = readerType == ReaderType.MultiISO ? "rp" : "re";
            transmitMessage += address.ToString("X2");

            var response = DoTransmitReceive(transmitMessage);
            ValidateResponse(response);

            return Convert.ToByte(response, 16);
        }

        protected bool WriteEEPROM(byte address, byte data, ReaderType readerType)
        {
            var transmitMessage = readerType == ReaderType.MultiISO ? "wp" : "we";
            transmitMessage += address.ToString("X2");
            transmitMessage += data.ToString("X2");

            var response = DoTransmitReceive(transmitMessage);
            ValidateResponse(response);

            // The write is reported as successful when the module echoes the data byte as two
            // uppercase hex digits.
            return response == data.ToString("X2");
        }

        protected bool SetConfigurationFlag(ConfigFlag configFlag, bool state)
        {
            var transmitMessage = "of"; //configuration flags

            switch (configFlag)
            {
                case ConfigFlag.MultiTag:
                    transmitMessage += "00";
                    break;
                case ConfigFlag.NewSerialMode:
                    transmitMessage += "01";
                    break;
                case ConfigFlag.ExtendId:
                    transmitMessage += "05";
                    break;
                case ConfigFlag.NoisyEnvironment:
                    transmitMessage += "07";
                    break;
                case ConfigFlag.ResetRecoveryTimeMultiplier:
                    transmitMessage += "08";
                    break;
                case ConfigFlag.ReqAExtendId:
                    transmitMessage += "11";
                    break;
                case ConfigFlag.TagInfo:
                    transmitMessage += "12";
                    break;
            }

            // NoisyEnvironment set true produces "of0701". The check below takes the text after
            // the four-character prefix, here "01", as the echo the module must return.
            transmitMessage += state ? "01" : "00";

            var response = DoTransmitReceive(transmitMessage);
            ValidateResponse(response);

            return response == transmitMessage.Substring(4);
        }

        protected bool SetConfigurationRegister(ConfigRegister configRegister, byte data)
        {
            var transmitBuffer = "og"; //configuration registers

            switch (configRegister)
            {
                case ConfigRegister.ResetOffTime:
                    transmitBuffer += "03";
                    break;
                case ConfigRegister.ResetRecoveryTime:
                    transmitBuffer += "04";
                    break;
                case ConfigRegister.AFI:
                    transmitBuffer += "08";
                    break;
            }

            // The AFI register with 0x2A sends "og082A", and success again means the data byte is
            // echoed back.
            var transmitMessage = transmitBuffer + data.ToString("X2");

            var response = DoTransmitReceive(transmitMessage);
            ValidateResponse(response);

            return response == data.ToString("X2");
        }

        protected bool SetTagType(Tag.TransponderType tagType)
        {
            var transmitBuffer = "";

            // TransponderType.All uses the single command "t" instead of an "o" selector.
            switch (tagType)
            {
                case Tag.TransponderType.ISO14443A:
                    transmitBuffer = "oa";
                    break;
                case Tag.TransponderType.ISO14443B:
                    transmitBuffer = "ob";
                    break;
                case Tag.TransponderType.ISO15693:
                    transmitBuffer = "ov";
                    break;
                case Tag.TransponderType.SRX:
                    transmitBuffer = "os";
                    break;
                case Tag.TransponderType.PicoPass:
                    transmitBuffer = "op";
                    break;
                case Tag.TransponderType.All:
                    transmitBuffer = "t";
                    break;
            }

            var response = DoTransmitReceive(transmitBuffer);
            ValidateResponse(response);

            // The module confirms by echoing the command in upper case, so "oa" expects "OA".
            return response == transmitBuffer.ToUpper();
        }

        protected bool IncludeTagType(Tag.TransponderType tagType)
        {
            return IncludeExcludeTagType(tagType, true);
        }

        protected bool ExcludeTagType(Tag.TransponderType tagType)
        {
            return IncludeExcludeTagType(tagType, false);
        }

        private bool IncludeExcludeTagType(Tag.TransponderType tagType, bool includeExcludeFlag)
        {
            // The prefix selects include or exclude, and the type letter follows. For example,
            // "o+a" expects the reply "O+A", since ToUpper leaves the sign unchanged.
            var transmitBuffer = includeExcludeFlag ? "o+" : "o-";

            switch (tagType)
            {
                case Tag.TransponderType.ISO14443A:
                    transmitBuffer += "a";
                    break;
                case Tag.TransponderType.ISO14443B:
                    transmitBuffer += "b";
                    break;
                case Tag.TransponderType.ISO15693:
                    transmitBuffer += "v";
                    break;
                case Tag.TransponderType.SRX:
                    transmitBuffer += "s";
                    break;
                case Tag.TransponderType.PicoPass:
                    transmitBuffer += "p";
                    break;
            }

            var response = DoTransmitReceive(transmitBuffer);
            ValidateResponse(response);

            return response == transmitBuffer.ToUpper();
        }

        protected bool WriteMifareClassicKey(int address, byte[] key)
        {
            // The address is formatted with at least two hex digits, and the key goes out as hex
            // from the extensions library. Success means the reply equals that same key hex
            // string.
            var transmitMessage = "wm" + address.ToString("X2") + key.ToHex();

            var response = DoTransmitReceive(transmitMessage);
            ValidateResponse(response);

            return response == key.ToHex();
        }

        protected bool Write3DESKey(int address, byte[] key)
        {
            var transmitMessage = "wd" + address.ToString("X2") + key.ToHex();

            var response = DoTransmitReceive(transmitMessage);
            ValidateResponse(response);

            return response == key.ToHex();
        }

        protected string DoTransmitReceive(string transmitBuffer)
        {
            // Locking the instance keeps each write and its reply line together when several
            // threads share the reader. DiscardInBuffer drops leftovers so an earlier reply is not
            // read as this one.
            lock (this)
            {
                try
                {
                    serialPort.DiscardInBuffer();
                    serialPort.Write(transmitBuffer);
                    // ReadLine returns the text without the CRLF terminator. A timeout, a closed
                    // port or any other failure is rethrown as CommunicationException, which drops
                    // the original exception.
                    return serialPort.ReadLine();
                }
                catch
                {
                    throw new CommunicationException("Communication error!");
                }
            }
        }

        protected static void ValidateResponse(string response)
        {
            // Only replies made up of exactly one of these letters throw. Longer replies, and any
            // letter not listed, pass through unchanged, so a data reply is rejected only if it is
            // exactly one of these letters.
            switch (response)
            {
                case "F":
                    throw new TransponderException(TransponderException.ErrorType.GeneralFailure);
                case "?":
                    throw new TransponderException(TransponderException.ErrorType.UnknownCommand);
                case "N":
                    throw new TransponderException(TransponderException.ErrorType.NoResponseFromTransponder);
                case "O":
                    throw new TransponderException(TransponderException.ErrorType.OperationalModeFailure);
                case "R":
                    throw new TransponderException(TransponderException.ErrorType.ParameterOutOfRange);
                case "I":
                    throw new TransponderException(TransponderException.ErrorType.InvalidBlockFormat);
                case "X":
                    throw new TransponderException(TransponderException.ErrorType.BadValueOperation);
            }
        }
    }
}

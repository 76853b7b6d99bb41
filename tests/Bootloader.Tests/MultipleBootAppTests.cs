/*
 * Runs the multi-device bootloader end to end against a simulated ISP target reached through the
 * Bluetooth communication stream, so no hardware is involved. Before each test a fresh S-record
 * file is written with a manifest in its S0 record and 24 data bytes. Build reads the manifest
 * back from that file and makes the app with BootAppConfigurator, and DoBootload then runs on a
 * port wrapped around the target. The target records every command byte and payload it gets and
 * replies from inside Send, so once DoBootload returns the tests can check the results, the
 * commands sent, the program payloads and the log lines.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ApplicationLayer;
using Bootloader;
using Elronex.ErrorDetection;
using Elronex.Logging;
using Elronex.NetworkProtocols;
using ISP;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using RecordBase;
using SRecordEncrypter;

namespace Bootloader.Tests
{
    [TestClass]
    public class MultipleBootAppTests
    {
        /// <summary>
        /// Path of the temporary S-record file for the current test; Build reads the manifest from
        /// its first line and also uses the path as the key of the firmware dictionary.
        /// </summary>
        private string _srecPath;

        [TestInitialize]
        public void MakeFirmwareFile()
        {
            // A small image: manifest in S0, then 24 bytes at 0x1000 in three S1 records, S9 end.
            var g = new ManifestGenerator();
            // The 20 given to BuildCommunicationSettings comes back as maxDataBytes and the 0x0042
            // given to BuildTargetInformation as targetID, which Build asserts.
            var manifest = g.BuildManifest(
                g.BuildSoftwareVersion(2, 1, 5),
                g.BuildCommunicationSettings(20, ManifestRecord.BaudRates._9600, ManifestRecord.DataBits._8, ManifestRecord.StopBits._1, ManifestRecord.Parity.NONE),
                g.BuildTargetInformation(1, 0, 3, 0x0042, 2),
                null, null,
                g.BuildBlueToothSettings("1234", 9),
                ManifestRecord.CommunicationMode.BT_CLIENT,
                ManifestRecord.FileFormat.SREC,
                ManifestRecord.NetworkFraming.DIRECT_FRAMING,
                ManifestRecord.FillPattern.PATTERN_FF);
            _srecPath = Path.GetTempFileName();
            // Each record after S0 gets its own line, and a newline follows the last. The three S1
            // records cover 0x1000 to 0x1017 without gaps and hold the bytes 0 to 23.
            File.WriteAllText(_srecPath, S0ManifestRecord.Build(manifest) + string.Join(Environment.NewLine,
                S1(0x1000, 0, 8), S1(0x1008, 8, 8), S1(0x1010, 16, 8), "S9030000FC") + Environment.NewLine);
        }

        [TestCleanup]
        public void RemoveFirmwareFile()
        {
            File.Delete(_srecPath);
        }

        [TestMethod]
        public void BootSequence_ChecksErasesProgramsVerifiesAndCommits()
        {
            var target = new IspTarget();
            var logger = new ListLogger();
            var app = Build(logger);

            app.DoBootload(Port(target, logger));

            Assert.AreEqual(BootApp.BootResults.Passed, app.Results);
            Assert.AreEqual(BootApp.BootResults.Passed, app.Progresses.Single().Results);
            var commands = target.Commands.Distinct().ToArray();
            // Distinct keeps the order in which each value first appears. This checks that 0x11 to
            // 0x16 were first sent in that order, and it folds repeated commands such as the two
            // 0x14 units into one entry.
            CollectionAssert.AreEqual(new byte[] { 0x11, 0x12, 0x13, 0x14, 0x15, 0x16 }, commands);
            // Program units are a little-endian start address, then at most 20 - 4 data bytes.
            var units = target.Payloads(0x14);
            // With 20 data bytes at most, a unit carries 16 bytes of data. The 24 bytes therefore
            // split into 16 at 0x1000 and 8 at 0x1010, which these addresses and the joined data
            // below confirm.
            Assert.AreEqual(0x1000u, BitConverter.ToUInt32(units[0], 0));
            Assert.AreEqual(0x1010u, BitConverter.ToUInt32(units[1], 0));
            CollectionAssert.AreEqual(Enumerable.Range(0, 24).Select(i => (byte)i).ToArray(),
                units.SelectMany(u => u.Skip(4)).ToArray());
            // List.Contains compares whole strings, so the logged line must match exactly, three
            // spaces included.
            Assert.IsTrue(logger.Lines.Contains("Device   Target ID: 0x0042"));
        }

        [TestMethod]
        public void RefusedErase_FailsTheUpdateWithoutCommit()
        {
            // The target now answers 0x13 with AA as the first reply byte instead of A0, so no
            // program (0x14) or commit (0x16) command may follow.
            var target = new IspTarget { Refuse = 0x13 };
            var logger = new ListLogger();
            var app = Build(logger);

            app.DoBootload(Port(target, logger));

            Assert.AreEqual(BootApp.BootResults.Failed, app.Results);
            Assert.AreEqual(BootApp.BootResults.FailedWhileProgramming, app.Progresses.Single().Results);
            Assert.IsFalse(target.Commands.Contains((byte)0x14));
            Assert.IsFalse(target.Commands.Contains((byte)0x16));
            Assert.IsTrue(logger.Lines.Contains("Updates Failed"));
        }

        [TestMethod]
        public void OlderBootloaderOnDevice_IsRejectedAtTargetCheck()
        {
            // The target reports build 2 instead of the default 3, and the run must stop after the
            // first 0x11 exchange.
            var target = new IspTarget { BootloaderBuild = 2 };
            var app = Build(new ListLogger());

            app.DoBootload(Port(target, new ListLogger()));

            Assert.AreEqual(BootApp.BootResults.TargetVersionMismatch, app.Progresses.Single().Results);
            CollectionAssert.AreEqual(new byte[] { 0x11 }, target.Commands.Distinct().ToArray());
        }

        private MultipleBootApp Build(ILogger logger)
        {
            // The manifest is read back from the file's S0 record, as the firmware updaters do.
            var manifest = S0ManifestRecord.GetManifestFromS0(File.ReadLines(_srecPath).First());
            Assert.AreEqual(0x42u, manifest.target.targetID);
            Assert.AreEqual(20u, manifest.communications.maxDataBytes);
            // The dictionary holds one file, so Progresses ends up with one entry, which the tests
            // read with Single().
            return new BootAppConfigurator().BuildMultipleBootApp(
                new Dictionary<string, ManifestRecord> { { _srecPath, manifest } },
                string.Empty, 1, 500, 500, 2, 2, false, false, 0x1234, logger);
        }

        private static SwitchableNetworkingPort Port(IspTarget target, ILogger logger)
        {
            // The pin "1234" is the same one written into the manifest's Bluetooth settings.
            return new SwitchableNetworkingPort(new MultiDeviceBluetoothCommunicationStream(target, null, 1, 500, 500, "1234", logger));
        }

        private static string S1(int address, int first, int count)
        {
            // The count byte covers the two address bytes, the data and the checksum. For
            // S1(0x1000, 0, 8) that gives 0B 10 00 followed by the data bytes 00 to 07.
            var bytes = new List<byte> { (byte)(count + 3), (byte)(address >> 8), (byte)address };
            bytes.AddRange(Enumerable.Range(first, count).Select(i => (byte)i));
            // The checksum is the low byte of the one's complement of the sum. Continuing the
            // example, 0x0B + 0x10 + 0x00 + 0x1C = 0x37, and ~0x37 keeps 0xC8.
            bytes.Add((byte)~bytes.Sum(b => b));
            return "S1" + string.Concat(bytes.Select(b => b.ToString("X2")));
        }

        /// <summary>
        /// The ISP target: reads the point-to-point frames it is sent (ack at 6, command at 7, data from 8) and answers
        /// each command with its wire struct in a frame AA CC, length, CRC, as the receiving state machine reads them.
        /// </summary>
        private class IspTarget : BluetoothProfileDevice.IBluetoothDevice
        {
            private readonly List<Tuple<byte, byte[]>> _received = new List<Tuple<byte, byte[]>>();

            public byte Refuse { get; set; }
            public ushort BootloaderBuild { get; set; } = 3;

            public IEnumerable<byte> Commands
            {
                get { return _received.Select(r => r.Item1); }
            }

            public List<byte[]> Payloads(byte command)
            {
                return _received.Where(r => r.Item1 == command).Select(r => r.Item2).ToList();
            }

            public int Send(byte[] data)
            {
                var command = data[7];
                // Every frame is recorded, repeats included, which lets Payloads return one entry
                // for each program unit.
                _received.Add(Tuple.Create(command, data.Skip(8).ToArray()));
                byte[] reply;
                // A refused command is answered AA plus the command. 0x11 returns the bootloader
                // build low byte first, and 0x15 appends 0x01. Any other command gets A0 plus an
                // echo of the command.
                if (command == Refuse)
                    reply = new byte[] { 0xAA, command };
                else if (command == 0x11)
                    reply = new byte[] { 0xA0, 0x11, 0x4D, 0x53, 0x41, 1, 0, (byte)BootloaderBuild, (byte)(BootloaderBuild >> 8), 0x42, 0x00, 2 };
                else if (command == 0x12)
                    reply = new byte[] { 0xA0, 0x12, 2, 1, 4, 0, 0x78, 0x56, 0x34, 0x12 };
                else if (command == 0x15)
                    reply = new byte[] { 0xA0, 0x15, 0x01 };
                else
                    reply = new byte[] { 0xA0, command };
                // For the reply A0 14 the frame is eight bytes: AA CC 02 00, the two CRC bytes,
                // then A0 14. Byte 3 stays zero.
                var frame = new byte[6 + reply.Length];
                frame[0] = 0xAA;
                frame[1] = 0xCC;
                frame[2] = (byte)reply.Length;
                Buffer.BlockCopy(reply, 0, frame, 6, reply.Length);
                // The CRC covers only the reply bytes, and its high byte goes first.
                var crc = new Crc16Ccitt().ComputeChecksum(frame, 6, reply.Length);
                frame[4] = (byte)(crc >> 8);
                frame[5] = (byte)crc;
                // The event fires inside Send, so the stream has the answer before Send returns.
                // With no subscriber the reply is dropped.
                OnDataReceived?.Invoke(this, new BinaryDataReceivedEventArgs(frame));
                // Reports the whole buffer as sent.
                return data.Length;
            }

            public event EventHandler<BinaryDataReceivedEventArgs> OnDataReceived;
            public event EventHandler OnDisconnected;
            public bool IsConnected { get; private set; }

            public void Connect()
            {
                IsConnected = true;
            }

            public void Disconnect()
            {
                IsConnected = false;
            }

            public void Close()
            {
                IsConnected = false;
            }

            /// <summary>
            /// The pin is ignored, and Connect always succeeds.
            /// </summary>
            public void SetPinCode(string pinCode)
            {
            }
        }

        private class ListLogger : ILogger
        {
            public readonly List<string> Lines = new List<string>();

            public void WriteLine(LoggingLevel logLevel, string format, params object[] parameters)
            {
                // Adds are serialised by the lock. The format string is used only when arguments
                // come with it, so it is stored as is.
                lock (Lines)
                    Lines.Add(parameters == null || parameters.Length == 0 ? format : string.Format(format, parameters));
            }

            /// <summary>
            /// Output from Write is discarded, so the tests can assert only on lines written with
            /// WriteLine.
            /// </summary>
            public void Write(LoggingLevel logLevel, string format, params object[] parameters)
            {
            }
        }
    }
}

/*
 * Drives G1ApiImpl against an in-memory Bluetooth device double that answers table-of-contents and
 * logged-data requests from G1LogTests.MakeLog's bytes. The double replies synchronously: Write
 * raises OnDataReceived before it returns. One test checks that the log is downloaded in chunks
 * and parsed; the other checks a refused table of contents.
 */
using System;
using System.Linq;
using ELRONEX;
using ELRONEX.Scba.G1;
using IO.Bluetooth;
using log4net;
using MIVANOR.Datalog.Tests;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using VarintEncodingBase;

namespace MIVANOR.Domain.Tests
{
    [TestClass]
    public class G1ApiTests
    {
        /// <summary>
        /// Answers as a G1 does: the table of contents lists one block at cell 0x1000, and each logged-data request
        /// gets the next 100 bytes of that block.
        /// </summary>
        private class G1Double : IBluetoothDevice
        {
            public const uint Cell = 0x1000;
            public byte[] Log;
            /// <summary>
            /// Set this to a request type to have that request answered with a FAILURE result.
            /// </summary>
            public IOLinkMessageType Refuse = (IOLinkMessageType) (-1);

            public event EventHandler<BinaryDataReceivedEventArgs> OnDataReceived;
            public event EventHandler OnDisconnected;

            public int Write(byte[] data)
            {
                // The request type is read big-endian from bytes 9 and 10, and the request payload
                // starts at byte 11.
                var type = (IOLinkMessageType) ((data[9] << 8) | data[10]);
                Message reply;
                if (type == Refuse)
                {
                    reply = new Result { outcome = Result.Outcome.FAILURE };
                    type = IOLinkMessageType.SIMPLE_RESULT;
                }
                else if (type == IOLinkMessageType.G1_TABLE_OF_CONTENTS)
                {
                    // The block size is the whole log's length, so the client reads the entire log
                    // from this one block.
                    var toc = new TocResponse { blockSize = (uint) Log.Length };
                    toc.AddTableOfContentsItem(new TocEntry { cellAddress = Cell });
                    toc.AddTableOfContentsItem(new TocEntry { cellAddress = uint.MaxValue });
                    reply = toc;
                }
                else
                {
                    // The offset is relative to Cell: a request for 0x1064 gets bytes 100 to 199.
                    // Near the end, Take returns fewer than 100 bytes.
                    var offset = (int) (LoggedDataRequest.ParseLoggedDataRequest(data, 11, data.Length - 11).cellAddress - Cell);
                    reply = new LoggedDataResponse { cellData = Log.Skip(offset).Take(100).ToArray() };
                }
                // The reply carries the request's type, or SIMPLE_RESULT when the request is
                // refused.
                OnDataReceived?.Invoke(this, new BinaryDataReceivedEventArgs(new MessageHelper().PackFrame(reply, (ushort) type, IOLinkRestType.REPLY)));
                return data.Length;
            }

            public void Close() { }
            public void Connect() { }
            public void Disconnect() { }
            public bool IsConnected => true;
        }

        private static G1ApiImpl Api(G1Double device)
        {
            return new G1ApiImpl(LogManager.GetLogger(typeof(G1ApiTests)), device, new G1P2PStateMachine(null), 3, 500);
        }

        [TestMethod]
        public void TryGetAuditTrailDownloadsAndParsesTheLog()
        {
            var device = new G1Double { Log = G1LogTests.MakeLog() };

            var result = Api(device).TryGetAuditTrail();

            Assert.IsTrue(result.Item1);
            // Getting the same sessions as direct parsing, 5 and 7, shows that the 100-byte chunks
            // reassemble the whole log.
            CollectionAssert.AreEqual(new uint[] { 5, 7 }, result.Item2.Sessions().Select(s => s.SessionId).ToArray());
        }

        [TestMethod]
        public void RefusedTableOfContentsGivesNackAndNoLog()
        {
            var api = Api(new G1Double { Log = G1LogTests.MakeLog(), Refuse = IOLinkMessageType.G1_TABLE_OF_CONTENTS });

            Assert.AreEqual(Elronex.Domain.ResponseCode.CodeId.Nack, api.GetToc().Item1.Code);
            // With no table of contents, no log bytes are fetched.
            Assert.AreEqual(0, api.GetRawLog().Length);
        }
    }
}

using System.Collections.Generic;
using System.Linq;
using System.Text;
using Elronex.Device.Contracts;

namespace Elronex.Device.SLS.TagWriter.Tests
{
    /// <summary>
    /// Test double of a TWN4 reader with an SLS instrument on it: finds an ISO15693 tag, keeps the NTAG SRAM pages the
    /// host writes and puts the instrument's answer where the host reads it; acknowledges the rest.
    /// </summary>
    internal class FakeReader : IDevice
    {
        private readonly Queue<byte[]> _replies = new Queue<byte[]>();
        public readonly List<byte[]> Sent = new List<byte[]>();
        public byte WriteStatus = 0x01;
        public byte CommandStatus = 0x01;

        public bool IsOpen => true;
        public bool IsDataAvailable { get { lock (_replies) return _replies.Count > 0; } }
        public void Open() { }
        public void Close() { }
        public void Dispose() { }

        public void Send(byte[] bytes)
        {
            lock (_replies)
            {
                Sent.Add(bytes);
                if (bytes[0] == 0x05 && bytes[1] == 0x00) // tag search
                {
                    _replies.Enqueue(new byte[] { 0x00, 0x01, 0x82, 0x40, 0x08, 1, 2, 3, 4, 5, 6, 7, 8 });
                }
                else if (bytes[0] == 0x20 && bytes[1] == 0x01) // NTAG write
                {
                    _replies.Enqueue(new byte[] { 0x00, WriteStatus });
                }
                else if (bytes[0] == 0x20 && bytes[1] == 0x00) // read of the SRAM status page: byte 6 bit 3 = ready
                {
                    _replies.Enqueue(new byte[] { 0x00, 0x01, 0, 0, 0, 0, 0, 0, 0x08, 0, 0, 0, 0, 0, 0, 0, 0, 0 });
                }
                else if (bytes[0] == 0x20 && bytes[1] == 0x02) // fast read of the 64 byte mailbox
                {
                    var answer = new List<byte> { 0x00, 0x00, 0x81, 25, 0x01 };
                    answer.AddRange(Encoding.ASCII.GetBytes("SLS DEV1ED01"));
                    answer.AddRange(new byte[] { 1, 0, 7, 0, 2, 3, 9, 0, 0xDE, 0xAD, 0xBE, 0xEF });
                    answer.AddRange(new byte[64 - answer.Count]);
                    _replies.Enqueue(new byte[] { 0x00, 0x01, 64 }.Concat(answer).ToArray());
                }
                else if (bytes[0] == 0x0D && bytes[1] == 0x00) // ISO15693 command passed to the tag
                {
                    _replies.Enqueue(new byte[] { 0x00, CommandStatus });
                }
                else
                {
                    _replies.Enqueue(new byte[] { 0x00, 0x01 });
                }
            }
        }

        public byte[] Receive()
        {
            lock (_replies) return _replies.Count > 0 ? _replies.Dequeue() : null;
        }
    }
}

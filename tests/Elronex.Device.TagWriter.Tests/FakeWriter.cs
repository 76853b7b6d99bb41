/*
 * Records every frame sent in Sent. If the byte at index 5 is a key of the answer table given at
 * construction, the matching frame is queued for Receive. Frames with no entry get no reply, so
 * Receive returns null and IsDataAvailable stays false.
 */
using System.Collections.Generic;
using Elronex.Device.Contracts;

namespace Elronex.Device.TagWriter.Tests
{
    /// <summary>
    /// Test double of the tag writer: answers each alphaScout command with a fixed frame.
    /// </summary>
    internal class FakeWriter : IDevice
    {
        /// <summary>
        /// Keyed by the byte at index 5 of a sent frame, which in the alphaScout frames of
        /// TagWriterTests is the command byte.
        /// </summary>
        private readonly Dictionary<byte, byte[]> _answers;
        private readonly Queue<byte[]> _replies = new Queue<byte[]>();
        public readonly List<byte[]> Sent = new List<byte[]>();

        public FakeWriter(Dictionary<byte, byte[]> answers)
        {
            _answers = answers;
        }

        public bool IsOpen => true;
        public bool IsDataAvailable { get { lock (_replies) return _replies.Count > 0; } }
        public void Open() { }
        public void Close() { }
        public void Dispose() { }

        public void Send(byte[] bytes)
        {
            // One lock guards Sent and the queue together, so a frame and its reply are recorded
            // in the same step.
            lock (_replies)
            {
                Sent.Add(bytes);
                if (_answers.TryGetValue(bytes[5], out var answer)) _replies.Enqueue(answer);
            }
        }

        public byte[] Receive()
        {
            // Returns null when nothing is queued instead of waiting.
            lock (_replies) return _replies.Count > 0 ? _replies.Dequeue() : null;
        }
    }
}

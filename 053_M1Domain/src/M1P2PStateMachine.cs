/*
 * Byte-at-a-time frame extractor: each byte is appended to a fixed buffer and the current state
 * delegate decides what happens next. Four preamble states require A1 A2 A3 A4 at buffer positions
 * 0 to 3, LengthState reads the big-endian length at bytes 4 and 5, and ReceiveMessageState emits
 * the frame once 6 plus that length bytes are in. On a mismatch or an oversized length the count
 * returns to zero and parsing restarts at the first preamble state. Nothing times out here, so a
 * partial frame stays until Reset is called.
 */
namespace M1.Domain
{
    using System;
    using System.Threading;
    using Elronex.Extensions;
    using Elronex.NetworkProtocols;
    using Elronex.Serialization;

    public class M1P2PStateMachine : IStreamParser
    {
        private const uint ReSTFieldStartIndex = 6;
        
        /// <summary>
        /// Room for the largest frame LengthState accepts: a declared length up to 1022 plus the 6
        /// header bytes.
        /// </summary>
        private const uint MAX_BUFF = 1024 + 4;
        
        public Action currentState;
        private readonly byte[] buffer = new byte[MAX_BUFF];
        private int received;
        private int expectedLength;
        private IMessageObserver messageObserver;

        public M1P2PStateMachine(IMessageObserver messageObserver)
        {
            this.messageObserver = messageObserver;
            currentState = PreambleState1;
        }

        #region IStreamParser
        public void Parse(byte data)
        {
            // The byte is stored first, so each state inspects the byte at index received minus
            // one.
            buffer[received] = data;
            Interlocked.Increment(ref received);
            currentState();
        }

        public void Parse(byte[] data)
        {
            if (data == null)
                return;
            foreach (var t in data)
                Parse(t);
        }

        public void SetObserver(IMessageObserver observer)
        {
            messageObserver = observer;
        }

        public void Reset()
        {
            currentState = PreambleState1;
            received = 0;
            expectedLength = 0;
        }

        #endregion

        private void PreambleState1()
        {
            if (buffer[0] == 0xa1)
                currentState = PreambleState2;
            else
                Interlocked.Exchange(ref received, 0);
        }

        private void PreambleState2()
        {
            if (buffer[1] == 0xa2)
                currentState = PreambleState3;
            else
            {
                // The failing byte is discarded, not retried as a new first preamble byte, so an
                // input of A1 A1 A2 A3 A4 loses that frame.
                Interlocked.Exchange(ref received, 0);
                currentState = PreambleState1;
            }
        }

        private void PreambleState3()
        {
            if (buffer[2] == 0xa3)
                currentState = PreambleState4;
            else
            {
                Interlocked.Exchange(ref received, 0);
                currentState = PreambleState1;
            }
        }

        private void PreambleState4()
        {
            if (buffer[3] == 0xa4)
                currentState = LengthState;
            else
            {
                Interlocked.Exchange(ref received, 0);
                currentState = PreambleState1;
            }
        }

        private void LengthState()
        {
            // Runs after each length byte and waits until bytes 4 and 5 are both in.
            if (received < ReSTFieldStartIndex)
                return;
            if (received == ReSTFieldStartIndex)
            {
                expectedLength = BinaryConverter.ToUInt16(buffer, 4, ByteOrder.BigEndian);
                // Example: length 0x03FE (1022) is accepted; 1023 or more zeroes the buffer and
                // restarts the parser.
                if (expectedLength > (MAX_BUFF - ReSTFieldStartIndex))
                {
                    // failed, expected length larger than we are prepared to handle.
                    buffer.ZeroMemory();
                    currentState = PreambleState1;
                    Interlocked.Exchange(ref received, 0);
                    expectedLength = 0;
                }
                else
                {
                    currentState = ReceiveMessageState;
                    // A zero length means the frame is already complete, so it is emitted now;
                    // otherwise the next byte would overshoot and throw.
                    if (expectedLength == 0) ReceiveMessageState();
                }
            }
            if (received > ReSTFieldStartIndex)
            {
                // Failed
                Interlocked.Exchange(ref received, 0);
                expectedLength = 0;
                currentState = PreambleState1;
            }
        }

        private void ReceiveMessageState()
        {
            // Example: length 5 completes the frame at 11 bytes, the size of an empty-body
            // request.
            if (received < expectedLength + ReSTFieldStartIndex)
                return;
            if (received == expectedLength + ReSTFieldStartIndex)
            {
                // Success
                var message = new byte[expectedLength + ReSTFieldStartIndex];
                Buffer.BlockCopy(buffer, 0, message, 0, (int) (expectedLength + ReSTFieldStartIndex));
                buffer.ZeroMemory();
                // The observer gets its own copy, since the shared buffer was zeroed just before.
                messageObserver.Notify(message);
                currentState = PreambleState1;
                Interlocked.Exchange(ref received, 0);
                expectedLength = 0;
            }
            if (received > expectedLength + ReSTFieldStartIndex)
            {
                // Overshooting the expected size throws; M1Base's receive handler logs it and
                // drops the rest of that chunk.
                throw new Exception("Did not invoke message handler from the state machine when it should have.");
            }
        }
    }
}

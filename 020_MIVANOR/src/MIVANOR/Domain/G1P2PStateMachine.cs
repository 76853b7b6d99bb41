/*
 * Reassembles framed messages from a byte stream one byte at a time. Each byte is stored in a
 * shared buffer at the received count, and then the current state method inspects it. Four states
 * match the preamble bytes A1 A2 A3 A4 at fixed positions. A length state reads a big-endian
 * 16-bit count from bytes 4 and 5, and a receive state waits until that many further bytes follow
 * the first six. It then copies the whole frame out and passes it to the observer. A mismatch or a
 * finished frame drops back to the first preamble state with the count at zero.
 */
using System;
using System.Threading;
using Elronex.Extensions;
using Elronex.NetworkProtocols;
using Elronex.Serialization;

namespace MIVANOR.Domain
{
    public class G1P2PStateMachine : IStreamParser
    {
        /// <summary>
        /// Holds the frame being assembled, starting at index 0. Bytes land at the current received
        /// count, so resetting the count makes the next byte overwrite the start.
        /// </summary>
        private readonly byte[] buffer = new byte[MAX_BUFF];
        /// <summary>
        /// Also the size of the header prefix (4 preamble bytes plus 2 length bytes), so the length
        /// field counts only the bytes from here on.
        /// </summary>
        private const uint ReSTFieldStartIndex = 6; //byte position of the rest field
        /// <summary>
        /// Caps a whole frame, so the largest accepted length field is 1028 - 6 = 1022.
        /// </summary>
        private const uint MAX_BUFF = 1028;
        /// <summary>
        /// The state method invoked after every stored byte; the state methods replace it to
        /// advance or to fall back.
        /// </summary>
        public Action currentState;
        /// <summary>
        /// Number of bytes stored so far in the current frame, and also the write index for the
        /// next byte.
        /// </summary>
        private int received;
        /// <summary>
        /// Value of the length field for the current frame; it stays zero until bytes 4 and 5 have
        /// arrived.
        /// </summary>
        private int expectedLength;
        private IMessageObserver messageObserver;

        public G1P2PStateMachine(IMessageObserver messageObserver)
        {
            this.messageObserver = messageObserver;
            currentState = PreambleState1;
        }

        /// <summary>
        /// The byte is stored before dispatching, so each state checks the byte it expects at a
        /// fixed buffer index rather than a passed argument.
        /// </summary>
        public void Parse(byte data)
        {
            buffer[received] = data;
            Interlocked.Increment(ref received);
            currentState();
        }

        public void Parse(byte[] data)
        {
            // A null array is ignored. Otherwise the bytes go through the single-byte path in
            // order, so a frame may span several calls.
            if (data == null) return;

            foreach (var item in data)
            {
                Parse(item);
            }
        }

        public void SetObserver(IMessageObserver observer)
        {
            messageObserver = observer;
        }

        /// <summary>
        /// Drops any partial frame; the buffer contents are left in place and are overwritten by
        /// later bytes.
        /// </summary>
        public void Reset()
        {
            currentState = PreambleState1;
            received = 0;
            expectedLength = 0;
        }

        private void PreambleState1()
        {
            if (buffer[0] == 0xA1)
            {
                currentState = PreambleState2;
                return;
            }
            // A first byte other than A1 is discarded by rewinding the count, so the next byte is
            // tested again at index 0.
            Interlocked.Exchange(ref received, 0);
        }

        private void PreambleState2()
        {
            if (buffer[1] == 0xA2)
            {
                currentState = PreambleState3;
                return;
            }
            Interlocked.Exchange(ref received, 0);
            currentState = PreambleState1;
        }

        private void PreambleState3()
        {
            if (buffer[2] == 0xA3)
            {
                currentState = PreambleState4;
                return;
            }
            Interlocked.Exchange(ref received, 0);
            currentState = PreambleState1;
        }

        private void PreambleState4()
        {
            if (buffer[3] == 0xA4)
            {
                currentState = LengthState;
                return;
            }
            Interlocked.Exchange(ref received, 0);
            currentState = PreambleState1;
        }

        private void LengthState()
        {
            // Stays in this state while bytes 4 and 5 arrive.
            if (received < ReSTFieldStartIndex) return;
            if (received == ReSTFieldStartIndex)
            {
                expectedLength = BinaryConverter.ToUInt16(buffer, 4, ByteOrder.BigEndian);
                // Rejects lengths that would not fit the buffer; for example, a field of 1023
                // needs 1029 bytes against the 1028 available.
                if (expectedLength > (MAX_BUFF - ReSTFieldStartIndex))
                {
                    buffer.ZeroMemory();
                    currentState = PreambleState1;
                    Interlocked.Exchange(ref received, 0);
                    expectedLength = 0;
                    return;
                }
                currentState = ReceiveMessageState;
                // An empty body completes the frame right away, since no further byte would arrive
                // to trigger the receive state.
                if (expectedLength == 0) ReceiveMessageState();
            }

            if (received > ReSTFieldStartIndex)
            {
                Interlocked.Exchange(ref received, 0);
                expectedLength = 0;
                currentState = PreambleState1;
            }
        }

        private void ReceiveMessageState()
        {
            // Example: a length of 5 means the frame is complete when the count reaches 11.
            if (received < expectedLength + ReSTFieldStartIndex) return;

            if (received == (expectedLength + ReSTFieldStartIndex))
            {
                // The copy handed to the observer includes the preamble and length bytes, so
                // observers parse from index 0. The buffer is then zeroed for the next frame.
                var message = new byte[expectedLength + ReSTFieldStartIndex];
                Buffer.BlockCopy(buffer, 0, message, 0, (int)(expectedLength + ReSTFieldStartIndex));
                buffer.ZeroMemory();
                messageObserver.Notify(message);
                currentState = PreambleState1;
                Interlocked.Exchange(ref received, 0);
                expectedLength = 0;
            }

            if (received > (expectedLength + ReSTFieldStartIndex))
            {
                throw new Exception("Did not invoke message handler from the state machine when it should have.");
            }
        }
    }

}

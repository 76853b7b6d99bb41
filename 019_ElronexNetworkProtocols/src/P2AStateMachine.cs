/*
 * Rebuilds frames from a byte stream that is fed one byte at a time through Parse, which stores
 * each byte in a fixed 512-byte buffer and then runs the current state delegate. The states
 * advance in a fixed order: preamble bytes 0xAA and 0x55, 16-bit little-endian values read at
 * offsets 2 and 4, a 16-bit length at offsets 6 and 7, and then the body. The count received is
 * also the write index, so each state decides what to do by comparing it with fixed offsets. A
 * complete frame, header included, is copied out and handed to the observer.
 */
using System;
using Elronex.Serialization;

namespace Elronex.NetworkProtocols
{
    public class P2AStateMachine : INetworkProtocol
    {
        /// <summary>
        /// Holds the frame being assembled from offset 0; LengthState keeps the total frame size
        /// within these 512 bytes.
        /// </summary>
        private readonly byte[] buffer = new byte[512 ];
        public const uint Preamble = 0xAA55;
        /// <summary>
        /// The handler that Parse invokes after storing each byte; each state moves the machine on
        /// by reassigning it.
        /// </summary>
        public Action CurrentState;
        private int received;
        private int expectedLength;
        private IMessageObserver messageObserver;
        private ushort? sourceAddress;
        private ushort? destinationAddress;

        public P2AStateMachine(IMessageObserver messageObserver)
        {
            this.messageObserver = messageObserver;
            CurrentState = PreambleState1;
        }

        public void Parse(byte data)
        {
            buffer[ received++ ] = data;
            CurrentState();
        }

        public void SetObserver(IMessageObserver observer)
        {
            this.messageObserver = observer;
        }

        void PreambleState1()
        {
            if( buffer[ 0 ] == 0xAA )
            {
                this.CurrentState = PreambleState2;
                return;
            }
            else
            {
                // Drops the non-matching byte, so the next byte is written at index 0 again.
                received = 0;
            }
        }

        void PreambleState2()
        {
            if( buffer[ 1 ] == 0x55 )
            {
                this.CurrentState = SourceAddress;
                return;
            }
            else
            {
                // If the second byte is not 0x55, both bytes are discarded and the search for 0xAA
                // starts over.
                received = 0;
                this.CurrentState = PreambleState1;
                return;
            }
        }

        void SourceAddress()
        {
            if( received < 3 )
                return;

            if( received == 3 )
            {
                this.sourceAddress = BinaryConverter.ToUInt16( buffer, 2, ByteOrder.LittleEndian );
                this.CurrentState = DestinationAddress;
                return;
            }
            if( received > 3 )
            {
                this.CurrentState = PreambleState1;
                return;
            }

        }

        void DestinationAddress()
        {
            if( received < 5 )
                return;

            if( received == 5 )
            {
                this.expectedLength = BinaryConverter.ToUInt16( buffer, 4, ByteOrder.LittleEndian );
                this.CurrentState = LengthState;
                return;
            }

            if( received > 5 )
            {
                this.CurrentState = PreambleState1;
                return;
            }

        }

        void LengthState()
        {
            if( received < 8 )
                return;

            if( received == 8 )
            {
                var messageLength = BinaryConverter.ToUInt16( buffer, 6, ByteOrder.LittleEndian );
                // Total frame size is the length field plus 10, so a length of 4 gives a 14-byte
                // frame and 502 is the largest length accepted.
                expectedLength = messageLength + 10;
                // If the frame would not fit in the buffer, the partial frame is dropped and
                // parsing waits for a new preamble.
                if( expectedLength > buffer.Length )
                {
                    received = 0;
                    expectedLength = 0;
                    CurrentState = PreambleState1;
                    return;
                }
                CurrentState = ReceiveMessageState;
                return;
            }

            if( received > 8 )
            {
                this.CurrentState = PreambleState1;
                return;
            }
        }
        void ReceiveMessageState()
        {
            if( received < expectedLength )
            {
                return;
            }

            if( received == expectedLength )
            {
                // Copies out exactly expectedLength bytes, header included, because buffer is
                // cleared and reused right after.
                var newBuffer = new byte[ expectedLength ];
                Buffer.BlockCopy( buffer, 0, newBuffer, 0, expectedLength );
                Array.Clear( buffer, 0, buffer.Length );
                // State is reset before Notify, so a Parse call made from the observer starts a
                // new frame.
                CurrentState = PreambleState1;
                this.sourceAddress = null;
                this.destinationAddress = null;
                this.received = 0;
                this.expectedLength = 0;
                messageObserver.Notify( newBuffer );
            }

            if( received > expectedLength )
            {
                throw new Exception( "Did not invoke message handler from the state machine when it should have." );
            }

        }

    }
}

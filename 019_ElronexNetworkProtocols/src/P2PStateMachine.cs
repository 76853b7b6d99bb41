/*
 * Rebuilds frames laid out as 0xAA, 0xCC, a 16-bit little-endian length, and then that many bytes
 * plus two more, for length + 6 bytes in total. Parse stores each byte at index next in a buffer
 * of maxBufferSize bytes and passes the byte to the current state delegate. That delegate checks
 * either the byte itself or the count next. A complete frame is copied to a new array and handed
 * to the observer, and only then is the state reset.
 */
using System;
using Elronex.Serialization;

namespace Elronex.NetworkProtocols
{
    public class P2PStateMachine : INetworkProtocol
    {
        private IMessageObserver observer;
        private readonly uint maxBufferSize;
        private Action<byte> machineDelegate;
        private int parseLength;
        private readonly byte[] backingBuffer;
        private int next;

        public P2PStateMachine( IMessageObserver observer, uint maxBufferSize )
        {
            this.observer = observer;
            this.maxBufferSize = maxBufferSize;
            this.machineDelegate = ReceiveHeader1;
            this.backingBuffer = new byte[ maxBufferSize ];
        }

        public void SetObserver( IMessageObserver messageObserver )
        {
            this.observer = messageObserver;
        }

        public void Parse( byte singleByte )
        {
            backingBuffer[ next++ ] = singleByte;
            machineDelegate( singleByte );
        }

        void ReceiveHeader1( byte data )
        {
            if( data == 0xAA )
            {
                this.machineDelegate = ReceiveHeader2;
                return;
            }
            else
            {
                // The non-matching byte is dropped; next returns to 0, so the buffer starts over.
                next = 0;
            }
        }

        void ReceiveHeader2( byte data )
        {
            if( data == 0xCC )
            {
                this.machineDelegate = ReceiveLength;
                return;
            }
            else
            {
                this.machineDelegate = ReceiveHeader1;
                next = 0;
            }
        }

        void ReceiveLength( byte data )
        {
            if( next == 4 )
            {
                // Reached once the fourth byte is stored; bytes 2 and 3 hold the length.
                this.parseLength = BinaryConverter.ToUInt16( this.backingBuffer, 2, ByteOrder.LittleEndian );
                // Rejects lengths whose frame would not fit: with maxBufferSize 64, lengths up to
                // 58 are accepted.
                if( this.parseLength > ( maxBufferSize - 6 ) )
                {
                    next = 0;
                    parseLength = 0;
                    this.machineDelegate = ReceiveHeader1;
                    return;
                }
                this.machineDelegate = ReceiveMessage;
            }

            if( next > 4 )
            {
                next = 0;
                this.parseLength = 0;
                this.machineDelegate = ReceiveHeader1;
            }


        }

        void ReceiveMessage( byte data )
        {
            // Waits until all length + 6 bytes are in; a length of 3 completes on the ninth byte.
            if( next < parseLength + 6 )
                return;

            var buffer = new byte[ parseLength + 6 ];
            Buffer.BlockCopy( backingBuffer, 0, buffer, 0, parseLength + 6 );
            observer.Notify( buffer );
            this.next = 0;
            this.parseLength = 0;
            this.machineDelegate = ReceiveHeader1;
        }
    }
}

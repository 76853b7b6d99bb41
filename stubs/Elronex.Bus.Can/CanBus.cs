// Stand-in for the USB-CAN bus library Elronex.Bus.Can (port, frame ids, reassembly of the ISP replies); written from
// the boot stack's calls. No CAN adapter is attached here, so the port stays closed.
using System;
using System.Collections.Generic;
using System.Linq;
using Elronex.Bus.Can.CANDevices;
using Elronex.Bus.Can.CANDrivers;
using Elronex.Logging;
using Elronex.NetworkProtocols;

namespace Elronex.Bus.Can.CANDrivers
{
    /// <summary>
    /// CanPort.Open sets IsOpen only when its UsbCan reports that it is present, which never
    /// happens here. As a result, Write always throws and DataReceived is never raised.
    /// CanMessageId packs and unpacks the frame id. CanP2AStateMachine collects frame data into one
    /// reply until a frame whose id Count is 0 arrives.
    /// </summary>
    public class CANMessage
    {
        public uint ID;
        public byte[] DATA = new byte[8];
        public byte LEN;
        public byte MSGTYPE;

        public override string ToString()
        {
            return string.Format("ID {0:X8} LEN {1} DATA {2}", ID, LEN,
                BitConverter.ToString(DATA ?? new byte[0], 0, Math.Min(LEN, (DATA ?? new byte[0]).Length)));
        }
    }
}

namespace Elronex.Bus.Can.CANDevices
{
    /// <summary>The USB-CAN adapter; none is attached to this machine.</summary>
    public class UsbCan
    {
        public bool IsPresent
        {
            get { return false; }
        }
    }
}

namespace Elronex.Bus.Can
{
    public enum Priority : byte
    {
        Priority_Low = 6,
    }

    public enum FramesType
    {
        ST_DATA_FRAME,
        EX_DATA_FRAME,
    }

    public enum Baudrates
    {
        CAN_BAUD_1M,
        CAN_BAUD_500K,
        CAN_BAUD_250K,
        CAN_BAUD_125K,
        CAN_BAUD_100K,
        CAN_BAUD_50K,
        CAN_BAUD_20K,
        CAN_BAUD_10K,
        CAN_BAUD_5K,
    }

    public class CanDataReceivedEventArgs : EventArgs
    {
        public CanDataReceivedEventArgs(CANMessage data)
        {
            Data = data;
        }

        public CANMessage Data { get; private set; }
    }

    /// <summary>
    /// 29-bit frame id: priority (3 bits), destination (8), frames still to come (4), acknowledgement (6), command (8).
    /// </summary>
    public class CanMessageId
    {
        public CanMessageId(uint id)
        {
            Priority = (Priority)((id >> 26) & 0x07);
            Destination = (byte)(id >> 18);
            Count = (byte)((id >> 14) & 0x0F);
            Acknowledgement = (byte)((id >> 8) & 0x3F);
            Command = (byte)id;
        }

        public CanMessageId(byte destination, byte count, byte acknowledgement, byte command, Priority priority)
        {
            Destination = destination;
            Count = count;
            Acknowledgement = acknowledgement;
            Command = command;
            Priority = priority;
        }

        public byte Destination { get; private set; }
        public byte Count { get; private set; }
        public byte Acknowledgement { get; private set; }
        public byte Command { get; private set; }
        public Priority Priority { get; private set; }

        public uint ToUInt32()
        {
            return ((uint)Priority & 0x07) << 26 | (uint)Destination << 18 | ((uint)Count & 0x0F) << 14 |
                   ((uint)Acknowledgement & 0x3F) << 8 | Command;
        }
    }

    public class CanPort : IDisposable
    {
        private readonly UsbCan device;
        private readonly ILogger logger;

        public CanPort(UsbCan device, Baudrates baudrate, FramesType framesType, ILogger logger)
        {
            this.device = device;
            this.logger = logger;
        }

        public event EventHandler<CanDataReceivedEventArgs> DataReceived;

        public bool IsOpen { get; private set; }

        /// <summary>Opens the adapter; IsOpen stays false when none is attached.</summary>
        public void Open()
        {
            IsOpen = device != null && device.IsPresent;
            if (!IsOpen)
                logger.WriteLine(LoggingLevel.Error, "No USB-CAN adapter found");
        }

        public void Write(CANMessage message)
        {
            if (!IsOpen)
                throw new InvalidOperationException("The CAN port is not open.");
        }

        public void Dispose()
        {
            IsOpen = false;
        }
    }

    /// <summary>
    /// Joins the frames of one reply: the first frame's id gives acknowledgement and command, the frame numbered 0 ends
    /// the reply, which goes to the observer as [ack, command, data...].
    /// </summary>
    public class CanP2AStateMachine : INetworkProtocol
    {
        private readonly List<byte> message = new List<byte>();
        private IMessageObserver observer;

        public CanP2AStateMachine(IMessageObserver observer)
        {
            this.observer = observer;
        }

        public void Parse(CANMessage frame)
        {
            var id = new CanMessageId(frame.ID);
            if (message.Count == 0)
            {
                message.Add(id.Acknowledgement);
                message.Add(id.Command);
            }
            message.AddRange(frame.DATA.Take(frame.LEN));
            if (id.Count == 0)
            {
                var complete = message.ToArray();
                message.Clear();
                observer.Notify(complete);
            }
        }

        public void Parse(byte singleByte)
        {
            throw new NotSupportedException("CAN replies arrive as frames.");
        }

        public void SetObserver(IMessageObserver messageObserver)
        {
            observer = messageObserver;
        }
    }
}

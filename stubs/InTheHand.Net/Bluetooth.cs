// Stand-in for 32feet.NET (InTheHand.Net.Bluetooth): radio, service ids, SDP records, pairing. This machine has no
// Bluetooth radio, so no device is found and nothing pairs.
using System;
using InTheHand.Net.Sockets;

namespace InTheHand.Net.Bluetooth
{
    public class BluetoothRadio
    {
        private static readonly BluetoothRadio Primary = new BluetoothRadio();

        /// <summary>False: the stand-in has no radio to drive.</summary>
        public static bool IsSupported
        {
            get { return false; }
        }

        public static BluetoothRadio PrimaryRadio
        {
            get { return Primary; }
        }

        public BluetoothFactory StackFactory
        {
            get { return new BluetoothFactory(); }
        }
    }

    public class BluetoothFactory
    {
        public BluetoothClient CreateBluetoothClient()
        {
            return new BluetoothClient();
        }
    }

    public static class BluetoothService
    {
        public static readonly Guid Empty = Guid.Empty;
        /// <summary>Bluetooth base UUID with the 16-bit short ids of the RFCOMM protocol and the Serial Port profile.</summary>
        public static readonly Guid RFCommProtocol = new Guid("00000003-0000-1000-8000-00805F9B34FB");
        public static readonly Guid SerialPort = new Guid("00001101-0000-1000-8000-00805F9B34FB");
    }

    /// <summary>One SDP service record: attribute id to value.</summary>
    public class ServiceRecord
    {
        private readonly System.Collections.Generic.Dictionary<int, object> _attributes =
            new System.Collections.Generic.Dictionary<int, object>();

        public ServiceRecord(string name, int rfcommChannel)
        {
            _attributes[0x100] = name;
            RfcommChannel = rfcommChannel;
        }

        internal int RfcommChannel { get; private set; }

        /// <summary>Reads the service name (primary language base 0x100 plus the given id).</summary>
        public string GetPrimaryMultiLanguageStringAttributeById(int id)
        {
            object value;
            if (!_attributes.TryGetValue(0x100 + id, out value))
                throw new System.Collections.Generic.KeyNotFoundException("No attribute " + id);
            return (string)value;
        }
    }

    public static class ServiceRecordHelper
    {
        public static int GetRfcommChannelNumber(ServiceRecord record)
        {
            return record.RfcommChannel;
        }
    }

    public enum BluetoothAuthenticationMethod
    {
        Legacy
    }

    public class BluetoothWin32AuthenticationEventArgs : EventArgs
    {
        public BluetoothDeviceInfo Device { get; set; }
        public BluetoothAuthenticationMethod AuthenticationMethod { get; set; }
        public string Pin { get; set; }
        public int? NumberOrPasskey { get; set; }
        public int? ResponseNumberOrPasskey { get; set; }
        public bool Confirm { get; set; }
    }

    /// <summary>Registers a pairing handler while alive; with no radio no pairing request ever arrives.</summary>
    public class BluetoothWin32Authentication : IDisposable
    {
        private EventHandler<BluetoothWin32AuthenticationEventArgs> _handler;

        public BluetoothWin32Authentication(EventHandler<BluetoothWin32AuthenticationEventArgs> handler)
        {
            _handler = handler;
        }

        public void Dispose()
        {
            _handler = null;
        }
    }

    public static class BluetoothSecurity
    {
        /// <summary>Forgets a pairing; false as no device is paired here.</summary>
        public static bool RemoveDevice(BluetoothAddress device)
        {
            return false;
        }
    }
}

// The boot stack's Bluetooth device (057) imports this namespace and takes nothing from it.
namespace InTheHand.Net.Bluetooth.AttributeIds
{
    public static class UniversalAttributeId
    {
    }
}

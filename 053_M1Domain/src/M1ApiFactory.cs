/*
 * Wires the default stack: an RFCOMM transport, the frame parser and the API with 3 retries, a
 * 2000 ms timeout and a turnaround of 100.
 */
namespace M1.Domain
{
    using System;
    using IO.Bluetooth;

    public class M1ApiFactory : IM1ApiFactory
    {
        public IM1Api Create(long address, string service, string pincode, log4net.ILog logger)
        {
            var transport = new RfcommBluetoothDevice(BitConverter.GetBytes(address), service, pincode);
            // The null observer is replaced when the M1Base constructor calls SetObserver with
            // itself.
            var stateMachine = new M1P2PStateMachine(null);
            var api = new M1ApiImpl(logger, transport, stateMachine, 3, 2000, 100);
            return api;
        }
    }
}

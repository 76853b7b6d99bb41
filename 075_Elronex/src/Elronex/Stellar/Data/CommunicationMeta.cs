/*
 * Describes a device's communication settings: protocol type, a flag set of supported baud rates,
 * a protocol revision and an error flag. Deserialize reads five bytes from startIndex: byte 0 is
 * the protocol type, bytes 1–2 the rate flags and bytes 3–4 the revision, each 16-bit field high
 * byte first; HasError is always false.
 */
using System;
using System.Collections.Generic;

using Elronex.Stellar.Primitives;

namespace Elronex.Stellar.Data
{
    using BaudRate = Elronex.Stellar.Primitives.AvailableBaudRates;

    public class CommunicationMeta
    {
        public CommunicationMeta(BaudRate rates, ProtocolTypeImplementation implementation, decimal revision,
                                 bool hasError)
        {
            AvailableRates = rates;
            ProtocolType = implementation;
            ProtocolRevision = revision;
            HasError = hasError;
        }

        public IEnumerable<BaudRate> GetAvailableRates()
        {
            foreach (BaudRate rate in Enum.GetValues(typeof(BaudRate)))
            {
                // Yields each defined rate whose bits are all set in AvailableRates; a member with
                // value zero would pass this test every time.
                if ((AvailableRates & rate) == rate)
                    yield return rate;
            }
        }

        public ProtocolTypeImplementation ProtocolType { get; private set; }

        public decimal ProtocolRevision { get; private set; }

        public BaudRate AvailableRates { get; private set; }

        public bool HasError { get; private set; }

        #region Static methods

        public static CommunicationMeta Deserialize(byte[] data, int startIndex)
        {
            var protocolType = (ProtocolTypeImplementation)data[startIndex];
            BaudRate rates;
            byte[] converterHelper;

            // The two bytes are reversed before BitConverter reads them in host order, so on a
            // little-endian host the bytes 0x00, 0x05 at offsets 1–2 give 0x0005.
            converterHelper = new[] { data[startIndex + 2], data[startIndex + 1] };
            rates = (BaudRate)BitConverter.ToInt16(converterHelper, 0);

            converterHelper = new[] { data[startIndex + 4], data[startIndex + 3] };
            short protocolRevision = BitConverter.ToInt16(converterHelper, 0);

            return new CommunicationMeta(rates, protocolType, protocolRevision, false);
        }
        #endregion
    }
}

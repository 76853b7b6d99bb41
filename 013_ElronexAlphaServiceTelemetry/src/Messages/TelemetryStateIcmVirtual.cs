/*
 * Wraps only the shared TelemetryStateIcmBase for a virtual ICM; TelemetryStateIcm holds it in
 * virtual_icm and reports IsVirtual whenever one is present.
 */
using ProtoBuf;

namespace Elronex.AlphaService.Telemetry.Messages
{
    [ProtoContract(Name = @"TelemetryStateIcmVirtual")]
    public class TelemetryStateIcmVirtual : ProtoBuf.IExtensible
    {
        /// <summary>
        /// Required, and TelemetryStateIcm's Guid and Icm read through it without a null check.
        /// </summary>
        private TelemetryStateIcmBase _icm;
        [ProtoMember(1, IsRequired = true, Name = @"icm", DataFormat = DataFormat.Default)]
        public TelemetryStateIcmBase icm
        {
            get { return this._icm; }
            set { this._icm = value; }
        }

        private ProtoBuf.IExtension extensionObject;
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

/*
 * Holds the telemetry state of one ICM, which arrives either as a virtual_icm (field 1) or as an
 * alpha_scout (field 2), each wrapping a shared TelemetryStateIcmBase. The Guid and Icm properties
 * hide which variant is present by checking alpha_scout first and then virtual_icm. They throw
 * DataMisalignedException when neither is set, so a message must carry one variant before they are
 * read.
 */
using System;
using ProtoBuf;

namespace Elronex.AlphaService.Telemetry.Messages
{
    [ProtoContract(Name = @"TelemetryStateIcm")]
    public class TelemetryStateIcm : ProtoBuf.IExtensible
    {
        private TelemetryStateIcmVirtual _virtual_icm;
        [ProtoMember(1, IsRequired = false, Name = @"virtual_icm", DataFormat = DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public TelemetryStateIcmVirtual virtual_icm
        {
            get
            {
                return _virtual_icm;
            }
            set
            {
                _virtual_icm = value;
            }
        }
        private TelemetryStateIcmAlphaScout _alpha_scout;
        [ProtoMember(2, IsRequired = false, Name = @"alpha_scout", DataFormat = DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public TelemetryStateIcmAlphaScout alpha_scout
        {
            get
            {
                return _alpha_scout;
            }
            set
            {
                _alpha_scout = value;
            }
        }

        private ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// protobuf-net stores fields it cannot map in extensionObject, so unknown fields survive
        /// reading and rewriting this message.
        /// </summary>
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

        public Guid Guid
        {
            get 
            {
                if(_alpha_scout != null)
                {
                    // Builds the Guid from the base's guid bytes, which the Guid constructor
                    // accepts only as a 16-byte array; an alpha_scout whose icm is null fails
                    // here.
                    return new Guid(_alpha_scout.icm.guid);
                }
                else if(_virtual_icm != null)
                {
                    return new Guid(_virtual_icm.icm.guid);
                }

                throw new DataMisalignedException();
            }
        }

        public TelemetryStateIcmBase Icm
        {
            get
            {
                if (_alpha_scout != null)
                {
                    return _alpha_scout.icm;
                }
                else if (_virtual_icm != null)
                {
                    return _virtual_icm.icm;
                }

                throw new DataMisalignedException();
            }
        }

        /// <summary>
        /// Tests only virtual_icm, so when both variants are set this is true while Icm and Guid
        /// still return the AlphaScout's data.
        /// </summary>
        public bool IsVirtual
        {
            get
            {
                return _virtual_icm != null;
            }
        }

    }
}

/*
 * Models a virtual ICM, whose evacuation and PAR check can be both requested and confirmed from
 * the virtual device, unlike the AlphaScout. Its serialized form wraps only the base ICM message,
 * and cloning is a round trip through that message.
 */
namespace Elronex.AlphaService.Telemetry.Devices.Handhelds
{
    using Messages;

    using Helper;

    public class VirtualIcm : Icm, IVirtualIcm
    {
        public VirtualIcm()
            : base()
        {
            // Starting with PAR_CHECK_NONE means a new instance reports CanRequestParCheck as true
            // right away.
            ParCheck = TelemetryStateIcmParCheck.PAR_CHECK_NONE;
        }

        /// <summary>
        /// The new modifier hides the base property, so only writes made through a VirtualIcm-typed
        /// reference go through SetIncidentState. A write through a base Icm reference uses the
        /// base property.
        /// </summary>
        public new IcmIncidentState IncidentState
        {
            get
            {
                return base.IncidentState;
            }
            set
            {
                SetIncidentState(value);
            }
        }

        public override bool CanEvacuate
        {
            get
            {
                return Evacuation == TelemetryStateIcmEvacuation.NONE;
            }
        }

        public override bool CanConfirmEvacuation
        {
            get
            {
                // Confirming is allowed only while an evacuation is in the REQUESTED state.
                // CanConfirmParCheck below follows the same rule for PAR_CHECK_REQUESTED.
                return Evacuation == TelemetryStateIcmEvacuation.REQUESTED;
            }
        }

        public override bool CanRequestParCheck
        {
            get
            {
                return ParCheck == TelemetryStateIcmParCheck.PAR_CHECK_NONE;
            }
        }

        public override bool CanConfirmParCheck
        {
            get
            {
                return ParCheck == TelemetryStateIcmParCheck.PAR_CHECK_REQUESTED;
            }
        }

        /// <summary>
        /// Only the base ICM notifications are cleared for DeepNoNotifications, since this message
        /// has no Altair part.
        /// </summary>
        public override IIcm Clone(CloneType cloneType)
        {
            var protoBuf = ToProtoBuf();

            if (cloneType == CloneType.DeepNoNotifications)
            {
                protoBuf.icm.notifications.Clear();
            }

            var clone = new VirtualIcm();
            clone.FromProtoBuf(protoBuf);
            return clone;
        }

        /// <summary>
        /// The nested icm part is applied under the write lock. There is no null check here, unlike
        /// the check AlphaScout makes.
        /// </summary>
        public void FromProtoBuf(TelemetryStateIcmVirtual protoBuf)
        {
            using (WriteLock.Acquire())
            {
                base.FromProtoBuf(protoBuf.icm);
            }
        }

        public TelemetryStateIcmVirtual ToProtoBuf()
        {
            using (ReadLock.Acquire())
            {
                return new TelemetryStateIcmVirtual
                {
                    icm = base.ToProtoBuf()
                };
            }
        }
    }
}

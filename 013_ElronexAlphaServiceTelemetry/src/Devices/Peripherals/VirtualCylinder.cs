/*
 * Serializes a cylinder that also carries an optional Id and a Name to and from a virtual-cylinder
 * message, which wraps the base cylinder message together with the Id's GUID bytes and the name.
 */
using Elronex.Library.Geolocation;
using System;
using System.Diagnostics.CodeAnalysis;
using Elronex.AlphaService.Telemetry.Geolocation;
using Elronex.AlphaService.Telemetry.Helper;
using Elronex.AlphaService.Telemetry.Messages;
using Elronex.AlphaService.Messages.Helper;
using ProtoBuf;

namespace Elronex.AlphaService.Telemetry.Devices.Peripherals
{
    public class VirtualCylinder : Cylinder, IVirtualCylinder
    {
        public Guid? Id
        {
            get;
            set;
        }

        public string Name
        {
            get;
            set;
        }

        /// <summary>
        /// Either message type is accepted. A plain cylinder message fills only the base data and
        /// leaves Id and Name as they were. Any other type throws at the cast.
        /// </summary>
        public override void FromProtoBuf(IExtensible protoBuf)
        {
            var virtualCylinder = protoBuf as TelemetryStateVirtualCylinder;
            if (virtualCylinder != null)
            {
                FromProtoBuf(virtualCylinder);
                return;
            }

            base.FromProtoBuf((TelemetryStateCylinder)protoBuf);
        }

        public void FromProtoBuf(TelemetryStateVirtualCylinder protoBuf)
        {
            base.FromProtoBuf(protoBuf.cylinder);

            // Null or empty GUID bytes mean no Id. Any other length than 16 bytes makes the Guid
            // constructor throw.
            this.Id = protoBuf.guid == null || protoBuf.guid.Length == 0 ? default(Guid?) : new Guid(protoBuf.guid);
            this.Name = protoBuf.name;
        }

        public TelemetryStateVirtualCylinder ToProtoBuf()
        {
            // A missing Id is written as a null GUID, so FromProtoBuf turns it back into no Id.
            return new TelemetryStateVirtualCylinder
            {
                cylinder = base.ToProtoBuf(),
                guid = this.Id == null ? null : this.Id.Value.ToByteArray(),
                name = this.Name,
            };
        }
    }
}

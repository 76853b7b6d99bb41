/*
 * Base station identified by the name of the machine it runs on, serialized as the base station
 * message plus that name.
 */
using Elronex.AlphaService.Telemetry.Helper;
using Elronex.AlphaService.Telemetry.Messages;

namespace Elronex.AlphaService.Telemetry.Devices.BaseStations
{
	public class VirtualBaseStation : BaseStation, IVirtualBaseStation
	{
		#region Properties
		private string _machineName;
		public virtual string MachineName
		{
			get { using (ReadLock.Acquire()) { return _machineName; } }
			set { SetPropertyIfChanged(() => MachineName, ref _machineName, value); }
		}
		#endregion

		#region ProtoBuf
		/// <summary>
		/// Hides rather than overrides the base conversion, so only callers typed as
		/// VirtualBaseStation get machine_name.
		/// </summary>
		public new TelemetryStateBaseStationVirtual ToProtoBuf()
		{
			using (ReadLock.Acquire())
			{
				var protoBuf = new TelemetryStateBaseStationVirtual
				{
					base_station = base.ToProtoBuf(),
					machine_name = _machineName
				};
				return protoBuf;
			}
		}
		public new void FromProtoBuf(TelemetryStateBaseStationVirtual protoBuf)
		{
			using (WriteLock.Acquire())
			{
				// Base fields are restored first, then MachineName goes through its setter so a
				// change raises a notification.
				base.FromProtoBuf(protoBuf.base_station);
				MachineName = protoBuf.machine_name;
			}
		}
		#endregion
	}
}

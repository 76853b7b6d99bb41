/*
 * A cylinder with an optional Guid id and a name.
 */
using Elronex.Device.AlphaBase.Messages;
using Elronex.AlphaService.Telemetry.Messages;
using System;

namespace Elronex.AlphaService.Telemetry.Devices.Peripherals
{
	public interface IVirtualCylinder :
		ICylinder
	{
		Guid? Id { get; set; }
		string Name { get; set; }
	}
}

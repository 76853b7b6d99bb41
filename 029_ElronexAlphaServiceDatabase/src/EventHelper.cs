namespace Elronex.AlphaService.Database
{
	/// <summary>
	/// Static class to provide helper methods to handle event structures
	/// </summary>
	public static class EventHelper
	{
		/// <summary>
		/// Combined mask of all four device-added flags. It is static but not readonly, so changing
		/// it affects every caller.
		/// </summary>
		public static EventTypes DeviceAddedEvents =
			(EventTypes.DeviceAddedTic | 
			EventTypes.DeviceAddedEscape | 
			EventTypes.DeviceAddedSecondMan | 
			EventTypes.DeviceAddedPortable);

		/// <summary>
		/// Clears only the device-added bits in place and leaves every other bit as it was. For
		/// example, with mask 0b0110, 0b1111 becomes 0b1001.
		/// </summary>
		public static void SkipDeviceAddedEvents(ref long alphaScoutEvents)
		{
			long clearDeviceAddedEvents = alphaScoutEvents & (long)(DeviceAddedEvents);
			// XOR with the bits that are already set clears them. Bits that were already 0 stay 0.
			alphaScoutEvents = alphaScoutEvents ^ clearDeviceAddedEvents;
		}
	}
}

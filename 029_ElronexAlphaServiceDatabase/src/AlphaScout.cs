/*
 * Entity class for one AlphaScout record within an incident. It holds serial, software and
 * firmware numbers, a wearer name and a series of timestamp and pressure pairs. It links to its
 * base and its incident, and to its own collections of logs, Altairs, sector links and team links.
 * The constructor gives every instance a fresh Guid and empty collections, so a new object can be
 * filled and added without null checks.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace Elronex.AlphaService.Database
{
	[Serializable]
	[DebuggerDisplay ("ID = {ID}, SerialNumber = {SerialNumber}")]
	public class AlphaScout : IDbEntityWithID
	{
		/// <summary>
		/// Milestone times start null and their paired pressures start at zero. IsVirtual is the
		/// only bool and starts true. The Guid foreign keys are left at Guid.Empty until a caller
		/// sets them.
		/// </summary>
		public AlphaScout()
		{
			AlphaScoutLogs = new List<AlphaScoutLog> ();
			Altairs = new List<Altair> ();
			SectorLinks = new List<SectorLink> ();
			TeamLinks = new List<TeamLink> ();

			ID = Guid.NewGuid ();
			SerialNumber = 0;
			MaxPressure = 0;
			LoginAt = null;
			LoginPressure = 0;
			StartBreathingAt = null;
			StartBreatingPressure = 0;
			OneThirdAt = null;
			OneThirdPressure = 0;
			TwoThirdAt = null;
			TwoThirdPressure = 0;
			LogoutAt = null;
			LogoutPressure = 0;
			StartedAt = null;
			StartedPressure = 0;
			WayHomeAt = null;
			FireFighterName = string.Empty;
			FinishedAt = null;
			FinishedPressure = 0;
			IsVirtual = true;
			IcmFunction = 0;
			PreferredBase = 0;
			RadioModule = 0;
			SoftwareMajor = 0;
			SoftwareMinor = 0;
			FirmwareMajor = 0;
			FirmwareMinor = 0;
			AlphaMitterID = 0;

			WayHomePressure = 0;
		}

		public Guid ID { get; set; }
		public Guid IncidentID { get; set; }
		public int SerialNumber { get; set; }
		public Guid NodeID { get; set; }
		public Guid AlphaBaseID { get; set; }
		public Guid AlphaScoutSystemID { get; set; }
		public decimal MaxPressure { get; set; }
		public DateTime? LoginAt { get; set; }
		public decimal LoginPressure { get; set; }
		public DateTime? StartBreathingAt { get; set; }
		/// <summary>
		/// StartBreatingPressure is the pressure that pairs with StartBreathingAt despite the
		/// different spelling, and that spelling is the member name other code must use.
		/// </summary>
		public decimal StartBreatingPressure { get; set; }
		public DateTime? OneThirdAt { get; set; }
		public decimal OneThirdPressure { get; set; }
		public DateTime? TwoThirdAt { get; set; }
		public decimal TwoThirdPressure { get; set; }
		public DateTime? LogoutAt { get; set; }
		public decimal LogoutPressure { get; set; }
		public DateTime? StartedAt { get; set; }
		public decimal StartedPressure { get; set; }
		public DateTime? FinishedAt { get; set; }
		public decimal FinishedPressure { get; set; }
		public DateTime? WayHomeAt { get; set; }
		public decimal WayHomePressure { get; set; }
		public string FireFighterName { get; set; }
		public bool IsVirtual { get; set; }
		public int IcmFunction { get; set; }
		public int PreferredBase { get; set; }
		public int RadioModule { get; set; }
		public int SoftwareMajor { get; set; }
		public int SoftwareMinor { get; set; }
		public int FirmwareMajor { get; set; }
		public int FirmwareMinor { get; set; }
		public int AlphaMitterID { get; set; }

		/// <summary>
		/// The navigation members are virtual so Entity Framework can override them in proxies for
		/// lazy loading and change tracking.
		/// </summary>
		public virtual AlphaBase AlphaBase { get; set; }
		public virtual Incident Incident { get; set; }
		public virtual ICollection<AlphaScoutLog> AlphaScoutLogs { get; set; }
		public virtual ICollection<Altair> Altairs { get; set; }
		public virtual ICollection<SectorLink> SectorLinks { get; set; }
		public virtual ICollection<TeamLink> TeamLinks { get; set; }
	}
}

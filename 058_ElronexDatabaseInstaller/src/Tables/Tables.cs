/*
 * Builds, at construction, the list of table definitions by calling GetDefinition on each
 * definition class in five groups. TableList keeps the order of the Add calls. The Events
 * definition is also put in TableToRecreateList, as the same object that sits in TableList. Both
 * lists are plain settable properties, so callers receive and may change or replace them directly.
 */
namespace Elronex.Database.Installer.Tables
{
	using System.Collections.Generic;
	using Elronex.Database.Installer.Database.TableDefinition;

	/// <summary>
	/// 	Try to organise tables using db modules
	/// </summary>
	internal class Tables
	{
		/// <summary>
		/// The order of these group calls sets the order of TableList: telemetry tables first,
		/// lookup tables last.
		/// </summary>
		public Tables()
		{
			// Both lists must exist before the group methods run, since those methods add to them
			// directly.
			this.TableList = new List<Table>();
			this.TableToRecreateList = new List<Table>();

			this.AddTelemetrySchema();
			this.AddG1ConfigurationSchema();
			this.AddM1ConfigurationSchema();
			this.AddUserManagementSchema();
			this.AddLookupSchema();
		}

		public List<Table> TableList { get; set; }

		public List<Table> TableToRecreateList { get; set; }

		/// <summary>
		/// Adds 20 telemetry table definitions, among them IncidentProtoBuf, whose TelemetryState
		/// column the UTC migration patch rewrites.
		/// </summary>
		private void AddTelemetrySchema()
		{
			this.TableList.Add(new CloudBuffer().GetDefinition());
			this.TableList.Add(new CloudRegistration().GetDefinition());
			this.TableList.Add(new Incident().GetDefinition());
			this.TableList.Add(new IncidentLink().GetDefinition());
			this.TableList.Add(new IncidentConnection().GetDefinition());
			this.TableList.Add(new IncidentData().GetDefinition());
			this.TableList.Add(new IncidentProtoBuf().GetDefinition());
			this.TableList.Add(new AlphaBase().GetDefinition());
			this.TableList.Add(new AlphaBaseLog().GetDefinition());
			this.TableList.Add(new AlphaScout().GetDefinition());
			this.TableList.Add(new AlphaScoutLog().GetDefinition());
			this.TableList.Add(new Altair().GetDefinition());
			this.TableList.Add(new AltairLog().GetDefinition());
			this.TableList.Add(new Sector().GetDefinition());
			this.TableList.Add(new SectorLink().GetDefinition());
			this.TableList.Add(new SectorLog().GetDefinition());
			this.TableList.Add(new Team().GetDefinition());
			this.TableList.Add(new TeamLink().GetDefinition());
			this.TableList.Add(new TeamLog().GetDefinition());
			this.TableList.Add(new TeamSector().GetDefinition());
		}

		/// <summary>
		/// Adds five G1 configuration table definitions.
		/// </summary>
		private void AddG1ConfigurationSchema()
		{
			this.TableList.Add(new G1Department().GetDefinition());
			this.TableList.Add(new G1Personnel().GetDefinition());
			this.TableList.Add(new G1PrimaryTask().GetDefinition());
			this.TableList.Add(new G1ResourceAssignment().GetDefinition());
			this.TableList.Add(new G1SystemConfig().GetDefinition());
		}

		/// <summary>
		/// Adds two M1 configuration table definitions.
		/// </summary>
		private void AddM1ConfigurationSchema()
		{
			this.TableList.Add(new M1PersonnelTag().GetDefinition());
			this.TableList.Add(new M1SystemConfig().GetDefinition());
		}

		/// <summary>
		/// Adds ten user-management table definitions.
		/// </summary>
		private void AddUserManagementSchema()
		{
			this.TableList.Add(new FilterSetting().GetDefinition());
			this.TableList.Add(new Person().GetDefinition());
			this.TableList.Add(new Right().GetDefinition());
			this.TableList.Add(new Role().GetDefinition());
			this.TableList.Add(new RoleRight().GetDefinition());
			this.TableList.Add(new User().GetDefinition());
			this.TableList.Add(new UserRole().GetDefinition());
			this.TableList.Add(new UserSetting().GetDefinition());
			this.TableList.Add(new UserState().GetDefinition());
			this.TableList.Add(new UserStateUser().GetDefinition());
		}

		private void AddLookupSchema()
		{
			this.TableList.Add(new BottleSetting().GetDefinition());
			this.TableList.Add(new BottleStandard().GetDefinition());
			// GlobalSetting holds the row whose Key is DatabaseMigrationVersion, read and written
			// by Migration.
			this.TableList.Add(new GlobalSetting().GetDefinition());
			// AlarmSetting brings its twelve seed rows along with its columns.
			this.TableList.Add(new AlarmSetting().GetDefinition());
			this.TableList.Add(new AlphaScoutSelfTestHistory().GetDefinition());
			this.TableList.Add(new AltairGasSetting().GetDefinition());
			this.TableList.Add(new ComboBoxContent().GetDefinition());
			this.TableList.Add(new DatalogRecord().GetDefinition());
			this.TableList.Add(new BottleSize().GetDefinition());

			// One Events definition object is put in both lists, so a change made through either
			// list shows in the other.
			var events = new Events().GetDefinition();
			this.TableToRecreateList.Add(events);
			this.TableList.Add(events);
			this.TableList.Add(new LicenseInfo().GetDefinition());
			this.TableList.Add(new Log().GetDefinition());
			this.TableList.Add(new LogSub().GetDefinition());
		}
	}
}

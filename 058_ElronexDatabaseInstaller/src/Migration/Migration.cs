/*
 * Reads a stored data-migration version number and then applies, in ascending FromVersion order,
 * each patch whose FromVersion is at least that number. Initialize must run before Execute,
 * because it fills the shared version and hasMigrationVersion fields that Execute and the version
 * write depend on. Each patch runs in its own transaction together with the write that records its
 * ToVersion. The version is stored as a text Value in the GlobalSetting row whose Key is
 * DatabaseMigrationVersion.
 */
namespace Elronex.Database.Installer.Migration
{
	using System;
	using System.Collections.Generic;
	using System.Data;
	using System.Linq;
	using System.Transactions;
	using Elronex.Library.Extensions;

	public class Migration : IMigration
	{
		/// <summary>
		/// Decides whether recording a version issues an UPDATE (row exists) or an INSERT (row
		/// absent).
		/// </summary>
		private bool hasMigrationVersion;

		private const int DEFAULT_VERSION_NUMBER = 0;

		private readonly IEnumerable<IMigrationPatch> patches;

		private readonly IDatabaseBase database;

		/// <summary>
		/// Set only by Initialize; without that call it stays 0.
		/// </summary>
		private int version;

		public Migration(IDatabaseBase databaseBase, IEnumerable<IMigrationPatch> availablePatches)
		{
			this.database = databaseBase;
			this.patches = availablePatches;
		}

		public void Initialize()
		{
			this.database.LogWriteLine("Checking for data migration version");
			this.version = this.GetMigrationVersionNumber();
			this.database.LogWriteLine(string.Format("Data migration version number found: {0}", this.version));
		}

		public void Execute()
		{
			IEnumerable<IMigrationPatch> patchesToApply = this.GetOrderedPatches(this.version);

			this.database.LogWriteLine(
				patchesToApply.Any() ? string.Format("{0} patches to apply", patchesToApply.Count()) : "No patches to apply");

			patchesToApply.ForEach(p => this.ApplyPatch(p));
			this.database.LogWriteLine("Data migration completed");
		}

		/// <summary>
		/// 	Retrieves the data migration version number. Returns 0 by default.
		/// </summary>
		private int GetMigrationVersionNumber()
		{
			var sql = "SELECT * FROM " + this.database.ConvertName("GlobalSetting") + " WHERE " +
				this.database.ConvertName("Key") + "=@P0";
			DataRowCollection result =
				this.database.ExecuteDataset(
					sql, new List<IDbDataParameter> { this.database.CreateParameter("@P0", "DatabaseMigrationVersion") }).Rows;
			// Zero or several matching rows both count as no version: the result is 0 and the
			// first write will INSERT.
			if (result.Count != 1)
			{
				this.hasMigrationVersion = false;
				return Migration.DEFAULT_VERSION_NUMBER;
			}

			this.hasMigrationVersion = true;
			var number = 0;
			// A row whose Value is not an integer still counts as present, so the result is 0 and
			// the later write UPDATEs that row.
			if (int.TryParse(result[0]["Value"].ToString(), out number) == false)
				return Migration.DEFAULT_VERSION_NUMBER;

			return number;
		}

		private IEnumerable<IMigrationPatch> GetOrderedPatches(int version)
		{
			// The filter looks only at FromVersion and never at ToVersion. For example, with a
			// stored version 1, a 0→1 patch is skipped and every patch from 1 upward runs.
			return this.patches.Where(p => p.FromVersion >= version).OrderBy(p => p.FromVersion);
		}

		private void ApplyPatch(IMigrationPatch patch)
		{
			this.database.LogWriteLine(string.Format("Apply patch {0} -> {1}", patch.FromVersion, patch.ToVersion));

			// If the patch or the version write throws, Complete is skipped, so both roll back
			// together and the exception stops the remaining patches. The timeout is set to
			// TimeSpan.MaxValue.
			using (var scope = new TransactionScope(TransactionScopeOption.Required, TimeSpan.MaxValue))
			{
				patch.Execute(this.database);
				this.UpdateToTargetVersion(patch.ToVersion);
				scope.Complete();
			}
		}

		private void UpdateToTargetVersion(int version)
		{
			// hasMigrationVersion is set after an INSERT, so a second patch in the same run
			// updates the row instead of inserting the same fixed ID again.
			string sql = this.hasMigrationVersion
				? "UPDATE " + this.database.ConvertName("GlobalSetting") + " SET " + this.database.ConvertName(
					"Value") + "=@P0 WHERE " + this.database.ConvertName("Key") + "=@P1"
				: "INSERT INTO " + this.database.ConvertName("GlobalSetting") + " (" + this.database.ConvertName(
					"Value") + ", " + this.database.ConvertName("Key") + ", " + this.database.ConvertName(
						"ID") + ", " + this.database.ConvertName("Category") + ") VALUES (@P0, @P1, @P2, @P3)";
			var parameters = new List<IDbDataParameter>
			{
				this.database.CreateParameter("@P0", version.ToString()), 
				this.database.CreateParameter("@P1", "DatabaseMigrationVersion")
			};

			if (this.hasMigrationVersion == false)
			{
				// The INSERT also needs a fixed row ID and Category 0, which the UPDATE does not
				// set.
				parameters.Add(this.database.CreateParameter("@P2", Guid.Parse("10000001-1001-1001-1001-100000000001")));
				parameters.Add(this.database.CreateParameter("@P3", 0));
			}

			this.database.ExecuteCommand(sql, parameters);
			this.hasMigrationVersion = true;
		}
	}
}

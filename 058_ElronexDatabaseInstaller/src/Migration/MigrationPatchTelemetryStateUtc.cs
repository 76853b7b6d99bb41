/*
 * A 0→1 migration patch that rewrites the TelemetryState blob of every IncidentProtoBuf row. Each
 * row is read into a shared buffer and deserialized with protobuf-net. Its nodes, teams and
 * sectors are rebuilt with the DateTime serialization mode, then written back under the Utc mode
 * through a buffered update. While the reader runs, a background action redraws a progress bar
 * about every 500 ms from the total and current counters that Execute shares with it. A failed row
 * is counted and left unchanged, and the count is logged at the end.
 */
namespace Elronex.Database.Installer.Migration
{

	using System;
	using System.Collections.Generic;
	using System.Data;
	using System.IO;
	using System.Linq;
	using System.Threading;
	using Elronex.AlphaService.Database;
	using Elronex.AlphaService.Messages.Helper;
	using Elronex.Library.Extensions;
	using Elronex.Library.Threading;
	using ProtoBuf;

	public class MigrationPatchTelemetryStateUtc : IMigrationPatch
	{
		/// <summary>
		/// The maximum number of bytes read per TelemetryState value (10,000,000).
		/// </summary>
		private const int BUFFER_SIZE = 10000000;

		private readonly IBackgroundFactory backgroundFactory;
    /// <summary>
    /// One buffer serves every row, so ReadFromReader copies out only the bytes read before the
    /// next row overwrites it.
    /// </summary>
    private readonly byte[] buffer = new byte[MigrationPatchTelemetryStateUtc.BUFFER_SIZE];

		public MigrationPatchTelemetryStateUtc(IBackgroundFactory backgroundFactory)
		{
			this.backgroundFactory = backgroundFactory;
		}

		public int FromVersion
		{
			get
			{
				return 0;
			}
		}

		public int ToVersion
		{
			get
			{
				return 1;
			}
		}

		/// <summary>
		/// Every row triggers its own buffered UPDATE, keyed by the row's ID.
		/// </summary>
		public void Execute(IDatabaseBase database)
		{
			string SQL_COUNT = "SELECT COUNT(*) FROM " + database.ConvertName("IncidentProtoBuf");
			string SQL_SELECT = "SELECT " + database.ConvertName("ID") + ", " + database.ConvertName("TelemetryState") + ", " + database.ConvertName("TelemetryStateHashMd5") + " FROM " + database.ConvertName("IncidentProtoBuf");
			string SQL_UPDATE = "UPDATE " + database.ConvertName("IncidentProtoBuf") + " SET " + database.ConvertName("TelemetryState") + "=@P0 WHERE " + database.ConvertName("ID") + "=@P1";

			long total = 0;
			int current = 0;

			// The closure reads total and current while the reader callback changes them. It
			// writes nothing until at least one row has been counted.
			var background = this.backgroundFactory.CreateBackgroundAction(() =>
			{
				if (current != 0)
				{
					this.Update(total, current, database);
				}
				Thread.Sleep(500);
			},
			true);
			background.Start("ui");

			// The count is taken after the background action starts; until then current is also 0,
			// so no bar is drawn.
			total = database.ExecuteScalar<long>(SQL_COUNT, null);
			int errors = 0;
			database.ExecuteReader(SQL_SELECT, reader =>
			{
				// Incremented before the try, so failed rows still advance the progress bar and
				// count in the final "of current" message.
				current++;
				try
				{
					var record = this.ReadFromReader(reader);
					var telemetryState = this.GetTelemetryState(record);
					this.TransformTelemetryState(telemetryState);
					this.SetTelemetryState(record, telemetryState);
					// A non-Ok result from the buffered update counts as a failed row, just like
					// an exception.
					if (database.ExecuteBufferedCommand(SQL_UPDATE, new List<IDbDataParameter> { database.CreateParameter("@P0", record.TelemetryState), database.CreateParameter("@P1", record.ID) }) != ExecuteCommandResult.Ok)
					{
						errors++;
					}
				}
				catch
				{
					// An exception from reading, deserializing, transforming or serializing comes
					// before the UPDATE, so that row stays as it was.
					errors++;
				}
				// The callback returns true for every row, whether it succeeded or failed.
				return true;
			}, null);
			// The background action is disposed before the final progress line, so that last line
			// is written only here.
			TypeExtensions.SafeDispose(ref background);
			// A final redraw shows the end count even if the last timer tick came before the final
			// rows.
			this.Update(total, current, database);
			// Ends the line that the carriage-return progress output kept overwriting.
			database.LogWriteLine(string.Empty);
			// The version still moves on afterwards, since the rows already converted must not be
			// converted a second time.
			if (errors > 0)
			{
				database.LogWriteLine(string.Format("{0} of {1} telemetry states could not be converted", errors, current));
			}
		}

		private Elronex.AlphaService.Telemetry.Messages.TelemetryState GetTelemetryState(IncidentProtoBuf record)
		{
			using (var stream = new MemoryStream(record.TelemetryState))
			{
				return Serializer.Deserialize<Elronex.AlphaService.Telemetry.Messages.TelemetryState>(stream);
			}

		}

		private void SetTelemetryState(IncidentProtoBuf record, Elronex.AlphaService.Telemetry.Messages.TelemetryState state)
		{
			using (var stream = new MemoryStream())
			{
				Serializer.Serialize(stream, state);
				stream.Seek(0, SeekOrigin.Begin);
				// ToArray copies the whole serialized stream into the record, replacing the bytes
				// that were read.
				record.TelemetryState = stream.ToArray();
			}
		}

		private void TransformTelemetryState(Elronex.AlphaService.Telemetry.Messages.TelemetryState state)
		{
			// DateTimeSerializeDefault is static shared state: each entry is read under the
			// DateTime mode and rewritten under the Utc mode, and the mode is left at Utc
			// afterwards. Nodes are assumed non-null, while teams and sectors are checked.
			for (int i = 0; i < state.nodes.Count; i++)
			{
				var node = new Elronex.AlphaService.Telemetry.TelemetryNode(state.nodes[i].Guid);
				ProtoBufExtensions.DateTimeSerializeDefault = DateTimeSerialize.DateTime;
				node.FromProtoBuf(state.nodes[i], new Elronex.AlphaService.Telemetry.Devices.IIcm[] { }, false);
				// started_at is read after FromProtoBuf while the mode is still DateTime, and it
				// is reassigned below after ToProtoBuf. The stored value therefore comes from this
				// conversion rather than from the rebuilt node.
				var startedAt = state.nodes[i].started_at.ToDateTime();
				ProtoBufExtensions.DateTimeSerializeDefault = DateTimeSerialize.Utc;
				state.nodes[i] = node.ToProtoBuf();
				state.nodes[i].started_at = startedAt.ToProtoBuf();
			}
			if (state.teams != null)
			{
				for (int i = 0; i < state.teams.teams.Count; i++)
				{
					var team = new Elronex.AlphaService.Telemetry.Team();
					ProtoBufExtensions.DateTimeSerializeDefault = DateTimeSerialize.DateTime;
					team.FromProtoBuf(state.teams.teams[i]);
					ProtoBufExtensions.DateTimeSerializeDefault = DateTimeSerialize.Utc;
					state.teams.teams[i] = team.ToProtoBuf();
				}
			}
			if (state.sectors != null)
			{
				for (int i = 0; i < state.sectors.sectors.Count; i++)
				{
					var sector = new Elronex.AlphaService.Telemetry.Sector();
					ProtoBufExtensions.DateTimeSerializeDefault = DateTimeSerialize.DateTime;
					sector.FromProtoBuf(state.sectors.sectors[i]);
					ProtoBufExtensions.DateTimeSerializeDefault = DateTimeSerialize.Utc;
					state.sectors.sectors[i] = sector.ToProtoBuf();
				}
			}
		}

		private void Update(long total, int current, IDatabaseBase database)
		{

			// Bar is 50 characters wide; with total 200 and current 50 it shows 12 stars. With
			// total 0 (no telemetry rows) the bar stays empty.
			var starCount = total == 0 ? 0 : (int)Math.Truncate(current / (total + 0f) * 50);
			var bar = new string('*', starCount);
			while (bar.Length < 50) bar += " ";
			// The leading carriage return makes each call overwrite the same console line.
			// Math.Min keeps the shown count from going past total.
			var progressLine = string.Format("\r[{0}] - {1} of {2}", bar, Math.Min(current, total), total);
			database.LogWrite(progressLine);

		}

		private IncidentProtoBuf ReadFromReader(IDbDataReader reader)
		{
			var id = reader.GetGuid(0);
			// The value is read from column 1 into the shared buffer, at most BUFFER_SIZE bytes.
			var bytesRead = (int)reader.GetBytes(1, 0, this.buffer, 0, MigrationPatchTelemetryStateUtc.BUFFER_SIZE);
			var hash = reader.GetString(2);
			return new IncidentProtoBuf() { ID = id, TelemetryStateHashMd5 = hash, TelemetryState = this.buffer.Take(bytesRead).ToArray() };
		}
	}
}

/*
 * Describes an Entity Framework 6 data context as a set of DbSet tables plus a raw SQL helper and
 * a save call, so other code can depend on this shape instead of one concrete context class. Adds,
 * edits and removals made through the DbSet properties stay in memory until SaveChanges writes
 * them.
 */
namespace Elronex.AlphaService.Database
{
using System.Data.Entity;
using System.Data.Entity.Infrastructure;

public interface IAlphaControlContext
{
    DbSet<AlarmSetting> AlarmSettings { get; set; }
    DbSet<AlphaBase> AlphaBases { get; set; }
    DbSet<AlphaBaseLog> AlphaBaseLogs { get; set; }
    DbSet<AlphaScout> AlphaScouts { get; set; }
    DbSet<AlphaScoutLog> AlphaScoutLogs { get; set; }
    DbSet<AlphaScoutSelfTestHistory> AlphaScoutSelfTestHistories { get; set; }
    DbSet<Altair> Altairs { get; set; }
    DbSet<AltairGasSetting> AltairGasSettings { get; set; }
    DbSet<AltairLog> AltairLogs { get; set; }
    DbSet<BottleSetting> BottleSettings { get; set; }
    DbSet<ComboBoxContent> ComboBoxContents { get; set; }
    DbSet<Event> Events { get; set; }
    DbSet<FilterSetting> FilterSettings { get; set; }
    DbSet<GlobalSetting> GlobalSettings { get; set; }
    DbSet<Incident> Incidents { get; set; }
    DbSet<IncidentConnection> IncidentConnections { get; set; }
    DbSet<IncidentData> IncidentDatas { get; set; }
    DbSet<IncidentProtoBuf> IncidentProtoBufs { get; set; }
    DbSet<LicenseInfo> LicenseInfoes { get; set; }
    DbSet<Log> Logs { get; set; }
    DbSet<LogSub> LogSubs { get; set; }
    DbSet<Person> People { get; set; }
    DbSet<Right> Rights { get; set; }
    DbSet<Role> Roles { get; set; }
    DbSet<Sector> Sectors { get; set; }
    DbSet<SectorLink> SectorLinks { get; set; }
    DbSet<SectorLog> SectorLogs { get; set; }
    DbSet<Team> Teams { get; set; }
    DbSet<TeamLink> TeamLinks { get; set; }
    DbSet<TeamLog> TeamLogs { get; set; }
    DbSet<TeamSector> TeamSectors { get; set; }
    DbSet<User> Users { get; set; }
    DbSet<UserSetting> UserSettings { get; set; }
    DbSet<UserState> UserStates { get; set; }

    /// <summary>
    /// Holds the helper for raw SQL and server-side queries that sit outside the DbSet tables; the
    /// helper is disposable, so its lifetime must be handled by the code that supplies it.
    /// </summary>
    IDbExtension DbExtension { get; set; }

    /// <summary>
    /// Writes the pending changes from every DbSet in one call and returns the number of entries
    /// written.
    /// </summary>
    int SaveChanges();
}
}

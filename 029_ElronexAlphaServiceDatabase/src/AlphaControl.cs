/*
 * Sets up an Entity Framework 6 context over the Alpha database, with one DbSet per table and one
 * mapping configuration per entity. The constructor chosen fixes the connection source: a named
 * connection string from the configuration file, a raw connection string, or an existing
 * DbConnection. The last two also take a schema, kept in _schema and applied when the model is
 * built. The static constructor turns off database initialization, so the context works against an
 * existing database. Dispose releases the attached DbExtension before the context itself.
 */
namespace Elronex.AlphaService.Database
{
    using System.Data.Common;
    using System.Data.Entity;

    using Elronex.AlphaService.Database.Models;
    using Elronex.AlphaService.Database.Models.Mapping;

    /// <summary>
    /// Also implements IAlphaControlContext, so callers can depend on the interface rather than on
    /// this concrete context.
    /// </summary>
    public class AlphaControl : DbContext, IAlphaControlContext
    {
        /// <summary>
        /// Null when the parameterless constructor is used, and then OnModelCreating sets no
        /// default schema, so EF falls back to its own default schema.
        /// </summary>
        private string _schema;

        /// <summary>
        /// Constructor for initializing the Context for EF
        /// with the AlphaControl connection string from the configuration file.
        /// </summary>
        public AlphaControl()
            : base("Name=AlphaControl")
        {

        }

        /// <summary>
        /// EF Default Contructor with Connection String
        /// </summary>
        public AlphaControl(string connectionString, string schema) : base(connectionString)
        {
            // Only stored here; it takes effect when EF builds the model in OnModelCreating, and
            // EF6 caches that model per context type, so the schema seen at the first build is the
            // one later instances use.
            _schema = schema;
        }

        /// <summary>
        /// EF Connection Contructor with Conncention and Schema
        /// </summary>
        public AlphaControl(DbConnection connection, string schema) : base(connection, true)
        {
            // Passing true as contextOwnsConnection means disposing this context also disposes the
            // supplied connection, so the caller must not reuse it afterwards.
            _schema = schema;
        }
        /// <summary>
        /// Runs once per process, before any instance is created.
        /// </summary>
        static AlphaControl()
        {
            // A null initializer stops EF from creating, checking or migrating the database on
            // first use; the tables must already exist and match the mappings.
            System.Data.Entity.Database.SetInitializer<AlphaControl>(null);
        }

        /// <summary>
        /// Set from outside after construction; the context takes ownership of it and disposes it
        /// in Dispose.
        /// </summary>
        public IDbExtension DbExtension { get; set; }

        /// <summary>
        /// Each set is filled and saved through the matching Map class registered in
        /// OnModelCreating; the property names, some singular and some plural, are what queries
        /// use, so renaming one breaks callers.
        /// </summary>
        public virtual DbSet<AlarmSetting> AlarmSettings { get; set; }
        public virtual DbSet<AlphaBase> AlphaBases { get; set; }
        public virtual DbSet<AlphaBaseLog> AlphaBaseLogs { get; set; }
        public virtual DbSet<AlphaScout> AlphaScouts { get; set; }
        public virtual DbSet<AlphaScoutLog> AlphaScoutLogs { get; set; }
        public virtual DbSet<AlphaScoutSelfTestHistory> AlphaScoutSelfTestHistories { get; set; }
        public virtual DbSet<Altair> Altairs { get; set; }
        public virtual DbSet<AltairGasSetting> AltairGasSettings { get; set; }
        public virtual DbSet<AltairLog> AltairLogs { get; set; }
        public virtual DbSet<BottleSetting> BottleSettings { get; set; }
        public virtual DbSet<BottleSize> BottleSize { get; set; }
        public virtual DbSet<BottleStandard> BottleStandards { get; set; }
        public virtual DbSet<CloudBuffer> CloudBuffer { get; set; }
        public virtual DbSet<CloudRegistration> CloudRegistration { get; set; }
        public virtual DbSet<ComboBoxContent> ComboBoxContents { get; set; }
        public virtual DbSet<DatalogRecord> DatalogRecords { get; set; }
        public virtual DbSet<Event> Events { get; set; }
        public virtual DbSet<FilterSetting> FilterSettings { get; set; }
        public virtual DbSet<G1Department> G1Department { get; set; }
        public virtual DbSet<G1Personnel> G1Personnel { get; set; }
        public virtual DbSet<G1PrimaryTask> G1PrimaryTask { get; set; }
        public virtual DbSet<G1ResourceAssignment> G1ResourceAssignment { get; set; }
        public virtual DbSet<G1SystemConfig> G1SystemConfig { get; set; }
        public virtual DbSet<GlobalSetting> GlobalSettings { get; set; }
        public virtual DbSet<Incident> Incidents { get; set; }
        public virtual DbSet<IncidentConnection> IncidentConnections { get; set; }
        public virtual DbSet<IncidentData> IncidentDatas { get; set; }
        public virtual DbSet<IncidentLink> IncidentLinks { get; set; }
        public virtual DbSet<IncidentProtoBuf> IncidentProtoBufs { get; set; }
        public virtual DbSet<LicenseInfo> LicenseInfoes { get; set; }
        public virtual DbSet<Log> Logs { get; set; }
        public virtual DbSet<LogSub> LogSubs { get; set; }
        public virtual DbSet<M1PersonnelTag> M1PersonnelTag { get; set; }
        public virtual DbSet<M1SystemConfig> M1SystemConfig { get; set; }
        public virtual DbSet<Person> People { get; set; }
        public virtual DbSet<Right> Rights { get; set; }
        public virtual DbSet<Role> Roles { get; set; }
        public virtual DbSet<Sector> Sectors { get; set; }
        public virtual DbSet<SectorLink> SectorLinks { get; set; }
        public virtual DbSet<SectorLog> SectorLogs { get; set; }
        public virtual DbSet<Team> Teams { get; set; }
        public virtual DbSet<TeamLink> TeamLinks { get; set; }
        public virtual DbSet<TeamLog> TeamLogs { get; set; }
        public virtual DbSet<TeamSector> TeamSectors { get; set; }
        public virtual DbSet<User> Users { get; set; }
        public virtual DbSet<UserSetting> UserSettings { get; set; }
        public virtual DbSet<UserState> UserStates { get; set; }

        /// <summary>
        /// EF calls this when it first builds the model for this context type, not on every
        /// construction.
        /// </summary>
        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // A null, empty or whitespace schema skips HasDefaultSchema, so the schema passed to a
            // constructor is optional.
            if (!string.IsNullOrWhiteSpace(_schema))
            {
                modelBuilder.HasDefaultSchema(_schema);
            }
            // Each entity set above needs its map added here, or EF maps that entity by convention
            // instead of by its Map class.
            modelBuilder.Configurations.Add(new AlarmSettingMap());
            modelBuilder.Configurations.Add(new AlphaBaseMap());
            modelBuilder.Configurations.Add(new AlphaBaseLogMap());
            modelBuilder.Configurations.Add(new AlphaScoutMap());
            modelBuilder.Configurations.Add(new AlphaScoutLogMap());
            modelBuilder.Configurations.Add(new AlphaScoutSelfTestHistoryMap());
            modelBuilder.Configurations.Add(new AltairMap());
            modelBuilder.Configurations.Add(new AltairGasSettingMap());
            modelBuilder.Configurations.Add(new AltairLogMap());
            modelBuilder.Configurations.Add(new BottleSettingMap());
            modelBuilder.Configurations.Add(new BottleSizeMap());
            modelBuilder.Configurations.Add(new BottleStandardMap());
            modelBuilder.Configurations.Add(new CloudBufferMap());
            modelBuilder.Configurations.Add(new CloudRegistrationMap());
            modelBuilder.Configurations.Add(new ComboBoxContentMap());
            modelBuilder.Configurations.Add(new DatalogRecordMap());
            modelBuilder.Configurations.Add(new EventMap());
            modelBuilder.Configurations.Add(new FilterSettingMap());
            modelBuilder.Configurations.Add(new G1DepartmentMap());
            modelBuilder.Configurations.Add(new G1PersonnelMap());
            modelBuilder.Configurations.Add(new G1PrimaryTaskMap());
            modelBuilder.Configurations.Add(new G1ResourceAssignmentMap());
            modelBuilder.Configurations.Add(new G1SystemConfigMap());
            modelBuilder.Configurations.Add(new GlobalSettingMap());
            modelBuilder.Configurations.Add(new IncidentMap());
            modelBuilder.Configurations.Add(new IncidentConnectionMap());
            modelBuilder.Configurations.Add(new IncidentDataMap());
            modelBuilder.Configurations.Add(new IncidentLinkMap());
            modelBuilder.Configurations.Add(new IncidentProtoBufMap());
            modelBuilder.Configurations.Add(new LicenseInfoMap());
            modelBuilder.Configurations.Add(new LogMap());
            modelBuilder.Configurations.Add(new LogSubMap());
            modelBuilder.Configurations.Add(new M1PersonnelTagMap());
            modelBuilder.Configurations.Add(new M1SystemConfigMap());
            modelBuilder.Configurations.Add(new PersonMap());
            modelBuilder.Configurations.Add(new RightMap());
            modelBuilder.Configurations.Add(new RoleMap());
            modelBuilder.Configurations.Add(new SectorMap());
            modelBuilder.Configurations.Add(new SectorLinkMap());
            modelBuilder.Configurations.Add(new SectorLogMap());
            modelBuilder.Configurations.Add(new TeamMap());
            modelBuilder.Configurations.Add(new TeamLinkMap());
            modelBuilder.Configurations.Add(new TeamLogMap());
            modelBuilder.Configurations.Add(new TeamSectorMap());
            modelBuilder.Configurations.Add(new UserMap());
            modelBuilder.Configurations.Add(new UserSettingMap());
            modelBuilder.Configurations.Add(new UserStateMap());

        }

        /// <summary>
        /// Runs for both explicit Dispose and the finalizer path, since the base class routes both
        /// through this override.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (DbExtension != null)
            {
                DbExtension.Dispose();
                // Clearing the reference makes a second Dispose call skip the extension instead of
                // disposing it twice.
                DbExtension = null;
            }

            // Called last so the extension is released while the context is still usable.
            base.Dispose(disposing);
        }

    }
}

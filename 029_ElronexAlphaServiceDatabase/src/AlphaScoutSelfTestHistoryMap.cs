namespace Elronex.AlphaService.Database
{
    using System.Data.Entity.ModelConfiguration;

    /// <summary>
    /// Maps AlphaScoutSelfTestHistory, one row per self test.
    /// </summary>
    public class AlphaScoutSelfTestHistoryMap : EntityTypeConfiguration<AlphaScoutSelfTestHistory>
    {
        /// <summary>
        /// There is no relationship here: a row links to a scout only through ScoutSerialNumber,
        /// which is limited to 20 characters, not through a foreign key.
        /// </summary>
        public AlphaScoutSelfTestHistoryMap()
        {
            // Primary Key
            HasKey(t => t.ID);

            // Properties
            Property(t => t.ScoutSerialNumber).HasMaxLength(20);

            // Table & Column Mappings
            ToTable("AlphaScoutSelfTestHistory");
            Property(t => t.ID).HasColumnName("ID");
            Property(t => t.PerformedAt).HasColumnName("PerformedAt");
            Property(t => t.ScoutSerialNumber).HasColumnName("ScoutSerialNumber");
            Property(t => t.TestSuccessful).HasColumnName("TestSuccessful");
        }
    }
}

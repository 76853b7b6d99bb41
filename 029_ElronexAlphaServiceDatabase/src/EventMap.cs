namespace Elronex.AlphaService.Database
{
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data.Entity.ModelConfiguration;

    /// <summary>
    /// Maps Event to the table Events; its key is the event type number, set by the installer's seed data.
    /// </summary>
    public class EventMap : EntityTypeConfiguration<Event>
    {
        public EventMap()
        {
            // Primary Key
            HasKey(t => t.ID);
            Property(t => t.ID).HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);

            // Properties
            Property(t => t.Name).HasMaxLength(250);
            Property(t => t.ResourceKey).HasMaxLength(50);

            // Table & Column Mappings
            ToTable("Events");
            Property(t => t.ID).HasColumnName("ID");
            Property(t => t.Name).HasColumnName("Name");
            Property(t => t.IsAlphaBase).HasColumnName("IsAlphaBase");
            Property(t => t.IsAlphaScout).HasColumnName("IsAlphaScout");
            Property(t => t.IsAltair).HasColumnName("IsAltair");
            Property(t => t.IsTeam).HasColumnName("IsTeam");
            Property(t => t.IsSector).HasColumnName("IsSector");
            Property(t => t.ResourceKey).HasColumnName("ResourceKey");
        }
    }
}

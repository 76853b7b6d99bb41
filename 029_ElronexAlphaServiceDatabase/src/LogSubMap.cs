/*
 * Maps LogSub to the LogSub table. Each row belongs to exactly one Log through the non-nullable
 * LogID foreign key and is reachable from Log.LogSubs. Value must be non-null but has no length
 * cap here.
 */
using System.Data.Entity.ModelConfiguration;

namespace Elronex.AlphaService.Database
{
    public class LogSubMap : EntityTypeConfiguration<LogSub>
    {
        public LogSubMap()
        {
            // Primary Key
            HasKey(t => t.ID);

            // Properties
            Property(t => t.Value).IsRequired();

            // Table & Column Mappings
            ToTable("LogSub");
            Property(t => t.ID).HasColumnName("ID");
            Property(t => t.LogID).HasColumnName("LogID");
            Property(t => t.LogValueType).HasColumnName("LogValueType");
            Property(t => t.Value).HasColumnName("Value");

            // Relationships
            HasRequired(t => t.Log)
                .WithMany(t => t.LogSubs)
                .HasForeignKey(d => d.LogID);

        }
    }
}

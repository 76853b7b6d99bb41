/*
 * Maps Log to the Log table keyed by ID. UserName, NameOfSetting, OldValue and NewValue must all
 * be non-null and at most 256 characters, or EF validation fails the save. LogSub rows hang off a
 * Log through LogSubMap.
 */
using System.Data.Entity.ModelConfiguration;

namespace Elronex.AlphaService.Database
{
    public class LogMap : EntityTypeConfiguration<Log>
    {
        public LogMap()
        {
            // Primary Key
            HasKey(t => t.ID);

            // Properties
            Property(t => t.UserName).IsRequired().HasMaxLength(256);
            Property(t => t.NameOfSetting).IsRequired().HasMaxLength(256);
            Property(t => t.OldValue).IsRequired().HasMaxLength(256);
            // Because OldValue is required, a row whose setting had no earlier value still needs a
            // non-null OldValue.
            Property(t => t.NewValue).IsRequired().HasMaxLength(256);

            // Table & Column Mappings
            ToTable("Log");
            Property(t => t.ID).HasColumnName("ID");
            Property(t => t.TimeStamp).HasColumnName("TimeStamp");
            Property(t => t.UserName).HasColumnName("UserName");
            Property(t => t.NameOfSetting).HasColumnName("NameOfSetting");
            Property(t => t.OldValue).HasColumnName("OldValue");
            Property(t => t.NewValue).HasColumnName("NewValue");
        }
    }
}

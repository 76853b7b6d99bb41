namespace Elronex.AlphaService.Database
{
    using System.Data.Entity.ModelConfiguration;

    /// <summary>
    /// Maps AlphaScoutLog; Type is the event row the entry refers to.
    /// </summary>
    public class AlphaScoutLogMap : EntityTypeConfiguration<AlphaScoutLog>
    {
        /// <summary>
        /// Each log row requires both a scout and an event.
        /// </summary>
        public AlphaScoutLogMap()
        {
            // Primary Key
            HasKey(t => t.ID);

            // Properties
            Property(t => t.UserName).HasMaxLength(250);

            // Table & Column Mappings
            ToTable("AlphaScoutLog");
            Property(t => t.ID).HasColumnName("ID");
            Property(t => t.AlphaScoutID).HasColumnName("AlphaScoutID");
            Property(t => t.TimeStamp).HasColumnName("TimeStamp");
            Property(t => t.Type).HasColumnName("Type");
            Property(t => t.Confirmed).HasColumnName("Confirmed");
            Property(t => t.Ended).HasColumnName("Ended");
            Property(t => t.Pressure).HasColumnName("Pressure");
            Property(t => t.Temperature).HasColumnName("Temperature");
            Property(t => t.Battery).HasColumnName("Battery");
            Property(t => t.Severity).HasColumnName("Severity");
            Property(t => t.UserName).HasColumnName("UserName");
            Property(t => t.AlarmState).HasColumnName("AlarmState");
            Property(t => t.ConfirmedState).HasColumnName("ConfirmedState");

            // Relationships
            HasRequired(t => t.AlphaScout)
                .WithMany(t => t.AlphaScoutLogs)
                .HasForeignKey(d => d.AlphaScoutID);
            // Type is the foreign key to Event, so every Type value must match an existing event
            // row.
            HasRequired(t => t.Event)
                .WithMany(t => t.AlphaScoutLogs)
                .HasForeignKey(d => d.Type);
        }
    }
}

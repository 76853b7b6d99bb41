namespace Elronex.AlphaService.Database
{
    using System.Data.Entity.ModelConfiguration;

    /// <summary>
    /// Maps AltairLog; Type is the event row the entry refers to.
    /// </summary>
    public class AltairLogMap : EntityTypeConfiguration<AltairLog>
    {
        /// <summary>
        /// Both relationships are required. A log row saves only if its Altair exists and an event
        /// row exists whose key equals Type.
        /// </summary>
        public AltairLogMap()
        {
            // Primary Key
            HasKey(t => t.ID);

            // Properties
            Property(t => t.Username).HasMaxLength(250);

            // Table & Column Mappings
            ToTable("AltairLog");
            Property(t => t.ID).HasColumnName("ID");
            Property(t => t.AltairID).HasColumnName("AltairID");
            Property(t => t.TimeStamp).HasColumnName("TimeStamp");
            // Type is the foreign key to the event, not a free number; the relationship below maps
            // it.
            Property(t => t.Type).HasColumnName("Type");
            Property(t => t.Confirmed).HasColumnName("Confirmed");
            Property(t => t.Ended).HasColumnName("Ended");
            // The column keeps this spelling. Renaming only the property leaves the mapping on
            // this column name.
            Property(t => t.Serverity).HasColumnName("Serverity");
            Property(t => t.GasNumber).HasColumnName("GasNumber");
            Property(t => t.Value).HasColumnName("Value");
            Property(t => t.Username).HasColumnName("Username");
            Property(t => t.AlarmState).HasColumnName("AlarmState");
            Property(t => t.ConfirmedState).HasColumnName("ConfirmedState");

            // Relationships
            HasRequired(t => t.Altair)
                .WithMany(t => t.AltairLogs)
                .HasForeignKey(d => d.AltairID);
            HasRequired(t => t.Event)
                .WithMany(t => t.AltairLogs)
                .HasForeignKey(d => d.Type);
        }
    }
}

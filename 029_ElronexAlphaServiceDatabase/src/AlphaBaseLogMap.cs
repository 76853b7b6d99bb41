/*
 * Entity Framework fluent configuration for AlphaBaseLog: table AlphaBaseLog, key ID, a required
 * UserName of up to 512 characters, and columns named after their properties. It also sets up two
 * required links. Each log points to one AlphaBase through AlphaBaseID and to one Event through
 * Type, and each parent lists its logs in its AlphaBaseLogs collection.
 */
using System.Data.Entity.ModelConfiguration;

namespace Elronex.AlphaService.Database
{
	public class AlphaBaseLogMap : EntityTypeConfiguration<AlphaBaseLog>
    {
        public AlphaBaseLogMap()
        {
            // Primary Key
			this.HasKey(t => t.ID);

            // Properties
            this.Property (t => t.UserName)
                .IsRequired ()
                .HasMaxLength (512);


            // Table & Column Mappings
            this.ToTable("AlphaBaseLog");
			this.Property(t => t.ID).HasColumnName("ID");
			this.Property(t => t.AlphaBaseID).HasColumnName("AlphaBaseID");
            this.Property(t => t.TimeStamp).HasColumnName("TimeStamp");
            this.Property(t => t.Type).HasColumnName("Type");
            this.Property(t => t.Confirmed).HasColumnName("Confirmed");
            this.Property(t => t.Ended).HasColumnName("Ended");
            this.Property(t => t.Severity).HasColumnName("Severity");
            this.Property(t => t.Battery).HasColumnName("Battery");
            this.Property(t => t.UserName).HasColumnName("UserName");
            this.Property(t => t.AlarmState).HasColumnName("AlarmState");
            this.Property(t => t.ConfirmedState).HasColumnName("ConfirmedState");

            // Relationships
            this.HasRequired(t => t.AlphaBase)
                .WithMany(t => t.AlphaBaseLogs)
                .HasForeignKey(d => d.AlphaBaseID);
            // Type doubles as the foreign key to Event, so every stored Type value must equal the
            // key of an existing Event row.
            this.HasRequired(t => t.Event)
                .WithMany(t => t.AlphaBaseLogs)
                .HasForeignKey(d => d.Type);

        }
    }
}

/*
 * Maps M1PersonnelTag entities to the M1PersonnelTag table with ID as key, a required
 * FirefighterName and an optional TeamName, each capped at 140 characters, so a longer name fails
 * validation when saved.
 */
using System.Data.Entity.ModelConfiguration;

namespace Elronex.AlphaService.Database
{
    public class M1PersonnelTagMap : EntityTypeConfiguration<M1PersonnelTag>
    {
        public M1PersonnelTagMap()
        {

            // Primary Key
            HasKey(t => t.ID);

            // Properties
            Property(t => t.FirefighterName)
                .IsRequired()
                .HasMaxLength(140);

            Property(t => t.TeamName)
                .HasMaxLength(140);

            // Table & Column Mappings
            ToTable("M1PersonnelTag");
            Property(t => t.ID).HasColumnName("ID");
            Property(t => t.FirefighterName).HasColumnName("FirefighterName");
            Property(t => t.TeamName).HasColumnName("TeamName");
        }
    }
}

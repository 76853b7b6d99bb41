/*
 * Maps Role to the Role table and links roles and users many-to-many through the UserRole join
 * table.
 */
using System.Data.Entity.ModelConfiguration;

namespace Elronex.AlphaService.Database
{
    public class RoleMap : EntityTypeConfiguration<Role>
    {
        public RoleMap()
        {
            // Primary Key
            HasKey(t => t.ID);

            // Properties
            Property(t => t.Name).IsRequired().HasMaxLength(256);

            // Table & Column Mappings
            ToTable("Role");
            Property(t => t.ID).HasColumnName("ID");
            Property(t => t.Name).HasColumnName("Name");

            // Relationships
            HasMany(t => t.Users)
                .WithMany(t => t.Roles)
                .Map(m =>
                {
                    m.ToTable("UserRole");
                    // The left key belongs to the entity configured here, so RoleID holds the Role
                    // key and UserID the user key. The pairing must match if the link is also
                    // configured from the user side.
                    m.MapLeftKey("RoleID");
                    m.MapRightKey("UserID");
                });

        }
    }
}

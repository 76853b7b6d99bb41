/*
 * Maps Right to the Right table and links rights and roles many-to-many through the RoleRight join
 * table.
 */
using System.Data.Entity.ModelConfiguration;

namespace Elronex.AlphaService.Database
{
    public class RightMap : EntityTypeConfiguration<Right>
    {
        public RightMap()
        {
            // Primary Key
            HasKey(t => t.ID);

            // Properties
            Property(t => t.Name).IsRequired().HasMaxLength(100);

            // Table & Column Mappings
            ToTable("Right");
            Property(t => t.ID).HasColumnName("ID");
            Property(t => t.Name).HasColumnName("Name");

            // Relationships
            HasMany(t => t.Roles)
                .WithMany(t => t.Rights)
                .Map(m =>
                {
                    // MapLeftKey names the column for the entity configured here. So RightID holds
                    // the Right key and RoleID the Role key, and swapping the two calls would swap
                    // the columns.
                    m.ToTable("RoleRight");
                    m.MapLeftKey("RightID");
                    m.MapRightKey("RoleID");
                });

        }
    }
}

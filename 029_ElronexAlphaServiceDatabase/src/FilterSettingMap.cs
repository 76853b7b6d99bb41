/*
 * Configures how Entity Framework stores FilterSetting: its key, column names, length limits and
 * the required link to its user.
 */
namespace Elronex.AlphaService.Database
{
    using System.Data.Entity.ModelConfiguration;

    /// <summary>
    /// Maps FilterSetting; each filter belongs to one user.
    /// </summary>
    public class FilterSettingMap : EntityTypeConfiguration<FilterSetting>
    {
        public FilterSettingMap()
        {
            // Primary Key
            HasKey(t => t.ID);

            // Properties
            Property(t => t.FilterName).HasMaxLength(50);
            // Max lengths are checked by Entity Framework's validation when it runs on save.
            Property(t => t.FilterDesc).HasMaxLength(500);

            // Table & Column Mappings
            ToTable("FilterSetting");
            Property(t => t.ID).HasColumnName("ID");
            Property(t => t.FilterType).HasColumnName("FilterType");
            Property(t => t.FilterName).HasColumnName("FilterName");
            Property(t => t.FilterDesc).HasColumnName("FilterDesc");
            // UserId is also the foreign key of the required User relationship below, whose
            // inverse is the user's FilterSettings collection.
            Property(t => t.UserId).HasColumnName("UserId");
            Property(t => t.FilterObject).HasColumnName("FilterObject");

            // Relationships
            HasRequired(t => t.User)
                .WithMany(t => t.FilterSettings)
                .HasForeignKey(d => d.UserId);
        }
    }
}

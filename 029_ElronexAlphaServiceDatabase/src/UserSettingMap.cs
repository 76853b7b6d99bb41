namespace Elronex.AlphaService.Database
{
    using System.Data.Entity.ModelConfiguration;

    /// <summary>
    /// Maps UserSetting; each setting belongs to one user.
    /// </summary>
    public class UserSettingMap : EntityTypeConfiguration<UserSetting>
    {
        public UserSettingMap()
        {
            // Primary Key
            HasKey(t => t.ID);

            // Properties
            Property(t => t.Value).HasMaxLength(250);

            // Table & Column Mappings
            ToTable("UserSetting");
            Property(t => t.ID).HasColumnName("ID");
            Property(t => t.UserID).HasColumnName("UserID");
            Property(t => t.Key).HasColumnName("Key");
            Property(t => t.Value).HasColumnName("Value");

            // Relationships
            HasRequired(t => t.User)
                .WithMany(t => t.UserSettings)
                .HasForeignKey(d => d.UserID);
        }
    }
}

namespace Elronex.AlphaService.Database
{
    using System.Data.Entity.ModelConfiguration;

    /// <summary>
    /// Maps UserState, the state flags users can have.
    /// </summary>
    public class UserStateMap : EntityTypeConfiguration<UserState>
    {
        public UserStateMap()
        {
            // Primary Key
            HasKey(t => t.ID);

            // Properties
            Property(t => t.ResourceKey).HasMaxLength(50);

            // Table & Column Mappings
            ToTable("UserState");
            Property(t => t.ID).HasColumnName("ID");
            Property(t => t.ResourceKey).HasColumnName("ResourceKey");
        }
    }
}

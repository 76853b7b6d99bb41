namespace Elronex.AlphaService.Database
{
    using System.Data.Entity.ModelConfiguration;

    /// <summary>
    /// Maps User; its person holds the names, and its states are joined through UserStateUser.
    /// </summary>
    public class UserMap : EntityTypeConfiguration<User>
    {
        /// <summary>
        /// UserName and Password are capped at 250 characters. A user needs an existing person.
        /// </summary>
        public UserMap()
        {
            // Primary Key
            HasKey(t => t.ID);

            // Properties
            Property(t => t.UserName).HasMaxLength(250);
            Property(t => t.Password).HasMaxLength(250);

            // Table & Column Mappings
            ToTable("User");
            Property(t => t.ID).HasColumnName("ID");
            Property(t => t.PersonID).HasColumnName("PersonID");
            Property(t => t.UserName).HasColumnName("UserName");
            Property(t => t.Password).HasColumnName("Password");
            Property(t => t.UserImage).HasColumnName("UserImage");

            // Relationships
            HasRequired(t => t.Person)
                .WithMany(t => t.Users)
                .HasForeignKey(d => d.PersonID);
            // No entity class exists for UserStateUser; its rows are written when a user's
            // UserStates or a state's Users collection changes.
            HasMany(t => t.UserStates)
                .WithMany(t => t.Users)
                .Map(m =>
                {
                    m.ToTable("UserStateUser");
                    // UserID refers to this user and UserStateID to the state; swapping the two
                    // would join the wrong columns.
                    m.MapLeftKey("UserID");
                    m.MapRightKey("UserStateID");
                });
        }
    }
}

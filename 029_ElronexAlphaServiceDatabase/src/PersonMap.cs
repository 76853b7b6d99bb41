/*
 * Maps Person to the Person table keyed by ID. LastName and FirstName must both be non-null and at
 * most 256 characters, and EF validation fails the save if either rule is broken.
 */
using System.Data.Entity.ModelConfiguration;

namespace Elronex.AlphaService.Database
{
    public class PersonMap : EntityTypeConfiguration<Person>
    {
        public PersonMap()
        {
            // Primary Key
            HasKey(t => t.ID);

            // Properties
            Property(t => t.LastName).IsRequired().HasMaxLength(256);
            Property(t => t.FirstName).IsRequired().HasMaxLength(256);

            // Table & Column Mappings
            ToTable("Person");
            Property(t => t.ID).HasColumnName("ID");
            Property(t => t.LastName).HasColumnName("LastName");
            Property(t => t.FirstName).HasColumnName("FirstName");
        }
    }
}

/*
 * Maps CloudRegistration entities to the CloudRegistration table with ID as key. NodeName, limited
 * to 255 characters, and the LocalID, CloudID and CustomerID strings, limited to 100 each, are
 * required, so saving a registration that leaves any of them null or too long fails Entity
 * Framework validation.
 */
using System.Data.Entity.ModelConfiguration;

namespace Elronex.AlphaService.Database
{
    public class CloudRegistrationMap : EntityTypeConfiguration<CloudRegistration>
    {
        public CloudRegistrationMap()
        {
            // Primary Key
            HasKey(t => t.ID);

            // Properties
            Property(t => t.NodeName)
                .IsRequired()
                .HasMaxLength(255);

            Property(t => t.LocalID)
                .IsRequired()
                .HasMaxLength(100);

            Property(t => t.CloudID)
                .IsRequired()
                .HasMaxLength(100);

            Property(t => t.CustomerID)
                .IsRequired()
                .HasMaxLength(100);

            // Table & Column Mappings
            ToTable("CloudRegistration");

            Property(t => t.ID).HasColumnName("ID");
            Property(t => t.LocalID).HasColumnName("LocalID");
            Property(t => t.CloudID).HasColumnName("CloudID");
            Property(t => t.CustomerID).HasColumnName("CustomerID");
            Property(t => t.NodeName).HasColumnName("NodeName");
            // CustomerName, IotThingName and both connection strings carry no length limit or
            // required rule here, so their column width and nullability come from convention.
            Property(t => t.CustomerName).HasColumnName("CustomerName");
            Property(t => t.IotThingName).HasColumnName("IotThingName");
            Property(t => t.IotConnectionString).HasColumnName("IotConnectionString");
            Property(t => t.RestApiConnectionString).HasColumnName("RestApiConnectionString");
        }
    }
}

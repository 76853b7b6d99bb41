/*
 * Maps LicenseInfo to the LicenseInfo table keyed by SystemID, which EF would not pick up by
 * convention, so there is one row per SystemID. Name is capped at 256 characters. LicenseKey has
 * no constraint here.
 */
using System.Data.Entity.ModelConfiguration;

namespace Elronex.AlphaService.Database
{
    public class LicenseInfoMap : EntityTypeConfiguration<LicenseInfo>
    {
        public LicenseInfoMap()
        {
            // Primary Key
            HasKey(t => t.SystemID);

            // Properties
            Property(t => t.Name).HasMaxLength(256);

            // Table & Column Mappings
            ToTable("LicenseInfo");
            Property(t => t.SystemID).HasColumnName("SystemID");
            Property(t => t.TimeStamp).HasColumnName("TimeStamp");
            Property(t => t.LicenseKey).HasColumnName("LicenseKey");
            Property(t => t.Name).HasColumnName("Name");
        }
    }
}

/*
 * Maps IncidentLink entities to the IncidentLink table as rows that pair a MasterIncidentID with a
 * DetailIncidentID; only the key and the column names are configured.
 */
using System.Data.Entity.ModelConfiguration;

namespace Elronex.AlphaService.Database
{
    public class IncidentLinkMap : EntityTypeConfiguration<IncidentLink>
    {
        public IncidentLinkMap()
        {

            // Primary Key
            HasKey(t => t.ID);

            // Table & Column Mappings
            ToTable("IncidentLink");
            Property(t => t.ID).HasColumnName("ID");
            Property(t => t.MasterIncidentID).HasColumnName("MasterIncidentID");
            Property(t => t.DetailIncidentID).HasColumnName("DetailIncidentID");
        }
    }
}

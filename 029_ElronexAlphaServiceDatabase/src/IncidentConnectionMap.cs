/*
 * Stores IncidentConnection in the IncidentConnection table keyed by NodeID, so there is at most
 * one row per node. NodeID matches neither of EF's key naming conventions (ID or type name plus
 * ID), so the explicit HasKey is what makes it the key.
 */
using System.Data.Entity.ModelConfiguration;

namespace Elronex.AlphaService.Database
{
    public class IncidentConnectionMap : EntityTypeConfiguration<IncidentConnection>
    {
        public IncidentConnectionMap()
        {
            // Primary Key
            HasKey(t => t.NodeID);

            // Table & Column Mappings
            ToTable("IncidentConnection");
            Property(t => t.NodeID).HasColumnName("NodeID");
            Property(t => t.TimeStamp).HasColumnName("TimeStamp");
            Property(t => t.WhoSavesThis).HasColumnName("WhoSavesThis");
        }
    }
}

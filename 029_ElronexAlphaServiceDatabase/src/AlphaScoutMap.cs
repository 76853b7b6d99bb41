namespace Elronex.AlphaService.Database
{
    using System.Data.Entity.ModelConfiguration;

    /// <summary>
    /// Maps AlphaScout; each Alpha Scout row belongs to one incident and one base station.
    /// </summary>
    public class AlphaScoutMap : EntityTypeConfiguration<AlphaScout>
    {
        /// <summary>
        /// Each scout row requires both a base and an incident. Only FireFighterName has a maximum
        /// length set here.
        /// </summary>
        public AlphaScoutMap()
        {
            // Primary Key
            HasKey(t => t.ID);

            // Properties
            Property(t => t.FireFighterName).HasMaxLength(250);

            // Table & Column Mappings
            ToTable("AlphaScout");
            Property(t => t.ID).HasColumnName("ID");
            Property(t => t.IncidentID).HasColumnName("IncidentID");
            Property(t => t.SerialNumber).HasColumnName("SerialNumber");
            Property(t => t.NodeID).HasColumnName("NodeID");
            Property(t => t.AlphaBaseID).HasColumnName("AlphaBaseID");
            Property(t => t.AlphaScoutSystemID).HasColumnName("AlphaScoutSystemID");
            Property(t => t.MaxPressure).HasColumnName("MaxPressure");
            // Each stage from login to logout is stored as a time column and a pressure column,
            // mapped separately.
            Property(t => t.LoginAt).HasColumnName("LoginAt");
            Property(t => t.LoginPressure).HasColumnName("LoginPressure");
            Property(t => t.StartBreathingAt).HasColumnName("StartBreathingAt");
            // The string is the column name in the table and is independent of the property name.
            // Changing either one means changing this line too.
            Property(t => t.StartBreatingPressure).HasColumnName("StartBreatingPressure");
            Property(t => t.OneThirdAt).HasColumnName("OneThirdAt");
            Property(t => t.OneThirdPressure).HasColumnName("OneThirdPressure");
            Property(t => t.TwoThirdAt).HasColumnName("TwoThirdAt");
            Property(t => t.TwoThirdPressure).HasColumnName("TwoThirdPressure");
            Property(t => t.LogoutAt).HasColumnName("LogoutAt");
            Property(t => t.LogoutPressure).HasColumnName("LogoutPressure");
            Property(t => t.StartedAt).HasColumnName("StartedAt");
            Property(t => t.StartedPressure).HasColumnName("StartedPressure");
            Property(t => t.FinishedAt).HasColumnName("FinishedAt");
            Property(t => t.FinishedPressure).HasColumnName("FinishedPressure");
            Property(t => t.WayHomeAt).HasColumnName("WayHomeAt");
            Property(t => t.WayHomePressure).HasColumnName("WayHomePressure");
            Property(t => t.FireFighterName).HasColumnName("FireFighterName");
            Property(t => t.IsVirtual).HasColumnName("IsVirtual");
            Property(t => t.IcmFunction).HasColumnName("IcmFunction");
            Property(t => t.PreferredBase).HasColumnName("PreferredBase");
            Property(t => t.RadioModule).HasColumnName("RadioModule");
            Property(t => t.SoftwareMajor).HasColumnName("SoftwareMajor");
            Property(t => t.SoftwareMinor).HasColumnName("SoftwareMinor");
            Property(t => t.FirmwareMajor).HasColumnName("FirmwareMajor");
            Property(t => t.FirmwareMinor).HasColumnName("FirmwareMinor");
            Property(t => t.AlphaMitterID).HasColumnName("AlphaMitterID");

            // Relationships
            HasRequired(t => t.AlphaBase)
                .WithMany(t => t.AlphaScouts)
                .HasForeignKey(d => d.AlphaBaseID);
            // IncidentID is mapped independently of the base's own IncidentID, and nothing in this
            // mapping keeps the two equal.
            HasRequired(t => t.Incident)
                .WithMany(t => t.AlphaScouts)
                .HasForeignKey(d => d.IncidentID);
        }
    }
}

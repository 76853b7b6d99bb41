/*
 * Entity Framework fluent configuration that maps the AlarmSetting entity to the AlarmSetting
 * table, keyed on ID, with ResourceKey required and at most 50 characters. The constructor does
 * all the work, so creating an instance is enough to apply the mapping to whatever model it is
 * added to.
 */
using System.Data.Entity.ModelConfiguration;

namespace Elronex.AlphaService.Database
{
	public class AlarmSettingMap : EntityTypeConfiguration<AlarmSetting>
    {
        public AlarmSettingMap()
        {
            // Primary Key
			this.HasKey(t => t.ID);

            // Properties
            this.Property (t => t.ResourceKey)
                .IsRequired ()
                .HasMaxLength (50);


            // Table & Column Mappings
            this.ToTable("AlarmSetting");
			// Each column name here equals its property name. If a property is renamed and this
			// string is left as it is, the column keeps its old name and the table does not
			// change.
			this.Property(t => t.ID).HasColumnName("ID");
            this.Property(t => t.AlarmType).HasColumnName("AlarmType");
            this.Property(t => t.ResourceKey).HasColumnName("ResourceKey");
            this.Property(t => t.ShowMessage).HasColumnName("ShowMessage");
            this.Property(t => t.CanModifyShowMessage).HasColumnName("CanModifyShowMessage");
            this.Property(t => t.CloseMessage).HasColumnName("CloseMessage");
            this.Property(t => t.CanModifyCloseMessage).HasColumnName("CanModifyCloseMessage");
            this.Property(t => t.Alarm).HasColumnName("Alarm");
            this.Property(t => t.CanModifyAlarm).HasColumnName("CanModifyAlarm");
            this.Property(t => t.PlaySound).HasColumnName("PlaySound");
            this.Property(t => t.CanModifyPlaySound).HasColumnName("CanModifyPlaySound");
        }
    }
}

/*
 * Entity Framework code-first configuration that maps DatalogRecord onto the DatalogRecord table:
 * ID as primary key, each column named after its property, required text columns with length
 * limits, and BottleSizeId as nullable. When validation on save is enabled, a value longer than
 * its limit or a null in a required column fails Entity Framework validation in SaveChanges before
 * any SQL is sent.
 */
using System.Data.Entity.ModelConfiguration;

namespace Elronex.AlphaService.Database.Models.Mapping
{
    public class DatalogRecordMap : EntityTypeConfiguration<DatalogRecord>
    {
        /// <summary>
        /// All rules are declared when this instance is built; they take effect once the
        /// configuration is added to the model builder.
        /// </summary>
        public DatalogRecordMap()
        {
            // Primary Key
            HasKey(t => t.ID);

            // Properties
            Property(t => t.SerialNumber)
                 .IsRequired()
                 .HasMaxLength(50);
            // Limits differ per column: 50 characters for SerialNumber and SessionNumber, 256 for
            // most name and id columns, 140 for StationID.
            Property(t => t.SCBAName)
                 .IsRequired()
                 .HasMaxLength(256);
            Property(t => t.SessionNumber)
                 .IsRequired()
                 .HasMaxLength(50);
            Property(t => t.UserID)
                 .IsRequired()
                 .HasMaxLength(256);
            Property(t => t.FirstName)
                 .IsRequired()
                 .HasMaxLength(256);
            Property(t => t.LastName)
                 .IsRequired()
                 .HasMaxLength(256);
            Property(t => t.AssignmentName)
                 .IsRequired()
                 .HasMaxLength(256);
            Property(t => t.TaskName)
                 .IsRequired()
                 .HasMaxLength(256);
            Property(t => t.DepartmentID)
                 .IsRequired()
                 .HasMaxLength(256);
            // StationID is limited to 140 characters, shorter than the other name-like columns.
            Property(t => t.StationID)
                 .IsRequired()
                 .HasMaxLength(140);
            // IsOptional matches the nullable Guid, so the column accepts NULL.
            Property(t => t.BottleSizeId)
                .IsOptional();

            // Table & Column Mappings
            ToTable("DatalogRecord");
            // Column names are given explicitly, so renaming a property keeps the same column;
            // changing a column name here needs a matching change in the database.
            Property(t => t.ID).HasColumnName("ID");
            Property(t => t.BottleSizeId).HasColumnName("BottleSizeId");
            // LogType is an enum and is stored as its underlying integer value.
            Property(t => t.LogType).HasColumnName("LogType");
            Property(t => t.StartOfRecord).HasColumnName("StartOfRecord");
            Property(t => t.EndOfRecord).HasColumnName("EndOfRecord");
            Property(t => t.SerialNumber).HasColumnName("SerialNumber");
            Property(t => t.SCBAName).HasColumnName("SCBAName");
            Property(t => t.SessionNumber).HasColumnName("SessionNumber");
            // AlarmState is a long, so the column holds a 64-bit integer.
            Property(t => t.AlarmState).HasColumnName("AlarmState");
            Property(t => t.UserID).HasColumnName("UserID");
            Property(t => t.FirstName).HasColumnName("FirstName");
            Property(t => t.LastName).HasColumnName("LastName");
            Property(t => t.AssignmentName).HasColumnName("AssignmentName");
            Property(t => t.TaskName).HasColumnName("TaskName");
            Property(t => t.DepartmentID).HasColumnName("DepartmentID");
            Property(t => t.StationID).HasColumnName("StationID");
            // Datalog is a byte array with no length limit set here, holding the raw recording.
            Property(t => t.Datalog).HasColumnName("Datalog");
        }
    }
}

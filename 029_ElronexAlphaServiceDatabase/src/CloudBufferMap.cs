/*
 * Maps CloudBuffer entities to the CloudBuffer table with ID as key, making Content, TimeStamp and
 * a Topic of at most 2048 characters required.
 */
namespace Elronex.AlphaService.Database
{
    using System.Data.Entity.ModelConfiguration;

    public class CloudBufferMap : EntityTypeConfiguration<CloudBuffer>
    {
        public CloudBufferMap()
        {
            // Primary Key
            HasKey(t => t.ID);

            // Properties
            Property(t => t.Content).IsRequired();
            
            Property(t => t.TimeStamp).IsRequired();
            
            Property(t => t.Topic)
                .IsRequired()
                .HasMaxLength(2048);

            // Table & Column Mappings
            ToTable("CloudBuffer");

            Property(t => t.ID).HasColumnName("ID");
            // SessionID and MqttMessageId get only column names and no required or length rule, so
            // whether they may be null follows their property types.
            Property(t => t.SessionID).HasColumnName("SessionID");
            Property(t => t.MqttMessageId).HasColumnName("MqttMessageId");
            Property(t => t.Content).HasColumnName("Content");
            Property(t => t.TimeStamp).HasColumnName("TimeStamp");
            Property(t => t.Topic).HasColumnName("Topic");
        }
    }
}

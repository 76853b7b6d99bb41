namespace Elronex.AlphaService.Database
{
    using System.Data.Entity.ModelConfiguration;

    /// <summary>
    /// Maps ComboBoxContent, the selectable values of the client's lists.
    /// </summary>
    public class ComboBoxContentMap : EntityTypeConfiguration<ComboBoxContent>
    {
        public ComboBoxContentMap()
        {
            // Primary Key
            HasKey(t => t.ID);

            // Properties
            Property(t => t.Name).HasMaxLength(250);
            Property(t => t.Value).HasMaxLength(250);

            // Table & Column Mappings
            ToTable("ComboBoxContent");
            Property(t => t.ID).HasColumnName("ID");
            Property(t => t.Name).HasColumnName("Name");
            Property(t => t.Value).HasColumnName("Value");
            Property(t => t.Sequence).HasColumnName("Sequence");
        }
    }
}

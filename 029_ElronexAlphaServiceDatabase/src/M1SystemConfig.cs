namespace Elronex.AlphaService.Database
{
    using System;
    using System.Diagnostics;

    /// <summary>
    /// A stored M1 system configuration (protobuf bytes) under a tag name. Columns as in the installer's table definition.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("ID = {ID}")]
    public class M1SystemConfig : IDbEntityWithID
    {
        public M1SystemConfig()
        {
            this.ID = Guid.NewGuid();
        }

        public Guid ID { get; set; }
        public string TagName { get; set; }
        public string Description { get; set; }
        public byte[] ProtoBytes { get; set; }
    }
}

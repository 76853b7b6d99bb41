namespace Elronex.AlphaService.Database
{
    using System;
    using System.Diagnostics;

    /// <summary>
    /// A message kept for the cloud link until the broker has taken it. Columns as in the installer's table definition.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("ID = {ID}")]
    public class CloudBuffer : IDbEntityWithID
    {
        public CloudBuffer()
        {
            this.ID = Guid.NewGuid();
        }

        public Guid ID { get; set; }
        public Guid SessionID { get; set; }
        public int? MqttMessageId { get; set; }
        public byte[] Content { get; set; }
        public DateTime TimeStamp { get; set; }
        public string Topic { get; set; }
    }
}

namespace Elronex.AlphaService.Database
{
    using System;
    using System.Diagnostics;

    /// <summary>
    /// The registration of this node with the cloud service. Columns as in the installer's table definition.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("ID = {ID}")]
    public class CloudRegistration : IDbEntityWithID
    {
        public CloudRegistration()
        {
            this.ID = Guid.NewGuid();
        }

        public Guid ID { get; set; }
        public string LocalID { get; set; }
        public string CloudID { get; set; }
        public string CustomerID { get; set; }
        public string NodeName { get; set; }
        public string CustomerName { get; set; }
        public string IotThingName { get; set; }
        public string IotConnectionString { get; set; }
        public string RestApiConnectionString { get; set; }
    }
}

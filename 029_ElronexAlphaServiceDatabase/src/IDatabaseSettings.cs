namespace Elronex.AlphaService.Database
{
    /// <summary>
    /// configuration settings for the database.
    /// </summary>
    public interface IDatabaseSettings
    {
        string ConnectionString { get; set; }
        string Provider { get; set; }

        /// <summary>
        /// Alive values are plain integers; their unit is decided by the code that reads them.
        /// </summary>
        int AliveIncident { get; set; }
        int AliveNode { get; set; }
        int ReadAhead { get; set; }
    }
}

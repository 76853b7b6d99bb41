/*
 * Declares the database section of the service settings, where a Setting attribute binds each
 * property to a key and, for most of them, a default value. It also adds a static helper that
 * expands a %PROGRAMFILES% token in a connection string into the machine's folder for 32-bit
 * programs.
 */
using Elronex.Library.Settings;

namespace Elronex.AlphaService.Database
{
    [Setting(Name = "Database")]
    public class DatabaseSettings : IDatabaseSettings
    {
        [Setting(Name="ConnectionString",DefaultValue ="User = USER_PLACEHOLDER;Password=PASSWORD_PLACEHOLDER;Role=ALPHACONTROL;Database=%PROGRAMFILES%\\ELRONEX\\A2 Suite\\DATA.FDB;DataSource=localhost;Port=3050;Dialect=3;Charset=NONE;Connection lifetime=15;Pooling=true;MinPoolSize=0;Packet Size=8192;ServerType=0")]
        public string ConnectionString { get; set; }

        [Setting(Name = "Provider", DefaultValue = "Elronex.FirebirdSql.Data.FirebirdClient")]
        public string Provider { get; set; }
        
        [Setting(DefaultValue = 15)]
        public int AliveIncident { get; set; }

        [Setting(DefaultValue = 120)]
        public int AliveNode { get; set; }

        [Setting(DefaultValue = 20)]
        public int ReadAhead { get; set; }

        /// <summary>
        /// Schema has no default in its attribute, unlike the other settings.
        /// </summary>
        [Setting]
        public string Schema { get; set; }

        private static string ProgramFilesPathPlaceHolder = "%PROGRAMFILES%";
        /// <summary>
        /// Returns the string unchanged when the token is absent. Otherwise every occurrence is
        /// replaced, so %PROGRAMFILES%\X\DATA.FDB becomes the resolved folder followed by
        /// \X\DATA.FDB. A null argument throws at Contains.
        /// </summary>
        public static string ResolveProgramFilesPathPlaceHolder(string connectionString)
        {
            if (!connectionString.Contains(ProgramFilesPathPlaceHolder))
                return connectionString;
            return connectionString.Replace(ProgramFilesPathPlaceHolder, GetProgramFilesPathFor32BitApplications());
        }

        /// <summary>
        /// On a 32-bit OS the plain ProgramFiles folder is already the 32-bit one; on a 64-bit OS
        /// ProgramFilesX86 is returned instead.
        /// </summary>
        private static string GetProgramFilesPathFor32BitApplications()
        {
            if (!System.Environment.Is64BitOperatingSystem)
                return System.Environment.GetFolderPath(System.Environment.SpecialFolder.ProgramFiles);
            else
                return System.Environment.GetFolderPath(System.Environment.SpecialFolder.ProgramFilesX86);
        }
    }
}

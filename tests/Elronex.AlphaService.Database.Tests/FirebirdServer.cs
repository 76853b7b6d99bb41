using System;
using System.IO;
using Elronex.Database.Installer;
using Elronex.Library;
using Elronex.Library.Settings;

namespace Elronex.AlphaService.Database.Tests
{
    /// <summary>
    /// The Firebird server that .ci/setup.d/firebird.sh starts on 127.0.0.1 (SYSDBA password from FIREBIRD_PASSWORD,
    /// default masterkey), and a settings file whose Database section points the repositories at a database on it.
    /// </summary>
    internal static class FirebirdServer
    {
        public const string Host = "127.0.0.1";

        public const string User = "SYSDBA";

        public static string Password => Environment.GetEnvironmentVariable("FIREBIRD_PASSWORD") ?? "masterkey";

        public static string NewDatabasePath(string name)
        {
            var path = Path.Combine(Path.GetTempPath(), "elronex-" + name + "-" + Guid.NewGuid().ToString("N") + ".fdb");
            return path;
        }

        public static Firebird Installer(string path)
        {
            return new Firebird(Host, path, User, string.Empty, Password, "unicode");
        }

        /// <summary>
        /// Creates the database with the installer and closes its pooled connections, so that another process may
        /// change or drop it.
        /// </summary>
        public static bool CreateDatabase(string path)
        {
            var created = Installer(path).CreateCompleteDatabase("en");
            FirebirdSql.Data.FirebirdClient.FbConnection.ClearAllPools();
            return created;
        }

        public static bool Exists(string path)
        {
            var exists = Installer(path).ExistDatabase();
            FirebirdSql.Data.FirebirdClient.FbConnection.ClearAllPools();
            return exists;
        }

        /// <summary>
        /// Registers settings read from a file, as the service does, with the connection to the given database.
        /// </summary>
        public static void UseDatabase(string path)
        {
            var file = Path.ChangeExtension(path, ".xml");
            File.WriteAllText(
                file,
                "<?xml version=\"1.0\" encoding=\"utf-8\"?><config><root><Database>" +
                "<ConnectionString>User=" + User + ";Password=" + Password + ";Database=" + path + ";DataSource=" + Host +
                ";Port=3050;Dialect=3;Charset=UTF8;Pooling=false;Enlist=false</ConnectionString>" +
                "<Provider>Elronex.FirebirdSql.Data.FirebirdClient</Provider></Database></root></config>");
            ServiceLocator.Instance.Remove<ISettings>();
            ServiceLocator.Instance.Add<ISettings>(new Settings(file));
        }
    }
}

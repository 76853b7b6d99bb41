/*
 * Turns command-line arguments, or with none an interactive console menu, into connection fields,
 * a chosen action (Exec) and a DatabaseType, then runs create, update or delete on an MSSql or
 * Firebird object and returns 0 on success or 1 otherwise. Connection values can also come from an
 * XML config file: parseA2Config reads the first Database element, stores its raw connection
 * string and provider on the InstallerSettings the constructor registers in the service locator,
 * and splits the connection string into fields, decrypting user and password with AesHelper. The
 * registration must happen before any parse. Arguments are applied in order, so later ones
 * overwrite earlier values.
 */
using System;
using System.IO;
using System.Xml;
using Elronex.AlphaService.Database;
using Elronex.Database.Installer;
using Elronex.Database.Installer.Migration;
using Elronex.Library;
using Elronex.Library.Threading;

namespace Elronex.DatabaseCompare
{
    using System.Collections.Generic;
    using AlphaService = Elronex.Library.ServiceLocator;

    /// <summary>
    /// Class ParserAndExecute.
    /// </summary>
    internal class ParserAndExecute
    {
        /// <summary>
        /// The database type
        /// </summary>
        private DatabaseType databaseType;

        /// <summary>
        /// The no wait / no key
        /// </summary>
        private bool nowait;

        /// <summary>
        /// The quiet / no output
        /// </summary>
        private bool quiet;

        /// <summary>
        /// The server
        /// </summary>
        private string server = "";

        /// <summary>
        /// The database name
        /// </summary>
        private string database = "";

        /// <summary>
        /// The user
        /// </summary>
        private string user = "";

        /// <summary>
        /// The role
        /// </summary>
        private string role = "";

        /// <summary>
        /// The language
        /// </summary>
        private string language = "de";

        /// <summary>
        /// The password
        /// </summary>
        private string password = "";

        /// <summary>
        /// The character set
        /// </summary>
        private string characterset = "unicode";

        /// <summary>
        /// function that is to execute
        /// </summary>
        private Exec work = Exec.Error;

        /// <summary>
        /// Initializes a new instance of the <see cref="ParserAndExecute" /> class.
        /// </summary>
        public ParserAndExecute()
        {
            // copy a service locator because elronex.database.installer .dll has a copy of his own
            // and cannot get the alpha setting directly
            AlphaService.Instance.Add<Library.Settings.ISettings>(new InstallerSettings());
        }

        /// <summary>
        /// Executes the specified arguments.
        /// </summary>
        /// <param name="args">The arguments.</param>
        /// <returns>System.Int32.</returns>
        public int Execute(string[] args)
        {
            // Stays false unless a create, update or delete branch assigns it, so Error, Generate
            // and every SQLite combination end with exit code 1.
            var success = false;
            var i = 0;
            string str, alphapath;

            // With no arguments the menu fills the fields instead; choosing x there returns 0 at
            // once, skipping both the work and the final key prompt.
            if (args.Length == 0)
            {
                if (!this.Navigate())
                {
                    return 0;
                }
            }
            else
            {
                // Each keyword that takes a value reads args[i + 1] and increments i, so the loop
                // steps over the value and never treats it as a keyword; for example "server db1
                // user sa" consumes four entries in two iterations.
                for (i = 0; i < args.Length; i++)
                {
                    // Keywords match in any case because of ToLower, but values such as server
                    // names and passwords are stored exactly as typed.
                    str = args[i].ToLower();
                    switch (str)
                    {
                        case "server":
                            this.server = args[i + 1];
                            ++i;
                            break;
                        case "database":
                            this.database = args[i + 1];
                            ++i;
                            break;
                        case "user":
                            this.user = args[i + 1];
                            ++i;
                            break;
                        case "password":
                            this.password = args[i + 1];
                            ++i;
                            break;
                        case "characterset":
                            this.characterset = args[i + 1];
                            ++i;
                            break;
                        case "parse":
                            // The file is read at this point in the argument order: with "server X
                            // parse file" a data source in the file replaces X, while with "parse
                            // file server X" X wins.
                            this.mustParseA2Config(args[i + 1]);
                            ++i;
                            break;
                        case "create":
                            // If the next token is not one of the three names, neither work nor i
                            // changes, so the next iteration treats that token as a keyword;
                            // "create oracle" therefore prints "Unknown command "oracle"" and sets
                            // work to Error.
                            switch (args[i + 1].ToLower())
                            {
                                case "firebird":
                                    this.work = Exec.Create;
                                    this.databaseType = DatabaseType.Firebird;
                                    ++i;
                                    break;
                                case "mssql":
                                    this.work = Exec.Create;
                                    this.databaseType = DatabaseType.MSSql;
                                    ++i;
                                    break;
                                case "sqlite":
                                    this.work = Exec.Create;
                                    this.databaseType = DatabaseType.SQLite;
                                    ++i;
                                    break;
                            }

                            break;
                        case "update":
                            switch (args[i + 1].ToLower())
                            {
                                case "firebird":
                                    this.work = Exec.Update;
                                    this.databaseType = DatabaseType.Firebird;
                                    ++i;
                                    break;
                                case "mssql":
                                    this.work = Exec.Update;
                                    this.databaseType = DatabaseType.MSSql;
                                    ++i;
                                    break;
                                case "sqlite":
                                    this.work = Exec.Update;
                                    this.databaseType = DatabaseType.SQLite;
                                    ++i;
                                    break;
                            }

                            break;
                        case "delete":
                            switch (args[i + 1].ToLower())
                            {
                                case "firebird":
                                    this.work = Exec.Delete;
                                    this.databaseType = DatabaseType.Firebird;
                                    ++i;
                                    break;
                                case "mssql":
                                    this.work = Exec.Delete;
                                    this.databaseType = DatabaseType.MSSql;
                                    ++i;
                                    break;
                                case "sqlite":
                                    this.work = Exec.Delete;
                                    this.databaseType = DatabaseType.SQLite;
                                    ++i;
                                    break;
                            }

                            break;
                        case "autoupdate":
                            // Uses the default config path without prompting; when that file is
                            // absent the path is empty, nothing is parsed and work keeps its
                            // previous value, which is Error unless an earlier argument set it.
                            // The database type comes from the file's provider, the MSSql default
                            // applied by mustParseA2Config, or an earlier argument.
                            alphapath = this.getAlphaPath(false);
                            if (!string.IsNullOrEmpty(alphapath))
                            {
                                this.mustParseA2Config(alphapath);
                                this.work = Exec.Update;
                            }

                            break;
                        case "language":
                            // Passed unchanged to CreateCompleteDatabase and UpdateDatabase; the
                            // codes listed in the help text are not checked here.
                            this.language = args[i + 1];
                            ++i;
                            break;
                        case "nowait":
                            this.nowait = true;
                            break;
                        case "quiet":
                            this.quiet = true;
                            break;
                        case "help":
                        case "h":
                        case "-help":
                        case "-h":
                        case "?":
                        case "-?":
                            // Help only prints text and leaves work unchanged, so "help" on its
                            // own runs nothing and returns 1.
                            this.ShowHelp();
                            break;
                        // Setting Error does not stop the loop, so a later action keyword still
                        // replaces it; "foo update mssql" prints the error for "foo" and then runs
                        // the update.
                        default:
                            Console.WriteLine("Unknown command \"{0}\".", args[i]);
                            Console.WriteLine();
                            this.ShowHelp();
                            this.work = Exec.Error;
                            break;
                    }
                }
            }

            // Quiet suppresses this blank line and the log subscriptions below, but not the
            // messages printed while parsing the config or the final key prompt.
            if (!this.quiet)
            {
                Console.WriteLine();
            }

            switch (this.work)
            {
                case Exec.Create:
                    // Only MSSql and Firebird have branches here; a SQLite create, which menu
                    // option 2 selects, runs nothing and leaves success false.
                    switch (this.databaseType)
                    {
                        case DatabaseType.MSSql:
                            // MSSql takes no role or character set; those two fields only reach
                            // the Firebird constructor.
                            var mss = new MSSql(this.server, this.database, this.user, this.password);
                            if (!this.quiet)
                            {
                                // Console.Write and Console.WriteLine are attached as handlers by
                                // method group, so the object's log text goes straight to the
                                // console; without them nothing from the database work is shown.
                                mss.LogWriteEvent += Console.Write;
                                mss.LogWriteLineEvent += Console.WriteLine;
                            }

                            success = mss.CreateCompleteDatabase(this.language);

                            break;
                        case DatabaseType.Firebird:
                            var fb = new Firebird(
                                this.server,
                                this.database,
                                this.user,
                                this.role,
                                this.password,
                                this.characterset);
                            if (!this.quiet)
                            {
                                fb.LogWriteEvent += Console.Write;
                                fb.LogWriteLineEvent += Console.WriteLine;
                            }

                            success = fb.CreateCompleteDatabase(this.language);

                            break;
                    }

                    break;
                case Exec.Update:
                    switch (this.databaseType)
                    {
                        case DatabaseType.SQLite:
                            // do nothing
                            break;
                        case DatabaseType.MSSql:
                            var mss = new MSSql(this.server, this.database, this.user, this.password);
                            if (!this.quiet)
                            {
                                mss.LogWriteEvent += Console.Write;
                                mss.LogWriteLineEvent += Console.WriteLine;
                            }

                            // The migration wraps the same MSSql instance with a single telemetry
                            // patch. Initialize is called before the schema update and Execute
                            // after it, and Execute runs whatever UpdateDatabase returned, so the
                            // exit code reflects UpdateDatabase alone.
                            var migration =
                                new Migration(
                                    mss,
                                    new List<IMigrationPatch>
                                    {
                                        new MigrationPatchTelemetryStateUtc(
                                            new BackgroundFactory())
                                    });
                            migration.Initialize();
                            success = mss.UpdateDatabase(this.language);
                            migration.Execute();

                            break;
                        case DatabaseType.Firebird:
                            var fb = new Firebird(
                                this.server,
                                this.database,
                                this.user,
                                this.role,
                                this.password,
                                this.characterset);
                            if (!this.quiet)
                            {
                                fb.LogWriteEvent += Console.Write;
                                fb.LogWriteLineEvent += Console.WriteLine;
                            }

                            // Same order as the MSSql branch: Initialize, then the Firebird schema
                            // update, then Execute, with only the update's result deciding
                            // success.
                            var migration2 = new Migration(
                                fb,
                                new List<IMigrationPatch>
                                {
                                    new MigrationPatchTelemetryStateUtc(
                                        new BackgroundFactory())
                                });
                            migration2.Initialize();
                            success = fb.UpdateDatabase(this.language);
                            migration2.Execute();

                            break;
                    }

                    break;
                case Exec.Delete:
                    switch (this.databaseType)
                    {
                        case DatabaseType.SQLite:
                            // do nothing
                            break;
                        case DatabaseType.MSSql:
                            var mss = new MSSql(this.server, this.database, this.user, this.password);
                            if (!this.quiet)
                            {
                                mss.LogWriteEvent += Console.Write;
                                mss.LogWriteLineEvent += Console.WriteLine;
                            }

                            // Unlike create and update, deleting takes no language.
                            success = mss.DeleteDatabase();

                            break;
                        case DatabaseType.Firebird:
                            var fb = new Firebird(
                                this.server,
                                this.database,
                                this.user,
                                this.role,
                                this.password,
                                this.characterset);
                            if (!this.quiet)
                            {
                                fb.LogWriteEvent += Console.Write;
                                fb.LogWriteLineEvent += Console.WriteLine;
                            }

                            success = fb.DeleteDatabase();

                            break;
                    }

                    break;
            }

            // The prompt is shown even in quiet mode; nowait is the only way to skip it, which a
            // script needs to avoid blocking on ReadKey.
            if (!this.nowait)
            {
                Console.WriteLine();
                Console.WriteLine("Press any key to exit...");
                Console.ReadKey();
            }

            // Maps the last branch's boolean to the process exit code: true gives 0, false or no
            // branch run gives 1.
            return success ? 0 : 1;
        }

        /// <summary>
        /// Shows this application's help.
        /// </summary>
        private void ShowHelp()
        {
            Console.WriteLine("Possible commands:");
            Console.WriteLine();
            Console.WriteLine("parse <filename> - parses the A2 config.");
            Console.WriteLine("server <servername> - the name or ip od the db-server.");
            Console.WriteLine("database <databasename> - the name of the database.");
            Console.WriteLine("user <user> - the user who has admin rights in database.");
            Console.WriteLine("password <password> - the password of the user.");
            Console.WriteLine("create [mssql | firebird] - create a new database and remove the old one.");
            Console.WriteLine("update [mssql | firebird] - updates the database.");
            Console.WriteLine("delete [mssql | firebird] - delete the database.");
            Console.WriteLine("autoupdate - update the database, take parameter from the config file.");
            Console.WriteLine("language <de|en|gb|fr|nl|chs|cht>");
            Console.WriteLine("nowait - do not wait for a key pressed at the end of the processing.");
            Console.WriteLine("quiet - no output during install or update.");
            Console.WriteLine("help - show this text.");
            Console.WriteLine();
            Console.WriteLine("Examples:");
            Console.WriteLine(
                "for MS-SQLServer: Elronex.DatabaseCompare.exe create mssql server [dbserver] database [Catalog-Name] user [UserName] password [UserPassword] language de");
            Console.WriteLine(
                "for FireBird: Elronex.DatabaseCompare.exe create firebird server [dbserver] database [PathToDatabaseFile] user [UserName] password [UserPassword] language gb");
        }

        /// <summary>
        /// Navigate through the menue.
        /// </summary>
        /// <returns>System.Boolean.</returns>
        private bool Navigate()
        {
            // Loops until an action key (2 to 8) sets work and databaseType; setting keys change
            // one field and redraw, x leaves with false, and any other key simply redraws because
            // the switch has no default.
            var run = true;

            while (run)
            {
                // Clearing on every pass erases the previous prompt, which is why v and # wait for
                // a key before the loop comes back here.
                Console.Clear();

                Console.WriteLine("Please select:");
                Console.WriteLine("  2 = Create code for SQLite");
                Console.WriteLine("  3 = Create Firebird database");
                Console.WriteLine("  4 = Create MSSql database");
                Console.WriteLine();
                Console.WriteLine("  5 = Update MSSql database");
                Console.WriteLine("  6 = Update Firebird database");
                Console.WriteLine();
                Console.WriteLine("  7 = Delete MSSql database");
                Console.WriteLine("  8 = Delete Firebird database");
                Console.WriteLine();
                Console.WriteLine("  s = enter servername");
                Console.WriteLine("  d = enter database name");
                Console.WriteLine("  u = enter user name");
                Console.WriteLine("  p = enter password");
                Console.WriteLine("  c = enter character set (default: unicode)");
                Console.WriteLine();
                Console.WriteLine("  v = view settings");
                Console.WriteLine("  l = enter language");
                Console.WriteLine();
                Console.WriteLine("  # = parse the A2 config");
                Console.WriteLine();
                Console.WriteLine("  x = exit");

                // ReadKey echoes the pressed key; letters are matched in both cases through paired
                // labels, digits and # directly.
                var key = Console.ReadKey();
                switch (key.KeyChar)
                {
                    // Execute's Create switch has no SQLite branch, so this choice performs no
                    // work and ends with exit code 1.
                    case '2':
                        this.work = Exec.Create;
                        this.databaseType = DatabaseType.SQLite;
                        run = false;
                        break;
                    case '3':
                        this.work = Exec.Create;
                        this.databaseType = DatabaseType.Firebird;
                        run = false;
                        break;
                    case '4':
                        this.work = Exec.Create;
                        this.databaseType = DatabaseType.MSSql;
                        run = false;
                        break;
                    case '5':
                        this.work = Exec.Update;
                        this.databaseType = DatabaseType.MSSql;
                        run = false;
                        break;
                    case '6':
                        this.work = Exec.Update;
                        this.databaseType = DatabaseType.Firebird;
                        run = false;
                        break;
                    case '7':
                        this.work = Exec.Delete;
                        this.databaseType = DatabaseType.MSSql;
                        run = false;
                        break;
                    case '8':
                        this.work = Exec.Delete;
                        this.databaseType = DatabaseType.Firebird;
                        run = false;
                        break;
                    case 'S':
                    case 's':
                        Console.WriteLine();
                        Console.WriteLine("Please enter server name:");
                        this.server = Console.ReadLine();
                        break;
                    case 'D':
                    case 'd':
                        Console.WriteLine();
                        Console.WriteLine("Please enter database name:");
                        this.database = Console.ReadLine();
                        break;
                    case 'U':
                    case 'u':
                        Console.WriteLine();
                        Console.WriteLine("Please enter user name:");
                        this.user = Console.ReadLine();
                        break;
                    case 'P':
                    case 'p':
                        Console.WriteLine();
                        Console.WriteLine("Please enter password:");
                        this.password = Console.ReadLine();
                        break;
                    case 'C':
                    case 'c':
                        Console.WriteLine();
                        Console.WriteLine("Please enter character set:");
                        this.characterset = Console.ReadLine();
                        break;
                    case 'L':
                    case 'l':
                        Console.WriteLine();
                        Console.WriteLine("Please enter language (de|en|gb|fr|nl|chs|cht):");
                        this.language = Console.ReadLine();
                        break;
                    case 'V':
                    case 'v':
                        Console.Clear();
                        Console.WriteLine("Server        = {0}", this.server);
                        // Shows the current values, including the password as entered or parsed;
                        // role is only set through the config file, since the menu has no key for
                        // it.
                        Console.WriteLine("Datebase      = {0}", this.database);
                        Console.WriteLine("User          = {0}", this.user);
                        Console.WriteLine("Password      = {0}", this.password);
                        Console.WriteLine("Role          = {0}", this.role);
                        Console.WriteLine("Character Set = {0}", this.characterset);
                        Console.WriteLine("Language      = {0}", this.language);
                        Console.WriteLine();
                        Console.WriteLine("Press any key to continue...");
                        Console.ReadKey();
                        break;
                    case '#':
                        Console.WriteLine();
                        // Passing true makes getAlphaPath ask for a path when the default file is
                        // missing; mustParseA2Config then applies its defaults if no server was
                        // found.
                        this.mustParseA2Config(this.getAlphaPath(true));
                        Console.WriteLine("Press any key to continue...");
                        Console.ReadKey();
                        break;
                    case 'X':
                    case 'x':
                        // Returning false makes Execute return 0 at once, without running an
                        // action or waiting for a key.
                        return false;
                }
            }

            // Reached only after an action key has set both work and databaseType.
            return true;
        }

        /// <summary>
        /// Reads A2's config.xml, parses the database parameter and falls back to default values on failure.
        /// </summary>
        /// <param name="fileName">Path to the file.</param>
        private void mustParseA2Config(string fileName)
        {
            // Any exception from loading, parsing or decrypting is printed and swallowed. Fields
            // assigned before the failure keep their values, so if the password segment cannot be
            // decrypted, a server and database from earlier segments stay set.
            try
            {
                this.parseA2Config(fileName);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }

            // Runs only when no server is known after parsing, and then replaces all five fields
            // together. For example, a connection string with only "Initial Catalog=X" leaves
            // server empty, so database X is replaced by "AlphaControl".
            if (string.IsNullOrEmpty(this.server))
            {
                this.server = @"localhost\SQLEXPRESS";
                this.database = "AlphaControl";
                this.user = "apn";
                this.password = "password-placeholder";
                this.databaseType = DatabaseType.MSSql;
            }

            // Applied after parsing, so for Firebird this fixed role replaces any role= segment
            // from the connection string. It also applies when the type was set to Firebird by an
            // earlier argument and the provider did not change it.
            if (this.databaseType == DatabaseType.Firebird)
            {
                this.role = "rdb$Admin";
            }
        }

        /// <summary>
        /// Reads A2's config.xml and parses the database parameter.
        /// </summary>
        /// <param name="fileName">Path to the file.</param>
        private void parseA2Config(string fileName)
        {
            // Load throws for a missing file or malformed XML; the caller catches and prints it.
            var xml = new XmlDocument();
            xml.Load(fileName);

            // Looks for the first element named exactly "Database" anywhere in the document;
            // without one, the method returns before touching InstallerSettings or any field.
            var list = xml.GetElementsByTagName("Database");
            if (list.Count == 0)
            {
                return;
            }

            var database = list.Item(0);
            if (database == null)
            {
                return;
            }

            var connectionString = string.Empty;
            var provider = string.Empty;

            // Child names are compared case-insensitively and a repeated element overwrites the
            // earlier one. Every other child, including a comment node named "#comment", is
            // reported as ignored.
            foreach (XmlNode node in database.ChildNodes)
            {
                if (node.Name.ToLower() == "connectionstring")
                {
                    connectionString = node.InnerText;
                }
                else if (node.Name.ToLower() == "provider")
                {
                    provider = node.InnerText;
                }
                else
                {
                    Console.WriteLine("Ignoring key \"{0}\"...", node.Name);
                }
            }

            (AlphaService.Instance.Resolve<Library.Settings.ISettings>() as InstallerSettings)
                .DatabaseConnectionString = connectionString;
            (AlphaService.Instance.Resolve<Library.Settings.ISettings>() as InstallerSettings).DatabaseProvider =
                provider;

            // The raw strings have already been stored on InstallerSettings, whose Read copies
            // them into any IDatabaseSettings it is given. Each segment between semicolons must
            // begin with the key itself, so a space after a semicolon stops a match. "Data
            // Source=srv;Initial Catalog=Alpha" gives server "srv" and database "Alpha", and a
            // later segment with the same key overwrites an earlier one.
            foreach (var connectionSegment in connectionString.Split(';'))
            {
                if (connectionSegment.StartsWith("data source=", StringComparison.OrdinalIgnoreCase))
                {
                    this.server = connectionSegment.Substring("data source=".Length);
                    Console.WriteLine("Found server.");
                }

                if (connectionSegment.StartsWith("datasource=", StringComparison.OrdinalIgnoreCase))
                {
                    this.server = connectionSegment.Substring("datasource=".Length);
                    Console.WriteLine("Found server.");
                }

                if (connectionSegment.StartsWith("initial catalog=", StringComparison.OrdinalIgnoreCase))
                {
                    this.database = connectionSegment.Substring("initial catalog=".Length);
                    Console.WriteLine("Found database.");
                }

                if (connectionSegment.StartsWith("database=", StringComparison.OrdinalIgnoreCase))
                {
                    this.database = connectionSegment.Substring("database=".Length);
                    Console.WriteLine("Found database.");
                }

                // User and password values must be Base64 text that AesHelper can decrypt. A
                // plain-text or empty value makes Decrypt throw, which ends the parse here and
                // leaves later segments and the provider check unprocessed.
                if (connectionSegment.StartsWith("user id=", StringComparison.OrdinalIgnoreCase))
                {
                    this.user = AesHelper.Decrypt(connectionSegment.Substring("user id=".Length));
                    Console.WriteLine("Found user.");
                }

                if (connectionSegment.StartsWith("user=", StringComparison.OrdinalIgnoreCase))
                {
                    this.user = AesHelper.Decrypt(connectionSegment.Substring("user=".Length));
                    Console.WriteLine("Found user.");
                }

                if (connectionSegment.StartsWith("role=", StringComparison.OrdinalIgnoreCase))
                {
                    // Role, like server and database, is taken as plain text without decryption.
                    this.role = connectionSegment.Substring("role=".Length);
                    Console.WriteLine("Found role.");
                }

                if (connectionSegment.StartsWith("password=", StringComparison.OrdinalIgnoreCase))
                {
                    this.password = AesHelper.Decrypt(connectionSegment.Substring("password=".Length));
                    Console.WriteLine("Found password.");
                }
            }

            // The provider checks run in this order and a later match overrides an earlier one;
            // "System.Data.SqlClient" contains "sqlclient" and selects MSSql. If none matches,
            // including an empty provider, databaseType keeps its previous value, which defaults
            // to MSSql as the enum's first member.
            if (provider.ToLower().Contains("firebird"))
            {
                this.databaseType = DatabaseType.Firebird;
                Console.WriteLine("Found firebird.");
            }

            if (provider.ToLower().Contains("sqlclient"))
            {
                this.databaseType = DatabaseType.MSSql;
                Console.WriteLine("Found mssql.");
            }

            if (provider.ToLower().Contains("sqlite"))
            {
                this.databaseType = DatabaseType.SQLite;
                Console.WriteLine("Found sqlite.");
            }
        }

        /// <summary>
        /// Returns A2's config.xml path.
        /// </summary>
        /// <param name="getPath">Ask for path if not found.</param>
        /// <returns>A2 config path.</returns>
        private string getAlphaPath(bool getPath)
        {
            // The file is expected under the folder that Environment.SpecialFolder.CommonDocuments
            // resolves to, which is shared by all users rather than tied to the current one.
            var alpha = Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments),
                "ELRONEX",
                "AlphaControl",
                "alphaControl.xml");

            // When the file is missing, the menu (getPath true) returns whatever path is typed
            // without checking it, and autoupdate (getPath false) gets an empty string, which its
            // caller treats as nothing to parse.
            if (!File.Exists(alpha))
            {
                if (getPath)
                {
                    Console.WriteLine("Please type in the path to the A2 config file:");
                    return Console.ReadLine();
                }

                alpha = string.Empty;
            }

            return alpha;
        }

        /// <summary>
        /// The database types
        /// </summary>
        private enum DatabaseType
        {
            /// <summary>
            /// The ms SQL
            /// </summary>
            MSSql,

            /// <summary>
            /// The firebird
            /// </summary>
            Firebird,

            /// <summary>
            /// The SQLit
            /// </summary>
            SQLite
        }

        /// <summary>
        /// The exec
        /// </summary>
        private enum Exec
        {
            /// <summary>
            /// The generate
            /// </summary>
            Generate,

            /// <summary>
            /// The create
            /// </summary>
            Create,

            /// <summary>
            /// The update
            /// </summary>
            Update,

            /// <summary>
            /// The delete
            /// </summary>
            Delete,

            /// <summary>
            /// The error
            /// </summary>
            Error
        }
    }
}

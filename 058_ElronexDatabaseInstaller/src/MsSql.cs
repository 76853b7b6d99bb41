/*
 * Carries out the installer's database operations for SQL Server in two ways. Table and index DDL
 * and data statements are built as T-SQL text and run over ADO.NET connections opened for each
 * call. Database-level tasks and schema changes go through SMO Server and Database objects.
 * CreateTable and CreateIndex build their text from the Convert* and Create* helpers and pass it
 * to ExecuteCommand, which turns a duplicate-key error into its own result so callers can fall
 * back to an update. The connection string is set once at construction, but the SMO create, drop
 * and exists checks read the separate server, database and credential fields, which only the
 * server/database constructors fill.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Data.SqlClient;
using System.Data;
using System.Text;
using Microsoft.SqlServer.Management.Smo;
using Microsoft.SqlServer.Management.Common;
using Elronex.Library;
using Elronex.Library.Extensions;

namespace Elronex.Database.Installer
{
    /// <summary>
    /// Each SMO helper connects a new Server on every call, so no SMO state is carried between
    /// methods; only the prepared-command cache lives as long as the instance.
    /// </summary>
    public class MSSql : DatabaseBase
    {
        readonly string _dbServer = "";
        readonly string _database = "";
        readonly string _user = "";
        readonly string _password = "";
        readonly bool _integratedSecurity = true;
        /// <summary>
        /// Cache for ExecuteBufferedCommand, keyed by the exact SQL text. Each entry owns a
        /// connection that is opened on first use and stays open, so the prepared statement can be
        /// run again with new parameter values.
        /// </summary>
        readonly IDictionary<string, Tuple<SqlConnection, SqlCommand>> preparedCommands = new Dictionary<string, Tuple<SqlConnection, SqlCommand>>();

        public MSSql() : base() { }

        /// <summary>
        /// The connection string is taken as is; the server, database and credential fields keep
        /// their empty defaults. DropDatabase, CreateDatabase and ExistDatabase therefore have no
        /// server or database name to use, while the GetDatabase-based methods read the catalog
        /// from the string.
        /// </summary>
        public MSSql(string cs) : base()
        {
            connectionString = cs;
        }

        public MSSql(string server, string database) : base()
        {
            _dbServer = server;
            _database = database;
            _integratedSecurity = true;

            connectionString = BuildConnectionString();
        }

        /// <summary>
        /// Integrated security is chosen only when user is null or empty; any non-empty user
        /// switches to a SQL login with the given password.
        /// </summary>
        public MSSql(string server, string database, string user, string password)
        {
            _dbServer = server;
            _database = database;
            _user = user;
            _password = password;
            _integratedSecurity = string.IsNullOrEmpty(user);

            connectionString = BuildConnectionString();
        }

        /// <summary>
        /// Multiple active result sets are turned on so more than one open reader or command can
        /// share a connection. The ?? fallbacks are needed because SqlConnectionStringBuilder
        /// throws when UserID or Password is set to null.
        /// </summary>
        string BuildConnectionString()
        {
            SqlConnectionStringBuilder sb = new SqlConnectionStringBuilder();
            sb.IntegratedSecurity = _integratedSecurity;
            sb.DataSource = _dbServer;
            sb.InitialCatalog = _database;
            sb.MultipleActiveResultSets = true;
            sb.UserID = _user ?? string.Empty;
            sb.Password = _password ?? string.Empty;

            return sb.ToString();
        }

        /// <summary>
        /// Also returns true when the database does not exist, since the drop is then skipped;
        /// false comes only from an exception, whose messages are written out first.
        /// </summary>
        public override bool DropDatabase()
        {
            bool res = true;

            Server server = new Server(_dbServer);
            server.ConnectionContext.LoginSecure = _integratedSecurity;

            if (!_integratedSecurity)
            {
                server.ConnectionContext.Login = _user;
                server.ConnectionContext.Password = _password;
            }

            try
            {
                server.ConnectionContext.Connect();
                if (server.Databases.Contains(_database))
                {
                    // SQL Server refuses to drop a database that still has open connections, so
                    // the sessions using it are ended first.
                    server.KillAllProcesses(_database);

                    server.Databases[_database].Drop();
                }
            }
            catch (Exception ex)
            {
                WriteAllExceptionMessages(ex);

                res = false;
            }
            finally
            {
                // Runs on success and on failure alike, so a call leaves no SMO connection open.
                server.ConnectionContext.Disconnect();
            }   
            return res;
        }

        /// <summary>
        /// Creates the database with the server's default settings; if the database already exists,
        /// Create throws and the result is false.
        /// </summary>
        public override bool CreateDatabase()
        {
            bool res = true;

            Server server = new Server(_dbServer);
            server.ConnectionContext.LoginSecure = _integratedSecurity;
            if (!_integratedSecurity)
            {
                server.ConnectionContext.Login = _user;
                server.ConnectionContext.Password = _password;
            }

            try
            {
                server.ConnectionContext.Connect();

                Microsoft.SqlServer.Management.Smo.Database database = new Microsoft.SqlServer.Management.Smo.Database(server, _database);
                database.Create();
            }
            catch(Exception ex)
            {
                WriteAllExceptionMessages(ex);

                res = false;
            }
            finally
            {
                server.ConnectionContext.Disconnect();
            }

            return res;
        }

        /// <summary>
        /// False covers both "not found" and "could not connect or query", so callers cannot tell
        /// these apart from the result.
        /// </summary>
        public override bool ExistDatabase()
        {
            bool res = true;

            Server server = new Server(_dbServer);
            server.ConnectionContext.LoginSecure = _integratedSecurity;
            if (!_integratedSecurity)
            {
                server.ConnectionContext.Login = _user;
                server.ConnectionContext.Password = _password;
            }

            try
            {
                server.ConnectionContext.Connect();
                if (!server.Databases.Contains(_database))
                    res = false;
            }
            catch (Exception ex)
            {
                WriteAllExceptionMessages(ex);

                res = false;
            }
            finally
            {
                server.ConnectionContext.Disconnect();
            }

            return res;
        }

        /// <summary>
        /// Builds one CREATE TABLE statement and runs it through ExecuteCommand. Example: a
        /// not-null Int column Id with identity seed 1 and increment 1, followed by a nullable
        /// NVarChar column Name of length 50, gives "Create table [T] ( [Id] Int not null
        /// identity(1,1)", then the line ", [Name] nvarchar(50) null", then ");". Keys and indexes
        /// are not part of this text; CreateIndex(Table) adds them later.
        /// </summary>
        public override bool CreateTable(Table table)
        {
            StringBuilder sb = new StringBuilder();

            LogWriteLine("Create Table " + table.Name);

            sb.Append("Create table " + ConvertName(table.Name) + " ( ");

            // The flag keeps the separator off the first column, so commas start each later column
            // line.
            bool first = true;
            
            foreach (Column col in table.Columns)
            {
                if (first == true)
                    first = false;
                else
                    sb.Append(", ");

                sb.Append(ConvertName(col.Name));
                sb.Append(" " + ConvertType(col));

                // Tested here with IsNullOrEmpty, so ConvertCollation is reached only with a
                // non-empty name.
                if (!string.IsNullOrEmpty(col.Collation))
                {
                    sb.Append(" " + ConvertCollation(col.Collation));
                }

                if (col.HasDefault)
                {
                    sb.Append(" " + ConvertDefault(col));
                }

                // Nullability is always written out, so the server's session default for
                // nullability never decides it.
                sb.Append(" " + ConvertNullable(col.Nullable));
                if (col.HasIdentity)
                {
                    sb.Append(" " + ConvertIdentity(col));
                }

                sb.AppendLine();
            }

            sb.Append(");");

            // A duplicate-key result also counts as failure here, since only Ok maps to true.
            return ExecuteCommand(sb.ToString(), null) == ExecuteCommandResult.Ok;
        }

        /// <summary>
        /// Runs one statement per index in list order and stops at the first one that does not
        /// return Ok, leaving earlier indexes in place. Because the result starts as Error, a table
        /// with no indexes returns false.
        /// </summary>
        public override bool CreateIndex(Table table)
        {
            ExecuteCommandResult res = ExecuteCommandResult.Error;
            string sql;

            foreach(Index ind in table.Indexes)
            {
                // Primary indexes become ALTER TABLE key constraints instead of plain CREATE INDEX
                // statements.
                if(ind.IsPrimary)
                {
                    sql = CreatePrimaryKey(table.Name, ind);
                }
                else
                {
                    sql = CreateIndex(table.Name, ind);
                }

                res = ExecuteCommand(sql, null);
                if (res != ExecuteCommandResult.Ok)
                    break;
            }

            return res == ExecuteCommandResult.Ok;
        }

        /// <summary>
        /// Wraps the name in square brackets so reserved words and names containing spaces can be
        /// used; for example, Order becomes [Order].
        /// </summary>
        public override string ConvertName(string name)
        {
            return "[" + name + "]";
        }
                
        /// <summary>
        /// Types that take a length or precision get it from the column: NVarChar with MaxLength 50
        /// gives nvarchar(50), and Decimal with precision 18 and scale 2 gives decimal(18,2). The
        /// max variants are spelled out because their enum names are not T-SQL type names. Any
        /// other type falls through to the enum name itself; Int gives Int, which SQL Server reads
        /// without regard to case.
        /// </summary>
        public override string ConvertType(Column col)
        {
            switch (col.DbType)
            {
                case SqlDataType.Binary:
                    return "binary(" + col.MaxLength + ")";
                case SqlDataType.Char:
                    return "char(" + col.MaxLength + ")";
                case SqlDataType.Decimal:
                    return "decimal(" + col.Precision + "," + col.Scale + ")";
                case SqlDataType.NChar:
                    return "nchar(" + col.MaxLength + ")";
                case SqlDataType.Numeric:
                    return "numeric(" + col.Precision + "," + col.Scale + ")";
                case SqlDataType.VarCharMax:
                    return "varchar(max)";
                case SqlDataType.VarBinaryMax:
                    return "varbinary(max)";
                case SqlDataType.NVarCharMax:
                    return "nvarchar(max)";
                case SqlDataType.NVarChar:
                    return "nvarchar(" + col.MaxLength + ")";
                case SqlDataType.VarBinary:
                    return "varbinary(" + col.MaxLength + ")";
                case SqlDataType.VarChar:
                    return "varchar(" + col.MaxLength + ")";
                case SqlDataType.Variant:
                    return "sql_variant";
                default:
                    return col.DbType.ToString();
            }

        }

        /// <summary>
        /// Produces a named constraint, "constraint [name] default value". The text getdate, in any
        /// case, becomes the call getdate(). Otherwise, string, binary, date and time, GUID, XML
        /// and variant types get the value in single quotes, numeric types get it bare, and
        /// unlisted types fall to the quoted form. Example: Default 0 on an Int column gives
        /// "default 0", and Default abc on an NVarChar column gives "default 'abc'".
        /// </summary>
        public override string ConvertDefault(Column col)
        {
            StringBuilder sb = new StringBuilder("constraint " + ConvertName(col.DefaultName) + " default ");

            if(col.Default.ToLower()=="getdate")
            {
                sb.Append("getdate()");
            }
            else
            {
                switch (col.DbType)
                {
                    case SqlDataType.Binary:
                    case SqlDataType.Char:
                    case SqlDataType.DateTime:
                    case SqlDataType.Image:
                    case SqlDataType.NChar:
                    case SqlDataType.NText:
                    case SqlDataType.NVarChar:
                    case SqlDataType.NVarCharMax:
                    case SqlDataType.SmallDateTime:
                    case SqlDataType.Text:
                    case SqlDataType.UniqueIdentifier:
                    case SqlDataType.VarBinary:
                    case SqlDataType.VarBinaryMax:
                    case SqlDataType.VarChar:
                    case SqlDataType.VarCharMax:
                    case SqlDataType.Variant:
                    case SqlDataType.Xml:
                    case SqlDataType.Date:
                    case SqlDataType.Time:
                    case SqlDataType.DateTimeOffset:
                    case SqlDataType.DateTime2:
                        sb.Append("'" + col.Default + "'");
                        break;
                    case SqlDataType.BigInt:
                    case SqlDataType.Bit:
                    case SqlDataType.Decimal:
                    case SqlDataType.Float:
                    case SqlDataType.Int:
                    case SqlDataType.Money:
                    case SqlDataType.Real:
                    case SqlDataType.SmallInt:
                    case SqlDataType.SmallMoney:
                    case SqlDataType.Timestamp:
                    case SqlDataType.TinyInt:
                    case SqlDataType.Numeric:
                    case SqlDataType.HierarchyId:
                        sb.Append(col.Default);
                        break;
                    default:
                        sb.Append("'" + col.Default + "'");
                        break;
                }
            }

            return sb.ToString();           
        }

        /// <summary>
        /// The first call for a given SQL text opens a connection and prepares the command; later
        /// calls with the same text reuse both from preparedCommands. The connections stay open
        /// after the method returns.
        /// </summary>
        public override ExecuteCommandResult ExecuteBufferedCommand(string sql, IEnumerable<IDbDataParameter> parms = null)
        {
            Tuple<SqlConnection, SqlCommand> sqlCall;
            var executeCommandResult = ExecuteCommandResult.Ok;

            if (!preparedCommands.TryGetValue(sql, out sqlCall))
            {
                var sqlConn = new SqlConnection(connectionString);
                sqlCall = new Tuple<SqlConnection, SqlCommand>(sqlConn, new SqlCommand(sql, sqlConn));

                preparedCommands.Add(sql, sqlCall);

                sqlConn.Open();
                sqlCall.Item2.Prepare();
            }

            // Parameters are rebuilt only when the count changes. Example: a first call with three
            // parameters finds an empty collection, clears it and adds all three. A second call
            // with three keeps the existing objects and copies each Value by ParameterName, so the
            // names must match those of the first call. A call with null parms leaves the previous
            // parameters and values in place.
            if (parms != null && parms.Count() != sqlCall.Item2.Parameters.Count)
                sqlCall.Item2.Parameters.Clear();

            if (parms != null && sqlCall.Item2.Parameters.Count == 0)
                sqlCall.Item2.Parameters.AddRange(parms.ToArray());
            else if (parms != null)
                parms.ForEach(p => sqlCall.Item2.Parameters[p.ParameterName].Value = p.Value);

            try
            {
                // The statement runs on the cached connection; a failure leaves the entry cached
                // for the next call.
                sqlCall.Item2.ExecuteNonQuery();
            }
            catch (SqlException ex)
            {
                // Sql Exception Class 14 or Number 2627: Cannot insert duplicate key row in object with unique index
                if (ex.Class != 14 && ex.Number != 2627)
                {
                    WriteAllExceptionMessages(ex);             
                    executeCommandResult = ExecuteCommandResult.Error;
                }
                else
                    executeCommandResult = ExecuteCommandResult.CannotInsertExistingKeyTryUpdating;

            }
            catch (Exception ex)
            {
                // Errors other than SqlException are logged and turned into Error instead of being
                // thrown.
                WriteAllExceptionMessages(ex);

                executeCommandResult = ExecuteCommandResult.Error;
            }

            return executeCommandResult;
        }

        /// <summary>
        /// Opens a new connection for each call and disposes it on return. The result is Ok on
        /// success, CannotInsertExistingKeyTryUpdating for the duplicate-key case named below, or
        /// Error for any other failure once its messages are written. An exception from Open
        /// happens before the try block and is not caught here.
        /// </summary>
        public override ExecuteCommandResult ExecuteCommand(string sql, IEnumerable<IDbDataParameter> parms = null)
        {
            var executeCommandResult = ExecuteCommandResult.Ok;

            using (var sqlConn = new SqlConnection(connectionString))
            {
                sqlConn.Open();

                var sqlCmd= new SqlCommand(sql, sqlConn);
                if (parms != null)
                {
                    sqlCmd.Parameters.AddRange(parms.ToArray());                           
                }

                try
                {
                    sqlCmd.ExecuteNonQuery();
                }
                catch (SqlException ex)
                {
                    // Sql Exception Class 14 or Number 2627: Cannot insert duplicate key row in object with unique index
                    if (ex.Class != 14 && ex.Number != 2627)
                    {
                        WriteAllExceptionMessages(ex);
                        executeCommandResult = ExecuteCommandResult.Error;
                    }
                    else
                        executeCommandResult = ExecuteCommandResult.CannotInsertExistingKeyTryUpdating;

                }
                catch (Exception ex)
                {
                    WriteAllExceptionMessages(ex);
                    executeCommandResult = ExecuteCommandResult.Error;
                }
                finally
                {
                    sqlConn.Close();
                }
            }

            return executeCommandResult;
        }

        /// <summary>
        /// Passes rows to the callback one at a time; the callback returns false to stop early, and
        /// reading also ends after the last row. Errors from execution or from the callback are
        /// logged and swallowed, so the caller sees only the rows delivered before the error.
        /// DbDataReaderWrapper exposes the SqlDataReader as IDbDataReader.
        /// </summary>
        public override void ExecuteReader(string sql, Func<IDbDataReader, bool> callback, IEnumerable<IDbDataParameter> parms = null)
        {
            using (var sqlConn = new SqlConnection(connectionString))
            {
                sqlConn.Open();

                var sqlCmd= new SqlCommand(sql, sqlConn);
                if (parms != null)
                {
                    sqlCmd.Parameters.AddRange(parms.ToArray());
                }

                try
                {
                    using (IDbDataReader reader = new DbDataReaderWrapper(sqlCmd.ExecuteReader()))
                    {
                        // With no rows, the callback is never called.
                        if (reader.HasRows)
                        {
                            bool continueCallback = true;
                            while (continueCallback && reader.Read())
                                continueCallback = callback(reader);
                        }
                    }
                }
                catch (Exception ex)
                {
                    this.WriteAllExceptionMessages(ex);
                }
                finally
                {
                    sqlConn.Close();
                }
            }
        }

        /// <summary>
        /// Converts the first column of the first row to T with Convert.ChangeType; for example, a
        /// count returned as int becomes a long when T is long. Unlike the other execute methods, a
        /// failure is logged and then rethrown to the caller.
        /// </summary>
        public override T ExecuteScalar<T>(string sql, IEnumerable<IDbDataParameter> parms = null)
        {
            using (var sqlConn = new SqlConnection(connectionString))
            {
                sqlConn.Open();

                var sqlCmd = new SqlCommand(sql, sqlConn);
                if (parms != null)
                {
                    sqlCmd.Parameters.AddRange(parms.ToArray());
                }

                try
                {
                    var result = (T)Convert.ChangeType(sqlCmd.ExecuteScalar(), typeof(T));

                    return result;
                }
                catch (Exception ex)
                {
                    WriteAllExceptionMessages(ex);
                    throw;
                }
                finally
            {
                sqlConn.Close();
            }
        }
        }

        /// <summary>
        /// Fills a new DataTable through SqlDataAdapter. On an error the messages are written and
        /// the returned table may be empty or partly filled, so an empty result does not prove the
        /// query matched nothing.
        /// </summary>
        public override DataTable ExecuteDataset(string sql, IEnumerable<IDbDataParameter> parms = null)
        {
            DataTable res = new DataTable();

            using(SqlConnection sqlConn = new SqlConnection(connectionString))
            {
                sqlConn.Open();
                
                SqlCommand sqlCmd= new SqlCommand(sql, sqlConn);
                if (parms != null)
                {
                    sqlCmd.Parameters.AddRange(parms.ToArray());
                }

                try
                {
                    using (var adapter = new SqlDataAdapter(sqlCmd))
                    {
                        adapter.Fill(res);
                    }
                }
                catch (Exception ex)
                {
                    this.WriteAllExceptionMessages(ex);
                }
                finally
                {
                    sqlConn.Close();
                }
            }

            return res;
        }

        /// <summary>
        /// Writes each column followed by its direction, reading Columns and Directions as parallel
        /// arrays by position, so Directions needs at least as many entries as Columns. Example: a
        /// unique index IX on T over A, then B with direction Desc, ends with ", [B] Desc);".
        /// Clustering is not written, so CREATE INDEX uses its default, nonclustered.
        /// </summary>
        public override string CreateIndex(string table, Index index)
        {
            StringBuilder sb = new StringBuilder("Create ");

            if (index.IsUnique)
                sb.Append("UNIQUE ");

            sb.Append("INDEX ");
            sb.Append( ConvertName(index.Name));
            sb.Append(" ON ");
            sb.Append( ConvertName(table));
            sb.Append(" (");

            bool first = true;

            for(int i = 0; i < index.Columns.GetLength(0); i++)
            {
                if (first == true)
                    first = false;
                else
                    sb.Append(", ");

                sb.Append( ConvertName(index.Columns[i]));
                sb.Append(' ');
                sb.Append(index.Directions[i]);
            }

            sb.Append(");");

            return sb.ToString();
        }

        /// <summary>
        /// Adds the key as an ALTER TABLE constraint, clustered or nonclustered according to
        /// IsClustered. Directions are not written here, so every key column uses the default
        /// ascending order. Example: "ALTER TABLE [T] ADD CONSTRAINT [PK] PRIMARY KEY Clustered
        /// ([Id]);".
        /// </summary>
        public override string CreatePrimaryKey(string table, Index index)
        {
            StringBuilder sb = new StringBuilder("ALTER TABLE " + ConvertName(table) + " ADD CONSTRAINT " + ConvertName(index.Name) + " PRIMARY KEY");

            if(index.IsClustered)
            {
                sb.Append(" Clustered (");
            }
            else
            {
                sb.Append(" NonClustered (");
            }

            bool first = true;

            foreach(string s in index.Columns)
            {
                if (first == true)
                    first = false;
                else
                    sb.Append(", ");

                sb.Append( ConvertName(s));
            }

            sb.Append(");");

            return sb.ToString();
        }

        /// <summary>
        /// Builds a single-column foreign key from Field to refColumn of refTable. When Checked is
        /// false, WITH NOCHECK makes SQL Server add the key without validating rows already in the
        /// table. CascadeOnDelete adds ON DELETE CASCADE, so deleting a parent row also deletes its
        /// child rows.
        /// </summary>
        public override string CreateForeignKey(string name, ForeignKey rel)
        {
            var sb = new StringBuilder("ALTER TABLE ");
            sb.Append(ConvertName(name));
            if (!rel.Checked)
            {
                sb.Append(" WITH NOCHECK");
            }
            sb.Append(" ADD CONSTRAINT ");
            sb.Append(ConvertName(rel.Name));
            sb.Append(" FOREIGN KEY (");
            sb.Append(ConvertName(rel.Field));
            sb.Append(") REFERENCES ");
            sb.Append(ConvertName(rel.refTable));
            sb.Append(" (");
            sb.Append(ConvertName(rel.refColumn));
            sb.Append(")");
            if (rel.CascadeOnDelete)
            {
                sb.Append(" ON DELETE CASCADE");
            }
            sb.Append(";");

            return sb.ToString();
        }

        /// <summary>
        /// Empty input returns an empty string, so no COLLATE clause is written.
        /// </summary>
        public override  string ConvertCollation(string p)
        {
            if (p.Length > 0)
                return "COLLATE " + p;
            else
                return string.Empty;
        }

        public override string ConvertNullable(bool nullable)
        {
            if (nullable == false)
                return "not null";
            else
                return "null";
        }

        /// <summary>
        /// Example: seed 1 and increment 1 give identity(1,1).
        /// </summary>
        public override string ConvertIdentity(Column col)
        {
            return "identity(" + col.IdentitySeed + "," + col.IdentityIncrement + ")";
        }

        /// <summary>
        /// Joins the header lines, then the body lines, each ending with a line break; the text is
        /// returned and nothing is run.
        /// </summary>
        public override string CreateProcedure(string[] header, string[] body)
        {
            StringBuilder sb = new StringBuilder();

            foreach (string s in header)
                sb.AppendLine(s);

            foreach (string s in body)
                sb.AppendLine(s);

            return sb.ToString();
        }

        /// <summary>
        /// Only SqlValue is set, so the parameter's SQL type is inferred from the runtime type of
        /// value.
        /// </summary>
        public override IDbDataParameter CreateParameter(string name, object value)
        {
            return new SqlParameter
                       {
                           ParameterName = name,
                           SqlValue = value,
                       };
        }

        /// <summary>
        /// Opens a new SMO connection from the stored connection string and looks up the database
        /// named by its Initial Catalog, so it also works after the connection-string constructor.
        /// Returns null when the connection did not open.
        /// </summary>
        private Microsoft.SqlServer.Management.Smo.Database GetDatabase()
        {
            Server server = new Server(_dbServer);
            server.ConnectionContext.ConnectionString = connectionString;
            server.ConnectionContext.Connect();

            if (server.ConnectionContext.IsOpen == true)
            {
                Microsoft.SqlServer.Management.Smo.Database database = server.Databases[new SqlConnectionStringBuilder(connectionString).InitialCatalog];
                return database;
            }

            return null;
        }

        /// <summary>
        /// Drops every foreign key of every user table, except tables whose names start with xxx or
        /// test in any case; the keys are dropped one at a time, each as its own change.
        /// </summary>
        public override void RemoveAllForeignKeys()
        {
            Microsoft.SqlServer.Management.Smo.Database database = GetDatabase();
            if (database != null)
            {
                foreach(Microsoft.SqlServer.Management.Smo.Table table in database.Tables)
                {
                    if (!table.IsSystemObject && !table.Name.ToLower().StartsWith("xxx") && !table.Name.ToLower().StartsWith("test"))
                    {
                        // The keys are copied to a list first because dropping one changes the
                        // ForeignKeys collection being enumerated.
                        table.ForeignKeys.Cast<Microsoft.SqlServer.Management.Smo.ForeignKey>().ToList().ForEach(x => {
                            x.Drop();
                        });
                    }
                }
            }
        }

        /// <summary>
        /// Returns false both when the table is missing and when no database was obtained.
        /// </summary>
        public override bool IsTableInDatabase(string name)
        {
            bool ret = false;
            Microsoft.SqlServer.Management.Smo.Database database = GetDatabase();
            if (database != null)
            {
                ret = database.Tables.Contains(name);
            }

            return ret;
        }

        /// <summary>
        /// Returns null if the table is absent or no database was obtained; only the Name of
        /// extTable is used, and the returned description is read from the server by
        /// Generate.GetTableInfo.
        /// </summary>
        public override Table GetTableInfo(Table extTable)
        {
            Table result = null;
            Microsoft.SqlServer.Management.Smo.Database database = GetDatabase();
            if (database != null)
            {
                if (database.Tables.Contains(extTable.Name) == true)
                {
                    result = Generate.GetTableInfo(database, extTable.Name);
                }
            }

            return result;
        }

        /// <summary>
        /// Adds the column through SMO in two steps: it is always created as nullable, with its
        /// type, collation, optional default and identity, and only afterwards changed to not null
        /// if the description requires it. The default text follows the same getdate-or-quoted rule
        /// as in AlterColumn.
        /// </summary>
        public override void AddColumn(Table table, Column column)
        {
            Microsoft.SqlServer.Management.Smo.Database database = GetDatabase();
            if (database != null)
            {
                var tbl = database.Tables[table.Name];

                var col = new Microsoft.SqlServer.Management.Smo.Column(tbl, column.Name)
                {
                    DataType =
                    {
                        SqlDataType = column.DbType,
                        MaximumLength = column.MaxLength,
                        NumericPrecision = column.Precision,
                        NumericScale = column.Scale
                    },
                    Nullable = true,
                    Collation = column.Collation
                };

                if (column.HasDefault)
                {
                    col.AddDefaultConstraint(column.DefaultName);
                    col.DefaultConstraint.Text = column.Default.ToLower() == "getdate" ? "getdate()" : "'" + column.Default + "'";
                }

                if (column.HasIdentity)
                {
                    col.IdentityIncrement = column.IdentityIncrement;
                    col.IdentitySeed = column.IdentitySeed;
                }

                tbl.Columns.Add(col);
                col.Create();  

                // The existing rows are filled with the default before the column is made NOT
                // NULL; otherwise the Alter fails on the null values.
                if (column.Nullable == false)
                {
                    // Example: adding a not-null column Flag with default 0 to T runs "UPDATE [T]
                    // SET [Flag] = DEFAULT", which sets 0 in every existing row.
                    var sql = "UPDATE " + ConvertName(table.Name) + " SET " + ConvertName(column.Name) + " = DEFAULT";
                    ExecuteCommand(sql);

                    col.Nullable = false;
                    col.Alter();
                }
            }
        }

        /// <summary>
        /// The column is dropped through SMO by name; the table and column must both exist under
        /// the given names.
        /// </summary>
        public override void DeleteColumn(Table table, Column column)
        {
            Microsoft.SqlServer.Management.Smo.Database database = GetDatabase();
            if (database != null)
            {
                var tbl = database.Tables[table.Name];
                var col = tbl.Columns[column.Name];

                col.Drop();
            }
        }

        /// <summary>
        /// Drops each index of the table that includes the column, because SQL Server will not
        /// change a column while an index depends on it. It then sets the type, nullability,
        /// collation, identity and default, applies them with one Alter, and re-creates those
        /// indexes. The index list is read before any drop, so it still describes the indexes to
        /// re-create.
        /// </summary>
        public override void AlterColumn(Table table, Column column, Column oldColumn)
        {
            Microsoft.SqlServer.Management.Smo.Database database = GetDatabase();
            if (database != null)
            {
                var droppedIndexes = Generate.GetTableInfo(database, table.Name).Indexes.Where(index => index.Columns.Contains(column.Name)).ToList();
                foreach(Index index in droppedIndexes)
                {
                    DeleteIndex(table, index);
                }

                var tbl = database.Tables[table.Name];
                var col = tbl.Columns[column.Name];

                col.DataType.SqlDataType = column.DbType;
                col.DataType.MaximumLength = column.MaxLength;
                col.DataType.NumericPrecision = column.Precision;
                col.DataType.NumericScale = column.Scale;
                col.Nullable = column.Nullable;
                col.Collation = column.Collation;

                if (column.HasIdentity)
                {
                    col.IdentityIncrement = column.IdentityIncrement;
                    col.IdentitySeed = column.IdentitySeed;
                }
                
                // Any existing default is dropped before the new one is attached, since a column
                // can hold only one default constraint.
                if (column.HasDefault)
                {
                    if (col.DefaultConstraint != null)
                        col.DefaultConstraint.Drop();

                    col.AddDefaultConstraint(column.DefaultName);
                    // Apart from the getdate keyword, which becomes a function call as in
                    // ConvertDefault, this always adds quotes, whatever the type; a numeric
                    // default becomes a quoted string, which SQL Server converts.
                    col.DefaultConstraint.Text = column.Default.ToLower() == "getdate" ? "getdate()" : "'" + column.Default + "'";
                }
                else
                {
                    // When the target definition has no default, any existing one is removed so
                    // the server column matches the description.
                    if (col.DefaultConstraint != null)
                        col.DefaultConstraint.Drop();
                }

                col.Alter();

                // Re-add the dropped indexes.
                foreach (Index index in droppedIndexes)
                {
                    // The indexes are re-created through AddIndex, so a primary key comes back as
                    // a key constraint and a failure throws.
                    AddIndex(table, index);
                }
            }
        }

        public override bool CompareColumns(Column column, Column extColumn)
        {
            return column.Equals(extColumn);
        }

        /// <summary>
        /// Builds the index through SMO instead of as text. A primary index becomes a primary key
        /// constraint through DriPrimaryKey, and each column is added in order, marked descending
        /// only when its direction is Desc.
        /// </summary>
        public override void AddIndex(Table extTable, Index index)
        {
            Microsoft.SqlServer.Management.Smo.Database database = GetDatabase();
            if (database != null)
            {
                var tbl = database.Tables[extTable.Name];

                var newIndex = new Microsoft.SqlServer.Management.Smo.Index(tbl, index.Name)
                {
                    IsUnique = index.IsUnique,
                    IsClustered = index.IsClustered
                };

                if (index.IsPrimary == true)
                {
                    newIndex.IndexKeyType = IndexKeyType.DriPrimaryKey;
                }

                for(int i = 0; i < index.Columns.Count(); i++)
                {
                    newIndex.IndexedColumns.Add(new IndexedColumn(
                        newIndex, 
                        index.Columns[i], 
                        index.Directions[i] == IndexDirection.Desc)
                        );
                }

                newIndex.Create();
            }
        }

        /// <summary>
        /// The index must exist under that name on the named table.
        /// </summary>
        public override void DeleteIndex(Table extTable, Index index)
        {
            Microsoft.SqlServer.Management.Smo.Database database = GetDatabase();
            if (database != null)
            {
                var tbl = database.Tables[extTable.Name];
                var dd = tbl.Indexes[index.Name];

                dd.Drop();
            }
        }

        /// <summary>
        /// Drops and then adds in two separate steps; if AddIndex throws, the index stays dropped.
        /// </summary>
        public override void AlterIndex(Table extTable, Index index)
        {
            DeleteIndex(extTable, index);
            AddIndex(extTable, index);
        }

        /// <summary>
        /// Makes sure the login from Account exists. When the server has no such login, a SQL login
        /// is created with password policy and expiration turned off, together with a database user
        /// mapped to it. On every call that login is then made owner of the database. Any exception
        /// is swallowed and returned as false; true means the owner was set.
        /// </summary>
        public override bool SetUserAccount(IEnumerable<Table> tables)
        {
            bool res = false;

            try
            {
                Microsoft.SqlServer.Management.Smo.Database database = GetDatabase();
                if (database != null)
                {
                    Server server = database.Parent;
                    var lf = server.Logins[Account.User];
                    if (lf == null)
                    {
                        lf = new Login(server, Account.User)
                                    {
                                        Name = Account.User,
                                        DefaultDatabase = _database,
                                        LoginType = LoginType.SqlLogin,
                                        PasswordExpirationEnabled = false,
                                        PasswordPolicyEnforced = false
                                    };
                        lf.Create(Account.User);
                        lf.ChangePassword(Account.Password);

                        var u = new User(database, Account.User)
                                    {
                                        Login = lf.Name
                                    };
                        u.Create();
                    }
                    database.SetOwner(Account.User, true);
                    res = true;
                }
            }
            catch (Exception)
            {
            }
            return res;
        }

        public override bool GrantRights(IEnumerable<Table> tables)
        {
            return true;
        }

    }
}

/*
 * Creates, inspects and changes a Firebird database from Table, Column and Index models. Each
 * constructor fills the settings fields and then calls BuildConnectionString, whose
 * connectionString every later call reads. DDL is built with SMO SqlDataType values mapped to
 * Firebird types and run through ExecuteCommand, which opens a new connection for each statement;
 * only ExecuteBufferedCommand keeps connections, caching one prepared command per SQL text.
 * GetTableInfo reads the RDB$ catalog back into the same models so CompareColumns can match them.
 * Bit and GUID columns get #BOOL# and #GUID# column comments when created, so that reading back
 * can tell them from plain smallint and char(16) columns.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using Microsoft.SqlServer.Management.Smo;
using System.Linq;
using FirebirdSql.Data.FirebirdClient;
using Elronex.Library.Extensions;

namespace Elronex.Database.Installer
{
    public class Firebird : DatabaseBase
    {
        /// <summary>
        /// Name of the database file
        /// </summary>
        private readonly string _fileName = "";
        /// <summary>
        /// Server name for DataSource; it stays empty when only a file name is given, as in the
        /// one-argument constructor.
        /// </summary>
        private readonly string _host = "";
        private readonly string _user = "";
        private readonly string _role = "";
        private readonly string _password = "";
        /// <summary>
        /// Key into CHAR_SETS; only the value "unicode" has an entry there, so any other value
        /// leaves the connection charset unset in BuildConnectionString.
        /// </summary>
        private readonly string _characterset = "unicode";       
        /// <summary>
        /// Page size, forced writes and overwrite are used only by CreateDatabase; the constructors
        /// with fewer arguments keep these defaults (4096, false, false).
        /// </summary>
        private readonly int _pageSize = 4096;
        private readonly bool _forcedWrites = false;
        private readonly bool _overwrite = false;

        /// <summary>
        /// Maps the character-set names given to the constructors to Firebird charset names for the
        /// connection string; the dictionary uses the default comparer, so "Unicode" does not
        /// match.
        /// </summary>
        private readonly IDictionary<string, string> CHAR_SETS = new Dictionary<string, string>
        {
            { "unicode", "utf8" },
        };

        /// <summary>
        /// Fixed server port and SQL dialect written into every connection string.
        /// </summary>
        private const int _port = 3050;
        private const int _dialect = 3;

        /// <summary>
        /// Cache for ExecuteBufferedCommand, keyed by the exact SQL text: each entry holds an
        /// opened connection and its prepared command, kept for the life of this object.
        /// </summary>
        private readonly IDictionary<string, Tuple<FbConnection, FbCommand>> preparedCommands = new Dictionary<string, Tuple<FbConnection, FbCommand>>();

        /// <summary>
        /// Constructor
        /// </summary>
        public Firebird( string fileName )
        {
            // Every constructor must end with BuildConnectionString, because the field values are
            // read only there and connectionString is what every database call uses.
            this._fileName = fileName;
            BuildConnectionString();            
        }
      
        /// <summary>
        /// Same as the one-argument form plus a server host; user, role and password stay empty.
        /// </summary>
        public Firebird( string host, string fileName )
        {
            this._fileName = fileName;
            this._host = host;
            BuildConnectionString();
        }

        /// <summary>
        /// Sets the account and character set; page size, forced writes and overwrite keep their
        /// field defaults.
        /// </summary>
        public Firebird( string host, string fileName, string user, string role, string password, string characterSet )
        {
            _fileName = fileName;
            this._host = host;
            this._password = password;
            this._user = user;
            this._role = role;
            this._characterset = characterSet;         
            BuildConnectionString();
        }

        public Firebird( string host, string fileName, string user, string role, string password, string characterSet, int pageSize, bool forcedWrites, bool overwrite )
        {
            this._fileName = fileName;
            this._host = host;
            this._password = password;
            this._user = user;
            this._role = role;
            this._pageSize = pageSize;
            this._forcedWrites = forcedWrites;
            this._overwrite = overwrite;
            this._characterset = characterSet;
            BuildConnectionString();
        }

        /// <summary>
        /// Create Connectionstring
        /// </summary>
        private void BuildConnectionString()
        {
            // Pooling lets the many short-lived connections opened by ExecuteCommand and the query
            // methods reuse physical connections, up to 50 at a time.
            FbConnectionStringBuilder csb = new FbConnectionStringBuilder
            {
                UserID = _user,
                Password = _password,
                Database = _fileName,
                DataSource = _host,
                Port = _port,
                Dialect = _dialect,
                Pooling = true,
                MinPoolSize = 0,
                MaxPoolSize = 50,
                PacketSize = 8192,
                ServerType = FbServerType.Default,
                // Each statement runs on its own connection; enlisted in the update's TransactionScope they
                // would be separate uncommitted transactions that cannot see each other's tables.
                Enlist = false
            };

            // A name without a mapping is skipped, leaving Charset unset in the builder.
            if ( CHAR_SETS.ContainsKey( _characterset ) )
            {
                csb.Charset = CHAR_SETS[ _characterset ];
            }
            // Role is added only for a non-empty value.
            if ( _role != string.Empty )
            {
                csb.Role = _role;
            }
            // Stored in the base-class field that every method opening a connection reads.
            connectionString = csb.ToString();
        }

        /// <summary>
        /// Delete Database
        /// </summary>
        public override bool DropDatabase()
        {
            bool ret = true;
            LogWriteLine( "Drop Database" );
            try
            {
                // Any exception from the drop is logged and turned into false rather than thrown.
                FbConnection.DropDatabase( connectionString );
            }
            catch ( Exception ex )
            {
                WriteAllExceptionMessages( ex );
                ret = false;
            }

            return ret;
        }

        /// <summary>
        /// Create Database
        /// </summary>
        public override bool CreateDatabase()
        {
            bool ret = true;

            LogWriteLine( "Create Database" );
            try
            {
                // Creates the file named in the connection string with the configured page size
                // and forced-writes setting; with _overwrite false an existing file is not
                // replaced, and the resulting exception is logged and yields false.
                FbConnection.CreateDatabase
                    (
                        connectionString,
                        _pageSize,
                        _forcedWrites,
                        _overwrite
                    );
            }
            catch ( Exception ex )
            {
                WriteAllExceptionMessages( ex );
                ret = false;
            }

            return ret;
        }

        /// <summary>
        /// Check if Database can be opened
        /// </summary>
        public override bool ExistDatabase()
        {
            bool ret = true;

            // Existence is tested by opening a connection: true only when Open succeeds, while any
            // exception, whether a missing file, wrong credentials or an unreachable server, gives
            // false.
            using ( FbConnection conn = new FbConnection( connectionString ) )
            {
                try
                {
                    conn.Open();
                }
                catch ( Exception )
                {
                    ret = false;
                }
                finally
                {
                    conn.Close();
                }
            }

            return ret;
        }

        /// <summary>
        /// Create a new Table
        /// </summary>
        public override bool CreateTable( Table table )
        {
            ExecuteCommandResult ret = ExecuteCommandResult.Error;
            StringBuilder sb = new StringBuilder();

            LogWriteLine( "Create Table " + table.Name );
            // Each column adds name, type, optional collation, optional default, nullability and
            // identity text, e.g. Id of type Int, not nullable, gives "Id" int not null; the
            // separating comma is written at the start of the next line.
            sb.Append( "Create table " + ConvertName( table.Name ) + " ( " );

            //Columns
            bool first = true;
            foreach ( var col in table.Columns )
            {
                if ( first )
                    first = false;
                else
                    sb.Append( ", " );
                sb.Append( ConvertName( col.Name ) );
                sb.Append( " " + ConvertType( col ) );
                // ConvertCollation returns an empty string, so a collation only adds a blank here.
                if ( !string.IsNullOrEmpty( col.Collation ) )
                {
                    sb.Append( " " + ConvertCollation( col.Collation ) );
                }
                if ( col.HasDefault )
                {
                    sb.Append( " " + ConvertDefault( col ) );
                }

                // ConvertNullable and ConvertIdentity can return empty strings, which leave only
                // extra blanks in the statement.
                sb.Append( " " + ConvertNullable( col.Nullable ) );
                if ( col.HasIdentity )
                    sb.Append( " " + ConvertIdentity( col ) );
                sb.AppendLine();
            }

            sb.Append( ");" );

            ret = ExecuteCommand( sb.ToString() );
            // Bit and UniqueIdentifier columns are stored as smallint and 16-byte octets, so they
            // get a column comment that GetTableInfo reads from RDB$DESCRIPTION to recover the
            // source type.
            if ( ret == ExecuteCommandResult.Ok )
            {
                foreach ( var col in table.Columns )
                {
                    if ( col.DbType == SqlDataType.Bit || col.DbType == SqlDataType.UniqueIdentifier )
                    {
                        sb.Clear();
                        sb.Append( "COMMENT ON COLUMN " );
                        sb.Append( ConvertName( table.Name ) );
                        sb.Append( "." );
                        sb.Append( ConvertName( col.Name ) );
                        sb.Append( " IS " );

                        switch ( col.DbType )
                        {
                            case SqlDataType.Bit:
                                sb.Append( "'#BOOL#';" );
                                break;

                            case SqlDataType.UniqueIdentifier:
                                sb.Append( "'#GUID#';" );
                                break;
                        }

                        // ret is overwritten by each comment statement, so once the table exists
                        // the return value is the result of the last comment run, or of the create
                        // when no column needs one.
                        ret = ExecuteCommand( sb.ToString() );
                    }
                }
            }

            return ( ret == ExecuteCommandResult.Ok );
        }

        /// <summary>
        /// Create Indexes for given Table
        /// </summary>
        public override bool CreateIndex( Table table )
        {
            // Primary indexes become ADD CONSTRAINT ... PRIMARY KEY statements and the rest CREATE
            // INDEX; the loop stops at the first result that is not Ok, and since ret starts as
            // Error a table with no indexes returns false.
            ExecuteCommandResult ret = ExecuteCommandResult.Error;

            foreach ( var index in table.Indexes )
            {
                string sql;
                if ( index.IsPrimary )
                    sql = CreatePrimaryKey( table.Name, index );
                else
                    sql = CreateIndex( table.Name, index );

                ret = ExecuteCommand( sql );
                if ( ret != ExecuteCommandResult.Ok )
                    break;
            }
            return ( ret == ExecuteCommandResult.Ok );
        }

        /// <summary>
        /// Convert an identifier to escaped database syntax
        /// </summary>
        public override string ConvertName( string name )
        {
            // Double quotes make the identifier case-sensitive in Firebird, e.g. Orders becomes
            // "Orders" and matches only the catalog name Orders, which is why the catalog queries
            // pass names unchanged.
            return "\"" + name + "\"";
        }

        /// <summary>
        /// Convert an SMO.SqlDataType into a string representation (SQL)
        /// </summary>
        public override string ConvertType( Column col )
        {
            // Sized targets use col.MaxLength, Precision and Scale, e.g. NVarChar with MaxLength
            // 40 gives varchar(40) character set unicode_fss and Decimal with precision 12, scale
            // 3 gives numeric(12,3).
            switch ( col.DbType )
            {
                // Basic Typen
                case SqlDataType.Bit:
                    // Bit, SmallInt and TinyInt all become smallint; only the #BOOL# comment added
                    // by CreateTable and AddColumn marks a Bit.
                    return "smallint";

                case SqlDataType.BigInt:
                    return "bigint";

                case SqlDataType.Char:
                    {
                        return "char(" + col.MaxLength + ")";
                    }
                case SqlDataType.SmallMoney:
                    {
                        return "decimal(10,4)";
                    }
                case SqlDataType.Money:
                    {
                        return "decimal(18, 2)";
                    }
                case SqlDataType.Date:
                    {
                        return "date";
                    }
                case SqlDataType.Time:
                    {
                        return "time";
                    }
                case SqlDataType.SmallDateTime:
                case SqlDataType.DateTime:
                case SqlDataType.DateTime2:
                case SqlDataType.DateTimeOffset:
                    {
                        return "timestamp";
                    }
                case SqlDataType.Float:
                    {
                        return "double precision";
                    }
                case SqlDataType.Int:
                    {
                        return "int";
                    }
                case SqlDataType.NChar:
                    {
                        // NChar and NVarChar keep their character count but use unicode_fss, which
                        // reserves up to three bytes per character; CompareColumns divides the
                        // catalog's byte length by 3 for this reason.
                        return "char(" + col.MaxLength + ") character set unicode_fss";
                    }

                case SqlDataType.Decimal:
                case SqlDataType.Numeric:
                    {
                        return "numeric(" + col.Precision + "," + col.Scale + ")";
                    }

                case SqlDataType.NVarChar:
                    {
                        return "varchar(" + col.MaxLength + ") character set unicode_fss";
                    }

                case SqlDataType.Real:
                    {
                        return "float";
                    }
                case SqlDataType.SmallInt:
                    {
                        return "smallint";
                    }

                case SqlDataType.TinyInt:
                    {
                        return "smallint";
                    }

                case SqlDataType.UniqueIdentifier:
                    {
                        // A GUID is kept as 16 raw bytes; GetTableInfo recognises it by length 16
                        // together with the #GUID# comment.
                        return "Char(16) CHARACTER SET OCTETS";
                    }

                // VarBinary is created as fixed-length char of MaxLength, and CompareColumns
                // expects a Char of the same length back.
                case SqlDataType.VarBinary:
                    {
                        return "char(" + col.MaxLength + ")";
                    }

                case SqlDataType.Binary:
                case SqlDataType.VarBinaryMax:
                case SqlDataType.Variant:
                    {
                        return "blob";
                    }

                case SqlDataType.VarChar:
                    {
                        return "varchar(" + col.MaxLength + ")";
                    }

                case SqlDataType.Text:
                case SqlDataType.VarCharMax:
                case SqlDataType.NText:
                case SqlDataType.NVarCharMax:
                    {
                        return "blob sub_type text";
                    }

                default:
                    {
                        // Any other type, e.g. Xml or Image, is logged and created as varchar(256)
                        // so the statement can still run; CompareColumns reports such columns as
                        // different.
                        LogWriteLine( "Unsupported DataType " + col.DbType.ToString() );
                        return "varchar(256)";
                    }
            }
        }

        public override string ConvertDefault( Column col )
        {
            // A null Default yields an empty string, which callers place between type and
            // nullability.
            if ( col.Default == null )
                return string.Empty;

            StringBuilder sb = new StringBuilder( "default " );
            // The value is lowercased first, so getdate in any case maps to current_timestamp
            // whatever the column type.
            if ( col.Default.ToLower() == "getdate" )
            {
                sb.Append( "current_timestamp" );
            }
            else
            {
                switch ( col.DbType )
                {
                    // Basic Typen              
                    case SqlDataType.Bit:
                    case SqlDataType.Char:
                    case SqlDataType.DateTime:
                    case SqlDataType.Binary:
                    case SqlDataType.NChar:
                    case SqlDataType.Text:
                    case SqlDataType.NText:
                    case SqlDataType.NVarChar:
                    case SqlDataType.NVarCharMax:
                    case SqlDataType.UniqueIdentifier:
                    case SqlDataType.Image:
                    case SqlDataType.VarBinary:
                    case SqlDataType.VarChar:
                    case SqlDataType.VarCharMax:
                    case SqlDataType.Xml:
                    case SqlDataType.SmallDateTime:
                    case SqlDataType.VarBinaryMax:
                    case SqlDataType.Variant:
                    case SqlDataType.Date:
                    case SqlDataType.Time:
                    case SqlDataType.DateTime2:
                    case SqlDataType.DateTimeOffset:
                        {
                            // Character, date, binary and Bit types are quoted unless the value
                            // already starts with a quote, e.g. abc gives default 'abc' and 'abc'
                            // gives default 'abc'.
                            if ( col.Default.StartsWith( "'" ) )
                                sb.Append( col.Default );
                            else
                                sb.Append( "'" + col.Default + "'" );
                            break;
                        }
                    case SqlDataType.BigInt:
                    case SqlDataType.Float:
                    case SqlDataType.Int:
                    case SqlDataType.Numeric:
                    case SqlDataType.Real:
                    case SqlDataType.SmallInt:
                    case SqlDataType.Decimal:
                    case SqlDataType.Money:
                    case SqlDataType.SmallMoney:
                    case SqlDataType.Timestamp:
                    case SqlDataType.TinyInt:
                    case SqlDataType.HierarchyId:
                        {
                            // Numeric types take the value as written, e.g. 0 gives default 0.
                            sb.Append( col.Default );
                            break;
                        }
                    default:
                        {
                            // Types listed in neither group are quoted.
                            sb.Append( "'" + col.Default + "'" );
                            break;
                        }
                }
            }
            return sb.ToString();
        }

        public override ExecuteCommandResult ExecuteBufferedCommand( string sql, IEnumerable<IDbDataParameter> parms = null )
        {
            Tuple<FbConnection, FbCommand> command;
            ExecuteCommandResult ret = ExecuteCommandResult.Ok;

            // The connection is opened and the statement prepared only when the entry for this SQL
            // text is first created; later calls with the same text only bind values and execute.
            if ( !preparedCommands.TryGetValue( sql, out command ) )
            {
                var conn = new FbConnection( connectionString );
                command = new Tuple<FbConnection, FbCommand>( conn, new FbCommand( sql, conn ) );

                preparedCommands.Add( sql, command );

                conn.Open();
                command.Item2.Prepare();
            }

            // A parameter count different from the command's current one clears the held
            // parameters; an empty collection then receives the given objects, otherwise values
            // are copied by ParameterName into the held ones, e.g. a first call with @a and @b
            // adds those objects and a second call with new @a and @b objects only copies their
            // values.
            if ( null != parms && parms.Count() != command.Item2.Parameters.Count )
            {
                command.Item2.Parameters.Clear();
            }

            if ( null != parms && command.Item2.Parameters.Count == 0 )
            {
                // BEWARE: you cannot add the same parameter objects to multiple command objects twice!
                // That's only valid for values, so you either need to pass new parms every time, or initialize these and only set them.
                command.Item2.Parameters.AddRange( parms.ToArray() );
            }
            else if ( null != parms )
            {
                // Each given name must exist among the held parameters; the lookup is by name, so
                // the order of parms does not matter.
                parms.ForEach( p => command.Item2.Parameters[p.ParameterName].Value = p.Value );
            }
            try
            {
                command.Item2.ExecuteNonQuery();
            }
            catch ( FbException ex )
            {
                // The two listed error codes are returned as CannotInsertExistingKeyTryUpdating
                // without logging; every other FbException is logged and gives Error.
                if ( ex.ErrorCode != 335544665 && ex.ErrorCode != 335544349 )
                {
                    WriteAllExceptionMessages( ex );
                    ret = ExecuteCommandResult.Error;
                }
                else
                {
                    ret = ExecuteCommandResult.CannotInsertExistingKeyTryUpdating;
                }
            }
            catch ( Exception ex )
            {
                WriteAllExceptionMessages( ex );
                ret = ExecuteCommandResult.Error;
            }
            return ret;
        }

        public override ExecuteCommandResult ExecuteCommand( string sql, IEnumerable<IDbDataParameter> parms = null )
        {
            var ret = ExecuteCommandResult.Ok;

            // Each call uses its own new connection; Open runs outside the try, so a connection
            // failure is thrown to the caller instead of returning Error.
            using ( FbConnection conn = new FbConnection( connectionString ) )
            {
                conn.Open();
                FbCommand cmd = new FbCommand( sql, conn );
                if ( null != parms )
                {
                    // BEWARE: you cannot add the same parameter objects to multiple command objects twice!
                    // That's only valid for values, so you either need to pass new parms every time, or initialize these and only set them.
                    cmd.Parameters.AddRange( parms.ToArray() );
                }

                try
                {
                    cmd.ExecuteNonQuery();
                }
                catch ( FbException ex )
                {
                    // Same error mapping as ExecuteBufferedCommand.
                    if ( ex.ErrorCode != 335544665 && ex.ErrorCode != 335544349 )
                    {
                        WriteAllExceptionMessages( ex );
                        ret = ExecuteCommandResult.Error;
                    }
                    else
                    {
                        ret = ExecuteCommandResult.CannotInsertExistingKeyTryUpdating;
                    }
                }
                catch ( Exception ex )
                {
                    WriteAllExceptionMessages( ex );
                    ret = ExecuteCommandResult.Error;
                }
                finally
                {
                    conn.Close();
                }
            }

            return ret;
        }

        /// <summary>
        /// Execute a SQL Statement
        /// </summary>
        public Tuple<bool, string> ExecuteCommand2( string sql, IEnumerable<IDbDataParameter> parms = null )
        {
            // Unlike ExecuteCommand, failures are neither logged nor classified: any exception's
            // message is returned with false, and SetUserAccount inspects that text to accept some
            // failures.
            var ret = true;
            string msg = string.Empty;

            using ( FbConnection conn = new FbConnection( connectionString ) )
            {
                conn.Open();
                FbCommand cmd = new FbCommand( sql, conn );
                if ( null != parms )
                {
                    // BEWARE: you cannot add the same parameter objects to multiple command objects twice!
                    // That's only valid for values, so you either need to pass new parms every time, or initialize these and only set them.
                    cmd.Parameters.AddRange( parms.ToArray() );
                }
                try
                {
                    cmd.ExecuteNonQuery();
                }
                catch ( Exception ex )
                {
                    // alle von uns gewollten Fehler verschlucken bzw. direkt zurueckgeben   
                    msg = ex.Message;
                    ret = false;
                }
                finally
                {
                    conn.Close();
                }
            }

            return new Tuple<bool, string>( ret, msg );
        }

        /// <summary>
        /// Execute Reader 
        /// </summary>
        public override void ExecuteReader( string sql, Func<IDbDataReader, bool> callback, IEnumerable<IDbDataParameter> parms = null )
        {
            using ( FbConnection conn = new FbConnection( connectionString ) )
            {
                conn.Open();

                FbCommand cmd = new FbCommand( sql, conn );
                if ( null != parms )
                {
                    // BEWARE: you cannot add the same parameter objects to multiple command objects twice!
                    // That's only valid for values, so you either need to pass new parms every time, or initialize these and only set them.
                    cmd.Parameters.AddRange( parms.ToArray() );
                }

                try
                {
                    using ( IDbDataReader reader = new DbDataReaderWrapper( cmd.ExecuteReader() ) )
                    {
                        if ( reader.HasRows )
                        {
                            bool next = true;
                            // Reading stops at the last row or as soon as callback returns false;
                            // an exception from the query or the callback is logged and not
                            // rethrown, so the caller keeps only the rows already handled.
                            while ( next && reader.Read() )
                                next = callback( reader );
                        }
                    }
                }
                catch ( Exception ex )
                {
                    WriteAllExceptionMessages( ex );
                }
                finally
                {
                    conn.Close();
                }
            }
        }

        /// <summary>
        /// Execute Scalar
        /// </summary>
        public override T ExecuteScalar<T>( string sql, IEnumerable<IDbDataParameter> parms = null )
        {
            using ( FbConnection conn = new FbConnection( connectionString ) )
            {
                conn.Open();
                FbCommand cmd = new FbCommand( sql, conn );
                if ( null != parms )
                {
                    // BEWARE: you cannot add the same parameter objects to multiple command objects twice!
                    // That's only valid for values, so you either need to pass new parms every time, or initialize these and only set them.
                    cmd.Parameters.AddRange( parms.ToArray() );
                }

                try
                {
                    // Convert.ChangeType turns the returned value into T, e.g. a bigint result
                    // into int; a conversion failure is logged and rethrown like any other error.
                    var value = cmd.ExecuteScalar();
                    return (T)Convert.ChangeType( value, typeof( T ) );
                }
                catch ( Exception ex )
                {
                    WriteAllExceptionMessages( ex );
                    throw;
                }
                finally
                {
                    conn.Close();
                }
            }
        }

        /// <summary>
        /// Execut Sql Statement
        /// </summary>
        public override DataTable ExecuteDataset( string sql, IEnumerable<IDbDataParameter> parms = null )
        {
            // Errors are logged but not thrown, so on failure the returned table holds whatever
            // Fill loaded, possibly no rows, and callers such as IsTableInDatabase then see no
            // match.
            DataTable dt = new DataTable();

            using ( FbConnection conn = new FbConnection( connectionString ) )
            {
                conn.Open();
                FbCommand cmd = new FbCommand( sql, conn );
                if ( null != parms )
                {
                    // BEWARE: you cannot add the same parameter objects to multiple command objects twice!
                    // That's only valid for values, so you either need to pass new parms every time, or initialize these and only set them.
                    cmd.Parameters.AddRange( parms.ToArray() );
                }
                try
                {
                    using ( FbDataAdapter adapter = new FbDataAdapter( cmd ) )
                    {
                        adapter.Fill( dt );
                    }
                }
                catch ( Exception ex )
                {
                    WriteAllExceptionMessages( ex );
                }
                finally
                {
                    conn.Close();
                }
            }

            return dt;
        }

        /// <summary>
        /// Create an Index
        /// </summary>
        public override string CreateIndex( string table, Index index )
        {
            // Example: a unique index IX_A on table T over columns A and B gives Create UNIQUE
            // INDEX "IX_A" ON "T" ("A", "B");. index.Directions is not used, so the statement
            // carries no direction.
            StringBuilder sb = new StringBuilder( "Create " );
            if ( index.IsUnique )
            {
                sb.Append( "UNIQUE " );
            }
            sb.Append( "INDEX " );
            sb.Append( ConvertName( index.Name ) );
            sb.Append( " ON " );
            sb.Append( ConvertName( table ) );
            sb.Append( " (" );

            bool first = true;
            for ( int i = 0; i < index.Columns.Count(); i++ )
            {
                if ( first )
                    first = false;
                else
                    sb.Append( ", " );
                sb.Append( ConvertName( index.Columns[i] ) );
            }
            sb.Append( ");" );

            return sb.ToString();
        }

        /// <summary>
        /// Create a Primary Key
        /// </summary>
        public override string CreatePrimaryKey( string table, Index index )
        {
            // Example: key PK_T on column Id of table T gives ALTER TABLE "T" ADD CONSTRAINT
            // "PK_T" PRIMARY KEY ("Id");.
            StringBuilder sb = new StringBuilder( "ALTER TABLE " + ConvertName( table ) + " ADD CONSTRAINT " + ConvertName( index.Name ) + " PRIMARY KEY (" );

            bool first = true;
            foreach ( var column in index.Columns )
            {
                if ( first )
                    first = false;
                else
                    sb.Append( ", " );
                sb.Append( ConvertName( column ) );
            }
            sb.Append( ");" );

            return sb.ToString();
        }

        /// <summary>
        /// Create a Foreign Key
        /// </summary>
        public override string CreateForeignKey( string table, ForeignKey rel )
        {
            // Builds a single-column key from Field to refTable.refColumn, e.g. ALTER TABLE "Ord"
            // ADD CONSTRAINT "FK" FOREIGN KEY ("CustId") REFERENCES "Cust" ("Id");, with ON DELETE
            // and ON UPDATE CASCADE appended when set.
            StringBuilder sb = new StringBuilder();

            sb.Append( "ALTER TABLE " );
            sb.Append( ConvertName( table ) );
            sb.Append( " ADD CONSTRAINT " );
            sb.Append( ConvertName( rel.Name ) );
            sb.Append( " FOREIGN KEY (" );
            sb.Append( ConvertName( rel.Field ) );
            sb.Append( ") REFERENCES " );
            sb.Append( ConvertName( rel.refTable ) );
            sb.Append( " (" );
            sb.Append( ConvertName( rel.refColumn ) );
            sb.Append( ")" );
            if ( rel.CascadeOnDelete )
                sb.Append( " ON DELETE CASCADE" );

            if ( rel.CascadeOnUpdate )
                sb.Append( " ON UPDATE CASCADE" );

            sb.Append( ";" );

            return sb.ToString();
        }

        /// <summary>
        /// The empty result adds only a blank in CreateTable.
        /// </summary>
        public override string ConvertCollation( string p )
        {
            return string.Empty;
        }

        /// <summary>
        /// Nullable columns get no clause, since Firebird columns allow nulls unless declared not
        /// null.
        /// </summary>
        public override string ConvertNullable( bool nullable )
        {
            if ( !nullable )
                return "not null";
            return string.Empty;
        }

        public override string ConvertIdentity( Column col )
        {
            return string.Empty;
        }

        public override string CreateProcedure( string[] header, string[] body )
        {
            return string.Empty;
        }

        /// <summary>
        /// Create a Parameter for use whit ExecuteCommand
        /// </summary>
        public override IDbDataParameter CreateParameter( string name, Object value )
        {
            // The name must match the placeholder in the SQL text, e.g. @name in
            // IsTableInDatabase.
            return
                new FbParameter
                {
                    ParameterName = name,
                    Value = value
                };
        }

        /// <summary>
        /// Remove all foreign Keys from Database
        /// </summary>
        public override void RemoveAllForeignKeys()
        {
            // Lists every foreign-key constraint in the database together with its table.
            var sql = @"SELECT a.RDB$RELATION_NAME as TabName, a.RDB$CONSTRAINT_NAME as FKName
					FROM RDB$RELATION_CONSTRAINTS a
						where a.RDB$CONSTRAINT_TYPE = 'FOREIGN KEY'";

            DataTable fks = this.ExecuteDataset( sql );

            foreach ( DataRow data in fks.Rows )
            {
                // Catalog names are blank-padded CHAR values, hence the Trim before quoting; the
                // result of each drop is not checked.
                sql = "ALTER TABLE " + ConvertName( data["TabName"].ToString().Trim() ) + " DROP CONSTRAINT " + ConvertName( data["FKName"].ToString().Trim() );
                ExecuteCommand( sql );
            }
        }

        public override bool IsTableInDatabase( string name )
        {
            // Matches only user tables (system flag 0) that are not views (no view BLR) with
            // exactly this name, case included; true only for one row, so a query error, which
            // leaves the table empty, reads as a missing table.
            return this.ExecuteDataset( "SELECT RDB$RELATION_NAME AS Name FROM RDB$RELATIONS WHERE RDB$SYSTEM_FLAG=0 AND RDB$VIEW_BLR IS NULL AND RDB$RELATION_NAME = @name;", new[] { CreateParameter( "@name", name ) } ).Rows.Count == 1;
        }

        public override Table GetTableInfo( Table extTable )
        {
            // Builds a new Table under extTable's name; extTable is only read, for that name and
            // for collation and default names the catalog query does not return. Columns come back
            // in RDB$FIELD_POSITION order, and the primary key and indexes are added at the end.
            Table table = new Table { Name = extTable.Name };

            string sql = @"SELECT 
                            r.RDB$FIELD_NAME AS Name,
                            r.RDB$DESCRIPTION AS Description,
                            r.RDB$DEFAULT_VALUE AS Default_type,
                            r.RDB$DEFAULT_SOURCE AS Default_value,
                            r.RDB$NULL_FLAG AS Nullable,               
                            f.RDB$FIELD_LENGTH AS Length,
                            f.RDB$FIELD_PRECISION as FieldPrecision,
                            f.RDB$FIELD_SCALE AS Scale,
                            t1.RDB$TYPE_NAME as DbType,
                            t2.RDB$TYPE_NAME as SubType              
                        FROM RDB$RELATION_FIELDS r
                            LEFT JOIN RDB$FIELDS f ON r.RDB$FIELD_SOURCE = f.RDB$FIELD_NAME
                            LEFT JOIN RDB$TYPES t1 ON t1.RDB$TYPE = f.RDB$FIELD_TYPE AND t1.RDB$FIELD_NAME = 'RDB$FIELD_TYPE'
                            LEFT JOIN RDB$TYPES t2 ON t2.RDB$TYPE = f.RDB$FIELD_SUB_TYPE AND t2.RDB$FIELD_NAME = 'RDB$FIELD_SUB_TYPE'                   
                        WHERE r.RDB$RELATION_NAME=@tableName ORDER BY r.RDB$FIELD_POSITION;";

            // Field type and sub-type arrive as type names from RDB$TYPES, and the switch below
            // works on those names lowercased and trimmed.
            var dt = ExecuteDataset( sql, new[] { CreateParameter( "@tableName", extTable.Name ) } );

            foreach ( DataRow dr in dt.Rows )
            {
                // Firebird returns unquoted aliases in upper case, e.g. DBTYPE; lookups such as
                // dr["DbType"] still match because DataTable finds column names case-insensitively
                // when there is no exact match.
                Column col =
                    new Column
                    {
                        Name = dr["NAME"].ToString().Trim(),
                        HasIdentity = false,
                        Nullable = true
                    };

                // RDB$NULL_FLAG is 1 for not null and null otherwise, so a missing value keeps
                // Nullable true.
                if ( dr["NULLABLE"] != DBNull.Value )
                {
                    if ( (short)dr["NULLABLE"] == 1 )
                        col.Nullable = false;
                }

                // A type name without a case below leaves DbType and the sizes as the Column
                // initializer set them.
                switch ( dr["DbType"].ToString().ToLower().Trim() )
                {
                    case "date":
                        col.DbType = SqlDataType.Date;
                        break;
                    case "time":
                        col.DbType = SqlDataType.Time;
                        break;
                    case "text":
                        // char(16) with the #GUID# comment is a UniqueIdentifier and every other
                        // char is Char; MaxLength is the byte length, so an nchar(10) in
                        // unicode_fss reads back as Char of 30.
                        if ( (short)dr["LENGTH"] == 16 )
                        {
                            if ( dr["DESCRIPTION"].ToString().Contains( "#GUID#" ) )
                            {
                                col.DbType = SqlDataType.UniqueIdentifier;
                            }
                            else
                            {
                                col.DbType = SqlDataType.Char;
                            }
                        }
                        else
                        {
                            col.DbType = SqlDataType.Char;
                        }

                        col.MaxLength = Convert.ToInt32( dr["LENGTH"] );
                        col.Precision = dr["FIELDPRECISION"] == DBNull.Value ? 0 : Convert.ToInt32( dr["FIELDPRECISION"] );
                        col.Scale = Convert.ToInt32( dr["SCALE"] );
                        break;
                    case "varying":
                        col.DbType = SqlDataType.VarChar;
                        col.MaxLength = Convert.ToInt32( dr["LENGTH"] );
                        col.Precision = dr["FIELDPRECISION"] == DBNull.Value ? 0 : Convert.ToInt32( dr["FIELDPRECISION"] );
                        col.Scale = Convert.ToInt32( dr["SCALE"] );
                        // Collation is taken from extTable's same-named column, or empty when
                        // there is none.
                        col.Collation = extTable.Columns.Where( x => x.Name == col.Name ).Select( x => x.Collation ).FirstOrDefault() ?? string.Empty;
                        break;
                    case "long" when dr["SUBTYPE"].ToString().ToLower().Trim() == "text":
                    case "short" when dr["SUBTYPE"].ToString().ToLower().Trim() == "text":
                        // numeric(p,s) with p up to 9 is stored as an integer or smallint of the
                        // numeric sub-type; MaxLength 5 is SQL Server's size for such a decimal.
                        col.DbType = SqlDataType.Numeric;
                        // Firebird keeps scale negative, e.g. numeric(9,2) has RDB$FIELD_SCALE -2,
                        // so multiplying by -1 gives 2.
                        col.Precision = Convert.ToInt32( dr["FIELDPRECISION"] );
                        col.Scale = Convert.ToInt32( dr["SCALE"] ) * -1;
                        col.MaxLength = 5;
                        break;
                    // A plain integer: Precision 10 and Scale 0 are fixed and MaxLength is the
                    // stored byte length.
                    case "long":
                        col.DbType = SqlDataType.Int;
                        col.MaxLength = Convert.ToInt32( dr["LENGTH"] );
                        col.Precision = 10;
                        col.Scale = 0;
                        break;
                    case "short":
                        // A smallint with the #BOOL# comment written by CreateTable or AddColumn
                        // is restored as Bit of size 1.
                        if ( dr["DESCRIPTION"].ToString().Contains( "#BOOL#" ) )
                        {
                            col.DbType = SqlDataType.Bit;
                            col.MaxLength = 1;
                            col.Precision = 1;
                        }
                        else
                        {
                            col.DbType = SqlDataType.SmallInt;
                            col.MaxLength = Convert.ToInt32( dr["LENGTH"] );
                            col.Precision = 5;
                            col.Scale = Convert.ToInt32( dr["SCALE"] );
                        }
                        break;
                    // timestamp reads back as DateTime whichever datetime type created it, which
                    // is why CompareColumns accepts the whole datetime family against DateTime.
                    case "timestamp":
                        col.DbType = SqlDataType.DateTime;
                        col.MaxLength = 8;
                        col.Precision = 23;
                        col.Scale = 3;
                        break;
                    case "double":
                        col.DbType = SqlDataType.Float;
                        break;
                    case "float":
                        col.DbType = SqlDataType.Real;
                        col.MaxLength = Convert.ToInt32( dr["LENGTH"] );
                        col.Precision = dr["FIELDPRECISION"] == DBNull.Value ? 0 : Convert.ToInt32( dr["FIELDPRECISION"] );
                        col.Scale = Convert.ToInt32( dr["SCALE"] );
                        break;
                    case "int64":
                        // Big integers split by sub-type name: binary is a plain BigInt, blr picks
                        // a money type by scale, and text is a Numeric with MaxLength 9.
                        switch ( dr["SUBTYPE"].ToString().ToLower().Trim() )
                        {
                            case "binary":
                                col.DbType = SqlDataType.BigInt;
                                col.Precision = 19;
                                col.Scale = 0;
                                col.MaxLength = 8;
                                break;
                            case "blr":
                                // Scale -2 becomes 2 and selects Money (from decimal(18, 2)); -4
                                // becomes 4 and selects SmallMoney (from decimal(10,4)); any other
                                // scale leaves DbType unset here.
                                col.Scale = Convert.ToInt32( dr["SCALE"] );
                                if ( col.Scale < 0 )
                                    col.Scale *= -1;

                                //Decimal
                                if ( col.Scale == 2 )
                                {
                                    col.DbType = SqlDataType.Money;
                                }
                                if ( col.Scale == 4 )
                                {
                                    col.DbType = SqlDataType.SmallMoney;
                                }
                                break;
                            case "text":
                                col.DbType = SqlDataType.Numeric;
                                col.Precision = dr["FIELDPRECISION"] == DBNull.Value ? 0 : Convert.ToInt32( dr["FIELDPRECISION"] );
                                col.Scale = Convert.ToInt32( dr["SCALE"] ) * -1;
                                col.MaxLength = 9;
                                break;
                        }
                        break;
                    case "blob":
                        // Text blobs become VarCharMax and binary blobs VarBinaryMax, both with
                        // MaxLength -1.
                        if ( dr["SUBTYPE"].ToString().ToLower().Trim() == "text" )
                            col.DbType = SqlDataType.VarCharMax;
                        if ( dr["SUBTYPE"].ToString().ToLower().Trim() == "binary" )
                            col.DbType = SqlDataType.VarBinaryMax;

                        col.MaxLength = -1;
                        col.Precision = 0;
                        col.Scale = 0;
                        break;
                }
                // DEFAULT_VALUE is the alias of RDB$DEFAULT_SOURCE, the default's source text:
                // default 'abc' loses "default " to give 'abc' and then its quotes to give abc,
                // while default 0 gives 0.
                if ( dr["DEFAULT_VALUE"] != DBNull.Value )
                {
                    string s = dr["DEFAULT_VALUE"].ToString().Replace( "default ", string.Empty );
                    if ( s.StartsWith( "'" ) && s.EndsWith( "'" ) )
                        col.Default = s.Substring( 1, s.Length - 2 );
                    else
                        col.Default = s;
                    // DefaultName is taken from extTable's same-named column, or empty when there
                    // is none.
                    col.DefaultName = extTable.Columns.Where( x => x.Name == col.Name ).Select( x => x.DefaultName ).FirstOrDefault() ?? string.Empty;
                }

                table.Columns.Add( col );
            }

            // The primary key comes first, then the other indexes, each appended to table.Indexes.
            GetPrimaryKeys( table );
            GetIndexes( table );

            return table;
        }

        public override void AddColumn( Table table, Column column )
        {
            // Example: a not-null Int column Qty with default 0 gives ALTER TABLE "T" ADD "Qty"
            // int default 0 not null;. The results of this and the comment statement are not
            // checked.
            string sql = "ALTER TABLE " + ConvertName( table.Name );
            sql += " ADD ";
            sql += ConvertName( column.Name ) + " " + ConvertType( column ) + " " + ConvertDefault( column ) + " " + ConvertNullable( column.Nullable );
            sql += ";";

            ExecuteCommand( sql );

            // Same #BOOL# and #GUID# tagging as CreateTable, so GetTableInfo can recover the
            // source type.
            if ( column.DbType == SqlDataType.Bit || column.DbType == SqlDataType.UniqueIdentifier )
            {
                sql = "COMMENT ON COLUMN ";
                sql += ConvertName( table.Name );
                sql += ".";
                sql += ConvertName( column.Name );
                sql += " IS ";
                switch ( column.DbType )
                {
                    case SqlDataType.Bit:
                        sql += "'#BOOL#';";
                        break;

                    case SqlDataType.UniqueIdentifier:
                        sql += "'#GUID#';";
                        break;
                }
                ExecuteCommand( sql );
            }
        }

        public override void AlterColumn( Table table, Column column, Column oldColumn )
        {
            string sql;

            // A change in whether a default exists is handled alone: only the default is dropped
            // or set and the method returns, so a type or nullability change needs a further call.
            if ( column.HasDefault != oldColumn.HasDefault )
            {
                if ( oldColumn.HasDefault )
                {
                    // Example: ALTER TABLE "T" ALTER COLUMN "Qty" DROP DEFAULT;.
                    sql = "ALTER TABLE " + ConvertName( table.Name ) + " ALTER COLUMN " + ConvertName( column.Name ) + " DROP DEFAULT;";
                }
                else
                {
                    // ConvertDefault already begins with "default ".
                    sql = "ALTER TABLE " + ConvertName( table.Name ) + " ALTER COLUMN " + ConvertName( column.Name ) + " SET " + ConvertDefault( column ) + ";";
                }

                ExecuteCommand( sql );
                return;
            }

            //Get Indexes
            List<Index> indexes = table.Indexes.Where( index => index.Columns.Contains( column.Name ) ).ToList();
            foreach ( var index in indexes )
            {
                DeleteIndex( table, index );
            }

            // The old column is renamed to COLTEMP, a new column is added with the target
            // definition, the data is copied and COLTEMP is dropped. A leftover COLTEMP from an
            // earlier failure would block the rename.
            sql = "ALTER TABLE " + ConvertName( table.Name ) + " ALTER " + ConvertName( column.Name ) + " TO " + ConvertName( "COLTEMP" ) + ";";
            ExecuteCommand( sql );

            // Recreates the column under its original name with the new definition, including its
            // #BOOL# or #GUID# comment.
            AddColumn( table, column );

            // Copies every row's old value into the new column; a failure here, such as a value
            // that does not fit the new type, leads to the branch that restores the original
            // column.
            sql = "UPDATE " + ConvertName( table.Name ) + " SET " + ConvertName( column.Name ) + " = " + ConvertName( "COLTEMP" ) + ";";
            if ( ExecuteCommand( sql ) == ExecuteCommandResult.Ok )
            {
                sql = "ALTER TABLE " + ConvertName( table.Name ) + " DROP " + ConvertName( "COLTEMP" ) + ";";
            }
            else
            {
                // The new column could not be added or filled, so it goes and the original column
                // gets its name back with its data.
                DeleteColumn( table, column );
                sql = "ALTER TABLE " + ConvertName( table.Name ) + " ALTER " + ConvertName( "COLTEMP" ) + " TO " + ConvertName( column.Name ) + ";";
            }
            // Runs either the drop of COLTEMP or the rename back; its result is not checked.
            ExecuteCommand( sql );

            foreach ( var index in indexes )
            {
                // Recreated through AddIndex, so a primary key comes back as a key constraint.
                AddIndex( table, index );
            }
        }

        public override void DeleteColumn( Table table, Column column )
        {
            // Drops the column with its data; the result is not checked.
            string sql = "ALTER TABLE " + ConvertName( table.Name ) + " DROP " + ConvertName( column.Name );

            ExecuteCommand( sql );
        }

        /// <summary>
        /// Compares a model column with one read back by GetTableInfo and returns true only if
        /// every check passes: default and identity presence, default text, identity increment and
        /// seed, nullability, name, default name, then a type check in which each source type
        /// accepts what ConvertType turns it into when read back.
        /// </summary>
        public override bool CompareColumns( Column column, Column extColumn )
        {
            if ( column.HasDefault != extColumn.HasDefault )
                return false;
            if ( column.HasIdentity != extColumn.HasIdentity )
                return false;
            // string.Equals is ordinal, so the default text must match exactly, case included.
            if ( column.HasDefault && !string.Equals( column.Default, extColumn.Default ) )
                return false;
            if ( column.HasIdentity )
            {
                if ( column.IdentityIncrement != extColumn.IdentityIncrement )
                    return false;
                if ( column.IdentitySeed != extColumn.IdentitySeed )
                    return false;
            }
            if ( !column.Nullable.Equals( extColumn.Nullable ) )
                return false;

            if ( !string.Equals( column.Name, extColumn.Name ) )
                return false;
            if ( !string.Equals( column.DefaultName, extColumn.DefaultName ) )
                return false;

            switch ( column.DbType )
            {
                // Binary is created as blob and reads back as VarBinaryMax.
                case SqlDataType.Binary:
                    if ( extColumn.DbType != SqlDataType.VarBinaryMax )
                        return false;
                    break;

                // A database made when Float was created as single precision keeps that column:
                // rebuilding a filled NOT NULL column fails in AlterColumn.
                case SqlDataType.Float when extColumn.DbType == SqlDataType.Real:
                    break;

                // These types read back as themselves and must match exactly; no size is compared.
                case SqlDataType.BigInt:
                case SqlDataType.Float:
                case SqlDataType.Int:
                case SqlDataType.Money:
                case SqlDataType.Real:
                case SqlDataType.SmallMoney:
                case SqlDataType.Date:
                case SqlDataType.Time:
                    if ( column.DbType != extColumn.DbType )
                        return false;
                    break;

                case SqlDataType.DateTime:
                case SqlDataType.Timestamp:
                case SqlDataType.SmallDateTime:
                case SqlDataType.DateTime2:
                case SqlDataType.DateTimeOffset:
                    if ( extColumn.DbType != SqlDataType.DateTime )
                        return false;
                    break;

                case SqlDataType.NText:
                case SqlDataType.NVarCharMax:
                    if ( extColumn.DbType != SqlDataType.VarCharMax )
                        return false;
                    break;

                // Example: nvarchar(20) is created as unicode_fss varchar(20), reads back as
                // VarChar of 60 bytes, and 60 / 3 = 20 matches.
                case SqlDataType.NVarChar:
                    if ( extColumn.DbType != SqlDataType.VarChar )
                        return false;
                    if ( column.MaxLength != ( extColumn.MaxLength / 3 ) )
                        return false;
                    break;
                case SqlDataType.NChar:
                    if ( extColumn.DbType != SqlDataType.Char )
                        return false;
                    if ( column.MaxLength != ( extColumn.MaxLength / 3 ) )
                        return false;
                    break;

                case SqlDataType.Text:
                case SqlDataType.VarCharMax:
                    if ( extColumn.DbType != SqlDataType.VarCharMax )
                        return false;
                    break;

                // TinyInt is created as smallint and reads back as SmallInt.
                case SqlDataType.TinyInt:
                    if ( extColumn.DbType != SqlDataType.SmallInt )
                        return false;
                    break;
                // Char and VarBinary both become char(n), so both are checked for Char with the
                // same length.
                case SqlDataType.Char:
                case SqlDataType.VarBinary:
                    if ( extColumn.DbType != SqlDataType.Char )
                        return false;
                    if ( column.MaxLength != extColumn.MaxLength )
                        return false;
                    break;

                // A GUID that kept its #GUID# comment compares precision and scale; without the
                // comment it reads back as Char, accepted when the lengths match.
                case SqlDataType.UniqueIdentifier:
                    if ( extColumn.DbType == SqlDataType.UniqueIdentifier )
                    {
                        if ( column.Precision != extColumn.Precision )
                            return false;
                        if ( column.Scale != extColumn.Scale )
                            return false;
                    }
                    else
                    {
                        if ( extColumn.DbType != SqlDataType.Char )
                            return false;
                        if ( extColumn.MaxLength != column.MaxLength )
                            return false;
                    }
                    break;

                // A Bit read back as Bit compares precision and scale; a SmallInt without the
                // #BOOL# comment is accepted as is.
                case SqlDataType.Bit:
                    if ( extColumn.DbType == SqlDataType.Bit )
                    {
                        if ( column.Precision != extColumn.Precision )
                            return false;
                        if ( column.Scale != extColumn.Scale )
                            return false;
                    }
                    else if ( extColumn.DbType != SqlDataType.SmallInt )
                    {
                        return false;
                    }
                    break;
                // These compare type, precision and scale; MaxLength is not compared for them.
                case SqlDataType.SmallInt:
                case SqlDataType.VarBinaryMax:
                case SqlDataType.VarChar:
                    if ( column.DbType != extColumn.DbType )
                        return false;
                    if ( column.Precision != extColumn.Precision )
                        return false;
                    if ( column.Scale != extColumn.Scale )
                        return false;
                    break;
                // Decimal and Numeric accept Decimal, Money or Numeric back but need equal
                // MaxLength, precision and scale; on the read side MaxLength is 5 or 9 depending
                // on how the value is stored.
                case SqlDataType.Decimal:
                case SqlDataType.Numeric:
                    if ( extColumn.DbType == SqlDataType.Decimal || extColumn.DbType == SqlDataType.Money || extColumn.DbType == SqlDataType.Numeric )
                    {
                        if ( column.MaxLength != extColumn.MaxLength )
                            return false;
                        if ( column.Precision != extColumn.Precision )
                            return false;
                        if ( column.Scale != extColumn.Scale )
                            return false;
                    }
                    else
                        return false;
                    break;

                // Any other source type, such as Xml or Image, is reported as different.
                default:
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Wraps the index in a one-index Table so CreateIndex(Table) chooses primary key or plain
        /// index; its boolean result is discarded.
        /// </summary>
        public override void AddIndex( Table extTable, Index index )
        {
            Table t = new Table
            {
                Name = extTable.Name
            };
            t.Indexes.Add( index );
            CreateIndex( t );
        }

        /// <summary>
        /// Drop and recreate; if the create fails, the index is left dropped.
        /// </summary>
        public override void AlterIndex( Table extTable, Index index )
        {
            DeleteIndex( extTable, index );
            AddIndex( extTable, index );
        }

        public override void DeleteIndex( Table extTable, Index index )
        {
            // DROP INDEX does not remove a primary-key constraint's index, so a primary key is
            // dropped as its constraint.
            string sql = "DROP INDEX " + ConvertName( index.Name ) + ";";
            if ( index.IsPrimary )
                sql = "ALTER TABLE " + ConvertName( extTable.Name ) + " DROP CONSTRAINT " + ConvertName( index.Name ) + ";";
            ExecuteCommand( sql );
        }

        public override bool SetUserAccount( IEnumerable<Table> tables )
        {
            // User and role names go in unquoted, so Firebird stores them in upper case; in the
            // password each single quote is doubled, e.g. a'b becomes 'a''b'.
            string sql = "CREATE USER " + Account.User + " PASSWORD '" + ( Account.Password ?? string.Empty ).Replace( "'", "''" ) + "';";
            Tuple<bool, string> ret;

            ret = ExecuteCommand2( sql );
            // A failure whose message begins with "add record error" is accepted and the steps go
            // on; any other failure is logged and ends with false.
            if ( !ret.Item1 && !ret.Item2.StartsWith( "add record error" ) )
            {
                LogWriteLine( ret.Item2 );
                return false;
            }

            sql = "CREATE ROLE " + Account.Role + ";";
            ret = ExecuteCommand2( sql );
            // A failure whose message contains "already exists", in any case, is accepted.
            if ( !ret.Item1 && ret.Item2.IndexOf( "already exists", StringComparison.InvariantCultureIgnoreCase ) == -1 )
            {
                LogWriteLine( ret.Item2 );
                return false;
            }

            sql = "GRANT " + Account.Role + " to " + Account.User + ";";
            // The result of granting the role is ignored; only the final RDB$ADMIN grant decides
            // the return value.
            ExecuteCommand( sql );

            sql = "GRANT RDB$ADMIN TO " + Account.User + ";";
            return ( ExecuteCommand( sql ) == ExecuteCommandResult.Ok );
        }

        public override bool GrantRights( IEnumerable<Table> tables )
        {
            ExecuteCommandResult ret = ExecuteCommandResult.Error;
            // Table names are quoted to match the case used at creation, e.g. GRANT ALL ON "T" TO
            // ROLE R;; the loop stops at the first failure, and with no tables ret stays Error and
            // false is returned.
            string sql = "GRANT ALL ON \"{0}\" TO ROLE " + Account.Role + ";";

            foreach ( var table in tables )
            {
                ret = ExecuteCommand( string.Format( sql, table.Name ) );
                if ( ret != ExecuteCommandResult.Ok )
                    break;
            }
            return ( ret == ExecuteCommandResult.Ok );
        }

        private void GetPrimaryKeys( Table table )
        {
            // One row per column of the table's primary-key constraint, each carrying the
            // constraint's index name.
            string sql = @" SELECT s.rdb$field_name as ColName, s.rdb$index_name as Name
                               FROM rdb$index_segments AS s
                                LEFT JOIN rdb$relation_constraints AS rc ON (rc.rdb$index_name = s.rdb$index_name)
                                    WHERE rc.rdb$relation_name = @tableName AND rc.rdb$constraint_type = 'PRIMARY KEY'";

            var dt = ExecuteDataset( sql, new[] { CreateParameter( "@tableName", table.Name ) } );

            // A table without a primary key adds no Index; otherwise the name comes from the first
            // row and every row adds an ascending column.
            if ( dt.Rows.Count > 0 )
            {
                string name = dt.Rows[0]["Name"].ToString().Trim();
                Index key =
                    new Index
                    {
                        Name = name,
                        IsUnique = true,
                        IsPrimary = true,
                        IsClustered = true
                    };

                table.Indexes.Add( key );

                List<string> el = new List<string>();
                List<IndexDirection> el2 = new List<IndexDirection>();
                foreach ( DataRow drk in dt.Rows )
                {
                    el.Add( drk["ColName"].ToString().Trim() );
                    el2.Add( IndexDirection.Asc );
                }

                key.Columns = el.ToArray();
                key.Directions = el2.ToArray();
            }
        }

        /// <summary>
        /// Only indexes that back no constraint are read, so primary-key, foreign-key and
        /// unique-constraint indexes are skipped here; the primary key comes from GetPrimaryKeys.
        /// </summary>
        private void GetIndexes( Table table )
        {
            // Joins the segments, so an index with several columns yields one row per column;
            // distinct keeps one row, and one Index entry, per index.
            string sql = @" SELECT DISTINCT a.RDB$INDEX_NAME as Name, a.RDB$INDEX_TYPE as Type, a.RDB$UNIQUE_FLAG AS IsUnique
                               FROM RDB$INDICES a left join RDB$INDEX_SEGMENTS s on a.RDB$INDEX_NAME = s.RDB$INDEX_NAME
                                LEFT JOIN rdb$relation_constraints AS rc ON rc.rdb$index_name = a.rdb$index_name       
                                    where rc.rdb$constraint_type is null and a.RDB$RELATION_NAME = @tableName;";

            // The outer query runs once when the foreach starts, so reusing sql inside the loop
            // does not change the rows being iterated.
            foreach ( DataRow dri in ExecuteDataset( sql, new[] { CreateParameter( "@tableName", table.Name ) } ).AsEnumerable() )
            {
                string name = dri["Name"].ToString().Trim();
                Index ind =
                    new Index { Name = name };

                table.Indexes.Add( ind );

                IndexDirection dir = IndexDirection.Asc;
                // RDB$INDEX_TYPE 1 marks a descending index, and that direction is given to every
                // column of the index.
                if ( dri["Type"] != DBNull.Value )
                {
                    if ( (short)dri["Type"] == 1 )
                        dir = IndexDirection.Desc;
                }

                // RDB$UNIQUE_FLAG 1 marks a unique index; otherwise IsUnique is left unset.
                if ( dri["IsUnique"] != DBNull.Value )
                {
                    if ( (short)dri["IsUnique"] == 1 )
                        ind.IsUnique = true;
                }

                // Columns are read for each index in segment position order, e.g. an index on (B,
                // A) yields Columns B then A.
                sql = @" SELECT a.RDB$FIELD_NAME AS ColName
                       FROM RDB$INDEX_SEGMENTS a
                        where a.RDB$INDEX_NAME = @indexName order by a.RDB$FIELD_POSITION";

                DataTable dtk = ExecuteDataset( sql, new[] { CreateParameter( "@indexName", ind.Name ) } );

                List<string> el = new List<string>();
                List<IndexDirection> el2 = new List<IndexDirection>();
                foreach ( DataRow drk in dtk.Rows )
                {
                    el.Add( drk["ColName"].ToString().Trim() );
                    el2.Add( dir );
                }

                ind.Columns = el.ToArray();
                ind.Directions = el2.ToArray();
            }
        }
    }
}

using System;
using System.Collections.Generic;
using System.Data;

#pragma warning disable SA1649
namespace Elronex.Database.Installer
#pragma warning restore SA1649
{
    /// <summary>
    /// Log event handler delegate.
    /// </summary>
    public delegate void LogEventHandler(string text);

    /// <summary>
    /// Database manager interface without logging.
    /// </summary>
    public interface IDatabase
    {
        /// <summary>
        /// Insert the data from the tables migration defintion.
        /// </summary>
        /// <param name="table">Table migration defintion.</param>
        /// <returns>Returns true if successful.</returns>
        bool InsertData(Table table);

        /// <summary>
        /// Drops the database on MySql and SqlServer.
        /// </summary>
        /// <returns>Returns true if the database was dropped.</returns>
        bool DropDatabase();

        /// <summary>
        /// Creates the database on MySql and SqlServer.
        /// </summary>
        /// <returns>Returns true if the database was created.</returns>
        bool CreateDatabase();

        /// <summary>
        /// Creates or update the database tables and columns on MySql and SqlServer.
        /// </summary>
        /// <param name="language">Database language: EN, TR.</param>
        /// <returns>Returns true if the database was created or updated.</returns>
        bool UpdateDatabase(string language);

        /// <summary>
        /// Deletes the tables in the database on MySql and SqlServer.
        /// </summary>
        /// <returns>Returns true if databas was deleted.</returns>
        bool DeleteDatabase();

        /// <summary>
        /// Remove all foreign keys in the database to delete tables.
        /// </summary>
        void RemoveAllForeignKeys();

        /// <summary>
        /// Checks if the database exist on MySql and SqlServer.
        /// </summary>
        /// <returns>Returns true if exist.</returns>
        bool ExistDatabase();

        /// <summary>
        /// Convert DB object names according to the sql language rules.
        /// </summary>
        /// <param name="name">Name for convert.</param>
        /// <returns>Returns new name.</returns>
        string ConvertName(string name);

        /// <summary>
        /// Not buffered version for 'Execute Non Query' commands.
        /// </summary>
        /// <param name="sql">Sql query.</param>
        /// <param name="parms">Parameters.</param>
        /// <returns>Returns full execute command information.</returns>
        ExecuteCommandResult ExecuteBufferedCommand(string sql, IEnumerable<IDbDataParameter> parms = null);

        /// <summary>
        /// Buffered version for 'Execute Non Query' commands.
        /// </summary>
        /// <param name="sql">Sql query.</param>
        /// <param name="parms">Parameters.</param>
        /// <returns>Returns full execute command information.</returns>
        ExecuteCommandResult ExecuteCommand(string sql, IEnumerable<IDbDataParameter> parms);

        /// <summary>
        /// Buffered version for 'Execute Data Table' commands.
        /// </summary>
        /// <param name="sql">Sql query.</param>
        /// <param name="parms">Parameters.</param>
        /// <returns>Returns full execute command information.</returns>
        DataTable ExecuteDataset(string sql, IEnumerable<IDbDataParameter> parms = null);

        /// <summary>
        /// Buffered version for 'Reader' commands.
        /// </summary>
        /// <param name="sql">Sql query.</param>
        /// <param name="callback">Callback for read rows.</param>
        /// <param name="parms">Parameters.</param>
        void ExecuteReader(string sql, Func<IDbDataReader, bool> callback, IEnumerable<IDbDataParameter> parms = null);

        /// <summary>
        /// Buffered version for 'Scalar' commands.
        /// </summary>
        /// <typeparam name="T">Return type.</typeparam>
        /// <param name="sql">Sql query.</param>
        /// <param name="parms">Parameters.</param>
        /// <returns>Returns default value for type if error.</returns>
        T ExecuteScalar<T>(string sql, IEnumerable<IDbDataParameter> parms = null);

        /// <summary>
        /// Check the database table name exists.
        /// </summary>
        /// <param name="name">Table name.</param>
        /// <returns>Returns true table exists.</returns>
        bool IsTableInDatabase(string name);

        /// <summary>
        /// Get bTable information with indexes.
        /// </summary>
        /// <param name="table">Table definition.</param>
        /// <returns>Returns table indexes definition.</returns>
        Table GetTableInfo(Table table);

        /// <summary>
        /// Convert column definition default value.
        /// </summary>
        /// <param name="col">Column definition.</param>
        /// <returns>Returns default definition.</returns>
        string ConvertDefault(Column col);

        /// <summary>
        /// Creates table definiation.
        /// </summary>
        /// <param name="table">Table definition.</param>
        /// <returns>Returns true if successful.</returns>
        bool CreateTable(Table table);

        /// <summary>
        /// Creates table indexes.
        /// </summary>
        /// <param name="table">Table definition.</param>
        /// <returns>Returns true if successful.</returns>
        bool CreateIndex(Table table);

        /// <summary>
        /// Convert primary key for the table.
        /// </summary>
        /// <param name="table">Table name.</param>
        /// <param name="index">Table primary key.</param>
        /// <returns>Returns definition for db.</returns>
        string CreatePrimaryKey(string table, Index index);

        /// <summary>
        /// Convert table indexes for db.
        /// </summary>
        /// <param name="table">Table name.</param>
        /// <param name="index">Table index.</param>
        /// <returns>Returns definition for db.</returns>
        string CreateIndex(string table, Index index);

        /// <summary>
        /// Convert table foreign keys for db.
        /// </summary>
        /// <param name="table">Table name.</param>
        /// <param name="rel">Definition of foreign key.</param>
        /// <returns>Returns definition for db.</returns>
        string CreateForeignKey(string table, ForeignKey rel);

        /// <summary>
        /// Convert collation defintion of  the column.
        /// </summary>
        /// <param name="p">Column collation definition.</param>
        /// <returns>Returns collation definition for db.</returns>
        string ConvertCollation(string p);

        /// <summary>
        /// Convert Nullable definiation to db definition.
        /// </summary>
        /// <param name="nullable">Nullable condition.</param>
        /// <returns>Returns db definition for nullable.</returns>
        string ConvertNullable(bool nullable);

        /// <summary>
        /// Convert type definition of the column definition.
        /// </summary>
        /// <param name="col">Column definition.</param>
        /// <returns>Returns type definition for db.</returns>
        string ConvertType(Column col);

        /// <summary>
        /// Convert identity definiation to db definition.
        /// </summary>
        /// <param name="col">Column definition.</param>
        /// <returns>Returns identity definiation for db.</returns>
        string ConvertIdentity(Column col);

        /// <summary>
        /// Create procedure defintion.
        /// </summary>
        /// <param name="header">Header defintion.</param>
        /// <param name="body">Body defintion.</param>
        /// <returns>Returns stored procedure defintion.</returns>
        string CreateProcedure(string[] header, string[] body);

        /// <summary>
        /// Create parameter for sql queries.
        /// </summary>
        /// <param name="name">Parameter name.</param>
        /// <param name="value">Parameter value.</param>
        /// <returns>Returns parameter interface.</returns>
        IDbDataParameter CreateParameter(string name, object value);

        /// <summary>
        /// Set the user account privileges for the tables.
        /// </summary>
        /// <param name="tables">Table definitions.</param>
        /// <returns>Returns true if the set privileges is successfull.</returns>
        bool SetUserAccount(IEnumerable<Table> tables);

        /// <summary>
        /// Grant rights for the tables.
        /// </summary>
        /// <param name="tables">Table definitions.</param>
        /// <returns>Returns true if the grant is successfull.</returns>
        bool GrantRights(IEnumerable<Table> tables);

        /// <summary>
        /// Add column to the table.
        /// </summary>
        /// <param name="table">Table definition.</param>
        /// <param name="column">Column definition.</param>
        void AddColumn(Table table, Column column);

        /// <summary>
        /// Delete column from the table.
        /// </summary>
        /// <param name="table">Table definition.</param>
        /// <param name="column">Column definition.</param>
        void DeleteColumn(Table table, Column column);

        /// <summary>
        /// Alter column at table.
        /// </summary>
        /// <param name="table">Table definition.</param>
        /// <param name="column">Column definition.</param>
        /// <param name="oldColumn">Previous column definition.</param>
        void AlterColumn(Table table, Column column, Column oldColumn);

        /// <summary>
        /// Compare two column information with recreatable parameters.
        /// </summary>
        /// <param name="column">Column data.</param>
        /// <param name="extColumn">External Column data.</param>
        /// <returns>Recreatable.</returns>
        bool CompareColumns(Column column, Column extColumn);

        /// <summary>
        /// Add index to the table.
        /// </summary>
        /// <param name="extTable">Table definition.</param>
        /// <param name="index">Index information.</param>
        void AddIndex(Table extTable, Index index);

        /// <summary>
        /// Delete index from the table.
        /// </summary>
        /// <param name="extTable">Table definition.</param>
        /// <param name="index">Index information.</param>
        void DeleteIndex(Table extTable, Index index);

        /// <summary>
        /// Alter index at the table.
        /// </summary>
        /// <param name="extTable">Table definition.</param>
        /// <param name="index">Index information.</param>
        void AlterIndex(Table extTable, Index index);
    }

    /// <summary>
    /// Defines index direction.
    /// </summary>
    public enum IndexDirection
    {
        /// <summary>
        /// Ascending.
        /// </summary>
        Asc,

        /// <summary>
        /// Descending.
        /// </summary>
        Desc,

        /// <summary>
        /// Ascending, the name the table definitions use.
        /// </summary>
        Ascending = Asc,
    }
}

/*
 * Drives the creation and upgrade of a database from table definitions and leaves the SQL dialect
 * and command execution to subclasses through the abstract members. CreateCompleteDatabase builds
 * a fresh database table by table, then adds foreign keys, the user account and rights.
 * UpdateDatabase brings an existing database in line inside one transaction: it drops and
 * recreates tables, alters columns and indexes through CheckTable, and re-adds the foreign keys it
 * removed first. Both take their definitions from Tables.Tables, adjusted by CustomData for a
 * language. Seed rows are semicolon-separated strings whose fields PrepareCommandParameters binds
 * by position to @P0, @P1 and so on, and InsertData and UpdateData both rely on that binding.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.ServiceProcess;
using System.Text;
using System.Transactions;
using Microsoft.SqlServer.Management.Smo;
using JetBrains.Annotations;
using Elronex.Database.Installer.Data;
using Elronex.Database.Installer.Tables;

namespace Elronex.Database.Installer
{
    public abstract class DatabaseBase : IDatabaseBase
    {
        public abstract bool DropDatabase();
        public abstract bool CreateDatabase();
        public abstract bool ExistDatabase();
        public abstract string ConvertName(string name);

        /// <summary>
        /// Success means the command returned Ok. Any other result, including an existing-key
        /// report, counts as failure.
        /// </summary>
        public virtual bool DropTable(Table table)
        {
            var sql = "DROP TABLE " + ConvertName(table.Name);

            return (ExecuteCommand(sql) == ExecuteCommandResult.Ok);
        }

        public abstract string ConvertType(Column col);

        public abstract ExecuteCommandResult ExecuteBufferedCommand(string sql, IEnumerable<IDbDataParameter> parms = null);
        public abstract ExecuteCommandResult ExecuteCommand(string sql, IEnumerable<IDbDataParameter> parms = null);
        public abstract DataTable ExecuteDataset(string sql, IEnumerable<IDbDataParameter> parms = null);
        public abstract void ExecuteReader(string sql, Func<IDbDataReader, bool> callback, IEnumerable<IDbDataParameter> parms = null);
        public abstract T ExecuteScalar<T>(string sql, IEnumerable<IDbDataParameter> parms = null);
        public abstract string ConvertDefault(Column col);
        public abstract bool CreateTable(Table table);

        public abstract bool CreateIndex(Table table);
        public abstract string CreatePrimaryKey(string table, Index index);
        public abstract string CreateIndex(string table, Index index);
        public abstract string CreateForeignKey(string table, ForeignKey rel);
        public abstract string ConvertCollation(string p);
        public abstract string ConvertNullable(bool nullable);
        public abstract string ConvertIdentity(Column col);

        /// <summary>
        /// Marks a table's seed rows as updatable. InsertData falls back to UpdateData only when a
        /// table has this column, and UpdateData compares it with &lt;, so only rows that hold a
        /// lower version are overwritten.
        /// </summary>
        protected const string DatasetVersionColumnName = "DatasetVersion";

        public virtual bool InsertData(Table table)
        {
            ExecuteCommandResult result = ExecuteCommandResult.Ok;

            if (table.Data.Count == 0)
            {
                return true;
            }

            var sbInsert = new StringBuilder();
            var sbValues = new StringBuilder();

            sbInsert.AppendFormat("INSERT INTO {0} (", ConvertName(table.Name));
            sbValues.Append(" Values (");

            var isFirst = true;
            for (var j = 0; j < table.Columns.Count; j++)
            {
                if (!CheckIsFirst(ref isFirst))
                {
                    sbInsert.Append(", ");
                    sbValues.Append(", ");

                }
                sbInsert.Append(ConvertName(table.Columns[j].Name));
                sbValues.AppendFormat("@P{0}", j);
            }
            sbInsert.Append(")");
            sbValues.Append(")");
            sbInsert.Append(sbValues);

            // A record already there is skipped or updated and counts as success; an Error stops
            // the loop at once and is returned as failure.
            foreach (var record in table.Data)
            {
                // The base IsRecordInDatabase always answers false, so here every row is inserted,
                // and an existing key can only be reported back by ExecuteCommand or by an
                // override.
                if (IsRecordInDatabase(table, record))
                {
                    result = ExecuteCommandResult.CannotInsertExistingKeyTryUpdating;
                }
                else
                {
                    IDbDataParameter[] parms = PrepareCommandParameters(table, record);
                    result = ExecuteCommand(sbInsert.ToString(), parms);
                }

                if (result == ExecuteCommandResult.CannotInsertExistingKeyTryUpdating)
                {
                    // Existing rows of a table without a DatasetVersion column are left untouched.
                    // The result of UpdateData is not checked, and result stays
                    // CannotInsertExistingKeyTryUpdating, which the return value treats as
                    // success.
                    if (!table.Columns.Any(col => col.Name.Equals(DatasetVersionColumnName)))
                    {
                        continue; // cannot update database
                    }
                    UpdateData(table, record);
                }

                if (result == ExecuteCommandResult.Error)
                {
                    break;
                }
            }
            // Because the loop stops on Error, result is Error here only when the last processed
            // row failed.
            return result != ExecuteCommandResult.Error;
        }

        /// <summary>
        /// Returns true only on the first call for a given flag and clears that flag, which lets
        /// the builders put a separator before every item but the first.
        /// </summary>
        protected virtual bool CheckIsFirst(ref bool @first)
        {
            if (first)
            {
                first = false;
                return true;
            }
            return false;
        }

        /// <summary>
        /// A subclass can override this check; the base reports no row as existing.
        /// </summary>
        protected virtual bool IsRecordInDatabase(Table table, string record)
        {
            return false;
        }

        protected virtual IDbDataParameter[] PrepareCommandParameters(Table table, string record)
        {
            var values = record.Split(';');
            var parms = new IDbDataParameter[values.Count()];
            for (var j = 0; j < values.Count(); j++)
            {
                switch (table.Columns[j].DbType)
                {
                    case SqlDataType.UniqueIdentifier:
                        // A GUID is passed as the 16 bytes from Guid.ToByteArray, typed Binary.
                        // Text that is not a valid GUID throws.
                        parms[j] = CreateParameter("@P" + j, new Guid(values[j]).ToByteArray());
                        parms[j].DbType = DbType.Binary;
                        break;
                    case SqlDataType.Int:
                        parms[j] = CreateParameter("@P" + j, Convert.ToInt32(values[j], new CultureInfo(string.Empty)));
                        parms[j].DbType = DbType.Int32;
                        break;
                    case SqlDataType.Float:
                        parms[j] = CreateParameter("@P" + j, Convert.ToDouble(values[j], new CultureInfo(string.Empty)));
                        parms[j].DbType = DbType.Double;
                        break;
                    case SqlDataType.Decimal:
                        parms[j] = CreateParameter("@P" + j, Convert.ToDecimal(values[j], new CultureInfo(string.Empty)));
                        parms[j].DbType = DbType.Decimal;
                        break;
                    case SqlDataType.Bit:
                        // Convert.ToBoolean on a string accepts only True or False, in any letter
                        // case.
                        parms[j] = CreateParameter("@P" + j, Convert.ToBoolean(values[j]));
                        parms[j].DbType = DbType.Boolean;
                        break;
                    case SqlDataType.VarBinary:
                    case SqlDataType.VarBinaryMax:
                    case SqlDataType.Binary:
                    case SqlDataType.Image:
                        // The Base64 text is decoded first, and an empty field decodes to an empty
                        // array. That array is replaced by DBNull only for a nullable column, so a
                        // non-nullable column receives zero bytes.
                        parms[j] = CreateParameter("@P" + j, Convert.FromBase64String(values[j]));
                        if (table.Columns[j].Nullable && string.IsNullOrEmpty(values[j]))
                        {
                            parms[j] = CreateParameter("@P" + j, DBNull.Value);
                        }
                        parms[j].DbType = DbType.Binary;
                        break;
                    case SqlDataType.Char:
                    case SqlDataType.DateTime:
                    default:
                        // Char, DateTime and every other type are passed as the raw string with no
                        // DbType set, which leaves the conversion to the provider.
                        parms[j] = CreateParameter("@P" + j, values[j]);
                        break;

                }

            }
            return parms;
        }
       /// <summary>
       /// Like InsertData, this returns true without doing anything when the table has no seed
       /// rows.
       /// </summary>
       public virtual bool UpdateData(Table table, string record)
        {
            if (table.Data.Count == 0)
            {
                return true;
            }

            // Every column of each primary index is taken, so a composite key goes into the WHERE
            // clause in full.
            var primaryKeyColumnNames = table.Indexes
                .Where(index => index.IsPrimary && index.IsUnique && index.Columns.Any())
                .SelectMany(i => i.Columns);

            var sbUpdate = new StringBuilder();
            var sbWhere = new StringBuilder();

            sbUpdate.AppendFormat("UPDATE {0} SET ", ConvertName(table.Name));
            sbWhere.Append(" WHERE ");

            var isFirst1 = true;
            var isFirst2 = true;

            // Trace for columns Id (primary key), Name and DatasetVersion: Id adds Id = @P0 to
            // WHERE, Name adds Name = @P1 to SET, and DatasetVersion adds DatasetVersion = @P2 to
            // SET and DatasetVersion < @P2 to WHERE. The result is UPDATE T SET Name = @P1,
            // DatasetVersion = @P2 WHERE Id = @P0 AND DatasetVersion < @P2.
            for (var j = 0; j < table.Columns.Count; j++)
            {
                // primaryKeyColumnNames is a deferred query, so each Contains runs it again over
                // the indexes. Key columns go only into the WHERE clause and are never updated.
                if (primaryKeyColumnNames.Contains(table.Columns[j].Name))
                {
                    if (!CheckIsFirst(ref isFirst2))
                    {
                        sbWhere.Append(" AND ");
                    }

                    sbWhere.AppendFormat("{0} = @P{1}", ConvertName(table.Columns[j].Name), j);
                }
                else if (DatasetVersionColumnName.Equals(table.Columns[j].Name))
                {
                    if (!CheckIsFirst(ref isFirst1))
                    {
                        sbUpdate.Append(", ");
                    }
                    if (!CheckIsFirst(ref isFirst2))
                    {
                        sbWhere.Append(" AND ");
                    }

                    sbUpdate.AppendFormat("{0} = @P{1}", ConvertName(table.Columns[j].Name), j);
                    sbWhere.AppendFormat("{0} < @P{1}", ConvertName(table.Columns[j].Name), j);
                }
                else
                {
                    if (!CheckIsFirst(ref isFirst1))
                    {
                        sbUpdate.Append(", ");
                    }

                    sbUpdate.AppendFormat("{0} = @P{1}", ConvertName(table.Columns[j].Name), j);
                }
            }

            var sbBuffer = new StringBuilder();
            sbBuffer.Append(sbUpdate);
            sbBuffer.Append(sbWhere);
            // The same positional binding as in InsertData is used, so each @Pj above matches
            // column j.
            var parameters = PrepareCommandParameters(table, record);

            var result = ExecuteCommand(sbBuffer.ToString(), parameters);
            return result == ExecuteCommandResult.Ok;
        }

        public abstract bool GrantRights(IEnumerable<Table> tables);

        /// <summary>
        /// An existing database is left as it is and reported as success, and a failed
        /// CreateDatabase returns false. Any failing step stops every later step. With an empty
        /// table list, result stays false, so keys, account and rights are all skipped.
        /// </summary>
        public bool CreateCompleteDatabase(string language)
        {
            bool result = false;

            if (ExistDatabase())
                return true;

            if (CreateDatabase())
            {
                var tableData = new Tables.Tables();
                CustomData.SetCustomData(tableData.TableList, language);

                foreach (var table in tableData.TableList)
                {
                    result = CreateTable(table);
                    if (!result)
                        break;

                    result = CreateIndex(table);
                    if (!result)
                        break;

                    result = InsertData(table);
                    if (!result)
                        break;
                }

                // Foreign keys are added only after every table exists and holds its seed rows, so
                // each referenced table is already present when a key is created.
                if (result)
                    foreach (var table in tableData.TableList)
                    {
                        result = CreateForeignKeysOfTable(table);
                        if (!result)
                            break;
                    }

                if (result)
                    result = SetUserAccount(tableData.TableList);

                if (result)
                    result = GrantRights(tableData.TableList);
            }

            return result;
        }

        /// <summary>
        /// Stops at the first key whose command is not Ok; a table with no foreign keys yields
        /// true.
        /// </summary>
        private bool CreateForeignKeysOfTable(Table table)
        {
            var result = ExecuteCommandResult.Ok;

            foreach (var rel in table.ForeignKeys)
            {
                var sql = CreateForeignKey(table.Name, rel);
                result = ExecuteCommand(sql);
                if (result != ExecuteCommandResult.Ok)
                    break;
            }

            return result == ExecuteCommandResult.Ok;
        }

        /// <summary>
        /// Returns false at once when the MSDTC service cannot be ensured. All changes run in one
        /// TransactionScope with a ten-minute timeout, which is completed only while result is
        /// still true; a failed step or an exception leaves the scope uncompleted, so the
        /// transaction is not committed.
        /// </summary>
        public bool UpdateDatabase(string language)
        {
            bool result = true;

            ServiceController sc;
            if (!StartServiceController(out sc))
            {
                return false;
            }

            using (var ts = new TransactionScope(TransactionScopeOption.Required, new TimeSpan(0, 10, 0)))
            {
                try
                {
                    LogWriteLine("Removing all foreign keys");
                    // Foreign keys are removed first so that tables can be dropped and columns
                    // changed while no key refers to them. They are rebuilt in the last step.
                    RemoveAllForeignKeys();

                    var tableData = new Tables.Tables();
                    CustomData.SetCustomData(tableData.TableList, language);

                    // clean up database
                    LogWriteLine("Delete tables to be recreated");
                    foreach (var table in tableData.TableToRecreateList)
                    {
                        if (IsTableInDatabase(table.Name))
                        {
                            DropTable(table);
                        }
                    }

                    LogWriteLine("Check tables if recreation is required");
                    foreach (var table in tableData.TableList.Where(tbl => tbl.RequiresRecreation))
                    {
                        // With canUpdateDatabase false, CheckTable only reports whether the table
                        // differs. A differing table is dropped here, and the next loop creates it
                        // again from the new definition.
                        if (CheckTable(table, false) && IsTableInDatabase(table.Name))
                        {
                            DropTable(table);
                        }
                    }

                    LogWriteLine("Check for tables");
                    // A table, index, seed record or foreign key that fails marks the upgrade as
                    // failed; the steps after it still run.
                    foreach (var table in tableData.TableList)
                    {
                        if (!IsTableInDatabase(table.Name))
                        {
                            result &= CreateTable(table);
                            result &= CreateIndex(table);
                        }
                    }

                    // The results of GrantRights and of the CheckTable calls below are not used,
                    // so neither can fail the upgrade.
                    GrantRights(tableData.TableList);

                    LogWriteLine("Check tables changes");
                    foreach (var table in tableData.TableList)
                    {
                        // Applies column and non-primary index differences to every table in the
                        // definition list.
                        CheckTable(table);
                    }

                    LogWriteLine("Check Data");
                    foreach (var table in tableData.TableList)
                    {
                        result &= InsertData(table);
                    }

                    LogWriteLine("Add all foreign keys");
                    foreach (var table in tableData.TableList)
                    {
                        result &= CreateForeignKeysOfTable(table);
                    }

                    if (result)
                        ts.Complete();
                }
                catch (Exception ex)
                {
                    // The exception and all its inner exceptions are logged, and the scope is left
                    // uncompleted.
                    WriteAllExceptionMessages(ex);
                    result = false;
                }
            }

            return result;
        }

        public bool DeleteDatabase()
        {
            return DropDatabase();
        }

        public event LogEventHandler LogWriteLineEvent;
        public event LogEventHandler LogWriteEvent;

        protected string connectionString { get; set; }
        public string databaseName { get; set; }

        /// <summary>
        /// The out parameter is always assigned, even on Unix, where the service status is never
        /// read. A service that is not running is started and awaited for up to one minute. A start
        /// failure or a timeout, which WaitForStatus raises as an exception, is logged and yields
        /// false.
        /// </summary>
        protected virtual bool StartServiceController(out ServiceController sc)
        {
            sc = new ServiceController("MSDTC");

            // The transaction coordinator is a Windows service; other hosts have none to start.
            if (Environment.OSVersion.Platform == PlatformID.Unix)
            {
                return true;
            }

            if (sc.Status != ServiceControllerStatus.Running)
            {
                try
                {
                    LogWriteLine("MSDTC service is not running. Starting the service now.");
                    var timeoutDuration = new TimeSpan(0, 1, 0);
                    sc.Start();
                    sc.WaitForStatus(ServiceControllerStatus.Running, timeoutDuration);
                }
                catch (Exception ex)
                {
                    LogWriteLine("Error starting MSDTC service. " + ex.Message);
                    LogWriteLine("Please start MSDTC service manually.");
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Compares the definition with GetTableInfo's view of the live table in six steps: added,
        /// deleted and changed columns, then added, deleted and changed indexes, with primary
        /// indexes ignored. Returns true when any difference is found, whether or not
        /// canUpdateDatabase lets it apply the changes. extTable is updated along the way so it
        /// mirrors the database after each step.
        /// </summary>
        private bool CheckTable(Table table, bool canUpdateDatabase = true)
        {
            var columnsChanged = false;
            var extTable = GetTableInfo(table);

            // added columns
            var newColumns = table.Columns.Where(c1 => extTable.Columns.All(c2 => c2.Name != c1.Name));
            if (newColumns.Any())
            {
                columnsChanged = true;
                if (canUpdateDatabase)
                {
                    newColumns.ToList().ForEach(column => AddColumn(table, column));
                    extTable.Columns.AddRange(newColumns);
                }
            }

            // deleted columns
            newColumns = extTable.Columns.Where(c1 => table.Columns.All(c2 => c2.Name != c1.Name));
            if (newColumns.Any())
            {
                columnsChanged = true;
                if (canUpdateDatabase)
                {
                    newColumns.ToList().ForEach(column => DeleteColumn(table, column));
                    // ToList builds the list of deleted columns before Remove changes the list
                    // that the query reads from.
                    newColumns.ToList().ForEach(column => extTable.Columns.Remove(column));
                }
            }

            // changed columns
            newColumns = table.Columns.Where(c1 => extTable.Columns.Any(c2 => c2.Name == c1.Name) && !CompareColumns(c1, extTable.Columns.First(c2 => c2.Name == c1.Name)));
            if (newColumns.Any())
            {
                columnsChanged = true;
                if (canUpdateDatabase)
                {
                    // AlterColumn receives the new definition and, as oldColumn, the live column
                    // found by the same name.
                    newColumns.ToList().ForEach(column => AlterColumn(table, column, extTable.Columns.First(c => c.Name == column.Name)));
                }
            }

            // added indexe
            var newIndexe = table.Indexes.Where(i1 => !i1.IsPrimary && extTable.Indexes.All(i2 => i2.Name != i1.Name));
            if (newIndexe.Any())
            {
                columnsChanged = true;
                if (canUpdateDatabase)
                {
                    newIndexe.ToList().ForEach(index => AddIndex(table, index));
                    extTable.Indexes.AddRange(newIndexe);
                }
            }

            // deleted indexe
            newIndexe = extTable.Indexes.Where(i1 => !i1.IsPrimary && table.Indexes.All(i2 => i2.Name != i1.Name));
            if (newIndexe.Any())
            {
                columnsChanged = true;
                if (canUpdateDatabase)
                {
                    newIndexe.ToList().ForEach(index => DeleteIndex(table, index));
                    newIndexe.ToList().ForEach(index => extTable.Indexes.Remove(index));
                }
            }

            // changed indexe
            newIndexe = table.Indexes.Where(i1 => !i1.IsPrimary && extTable.Indexes.Any(i2 => i2.Name == i1.Name) && !i1.Equals(extTable.Indexes.First(i2 => i2.Name == i1.Name)));
            if (newIndexe.Any())
            {
                columnsChanged = true;
                if (canUpdateDatabase)
                {
                    // Changed indexes are found with Index.Equals, not with a subclass hook as
                    // columns are.
                    newIndexe.ToList().ForEach(index => AlterIndex(table, index));
                }
            }
            return columnsChanged;
        }

        /// <summary>
        /// Raises the event only when a handler is attached; otherwise the text is dropped.
        /// </summary>
        public void LogWriteLine(string text)
        {
            if (LogWriteLineEvent != null)
            {
                LogWriteLineEvent(text);
            }
        }

        public void LogWrite(string text)
        {
            if (LogWriteEvent != null)
            {
                LogWriteEvent(text);
            }
        }
        public abstract string CreateProcedure(string[] header, string[] body);
        public abstract IDbDataParameter CreateParameter(string name, object value);

        public abstract void RemoveAllForeignKeys();

        public abstract bool IsTableInDatabase(string name);

        public abstract Table GetTableInfo(Table table);

        public abstract void AddColumn(Table table, Column column);
        public abstract void DeleteColumn(Table table, Column column);
        public abstract void AlterColumn(Table table, Column column, Column oldColumn);
        public abstract bool CompareColumns(Column column, Column extColumn);

        public abstract void AddIndex(Table extTable, Index index);
        public abstract void DeleteIndex(Table extTable, Index index);
        public abstract void AlterIndex(Table extTable, Index index);

        public abstract bool SetUserAccount(IEnumerable<Table> tables);

        /// <summary>
        /// Logs the message of ex and then that of each inner exception in turn, outermost first,
        /// one line each.
        /// </summary>
        internal void WriteAllExceptionMessages(Exception ex)
        {
            LogWriteLine(ex.Message);
            if (ex.InnerException != null)
            {
                WriteAllExceptionMessages(ex.InnerException);
            }
        }
    }
}

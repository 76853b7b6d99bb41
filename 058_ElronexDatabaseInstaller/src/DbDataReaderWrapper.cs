/*
 * Adapts an ADO.NET DbDataReader to the IDbDataReader interface, so code written against that
 * interface, such as an ExecuteReader callback, can read provider results. Every member forwards
 * unchanged to the wrapped reader, and Dispose goes through the SafeDispose extension.
 */
using System.Data.Common;
using System.Data;
using System;

using Elronex.Library.Extensions;

namespace Elronex.Database.Installer
{
    public class DbDataReaderWrapper : IDbDataReader
    {
        private DbDataReader dbDataReader;

        /// <summary>
        /// The reader is stored without a null check; with null, the forwarding properties and Get
        /// and Read members throw NullReferenceException.
        /// </summary>
        public DbDataReaderWrapper(DbDataReader dbDataReader)
        {
            this.dbDataReader = dbDataReader;
        }

        /// <summary>
        /// Reads a column of the current row by ordinal, or by name in the next indexer, and
        /// returns the raw value as object.
        /// </summary>
        public object this[int i] => dbDataReader[i];

        public object this[string name] => dbDataReader[name];

        public bool HasRows => dbDataReader.HasRows;

        public int Depth => dbDataReader.Depth;

        public bool IsClosed => dbDataReader.IsClosed;

        public int RecordsAffected => dbDataReader.RecordsAffected;

        public int FieldCount => dbDataReader.FieldCount;

        public void Close() => dbDataReader.Close();


        /// <summary>
        /// Disposal goes through the SafeDispose extension instead of calling Dispose on the reader
        /// directly.
        /// </summary>
        public void Dispose() => dbDataReader.SafeDispose();

        public bool GetBoolean(int i) => dbDataReader.GetBoolean(i);

        public byte GetByte(int i) => dbDataReader.GetByte(i);

        public long GetBytes(int i, long fieldOffset, byte[] buffer, int bufferoffset, int length) => dbDataReader.GetBytes(i, fieldOffset, buffer, bufferoffset, length);

        public char GetChar(int i) => dbDataReader.GetChar(i);

        public long GetChars(int i, long fieldoffset, char[] buffer, int bufferoffset, int length) => dbDataReader.GetChars(i, fieldoffset, buffer, bufferoffset, length);

        public IDataReader GetData(int i) => dbDataReader.GetData(i);

        public string GetDataTypeName(int i) => dbDataReader.GetDataTypeName(i);

        public DateTime GetDateTime(int i) => dbDataReader.GetDateTime(i);

        public decimal GetDecimal(int i) => dbDataReader.GetDecimal(i);

        public double GetDouble(int i) => dbDataReader.GetDouble(i);

        /// <summary>
        /// Returns the wrapped reader's own enumerator, which walks the same rows that Read
        /// advances through.
        /// </summary>
        public System.Collections.IEnumerator GetEnumerator() => dbDataReader.GetEnumerator();
      
        
        public Type GetFieldType(int i) => dbDataReader.GetFieldType(i);

        public float GetFloat(int i) => dbDataReader.GetFloat(i);

        public Guid GetGuid(int i) => dbDataReader.GetGuid(i);

        public short GetInt16(int i) => dbDataReader.GetInt16(i);

        public int GetInt32(int i) => dbDataReader.GetInt32(i);

        public long GetInt64(int i) => dbDataReader.GetInt64(i);

        public string GetName(int i) => dbDataReader.GetName(i);

        public int GetOrdinal(string name) => dbDataReader.GetOrdinal(name);

        public DataTable GetSchemaTable() => dbDataReader.GetSchemaTable();

        public string GetString(int i) => dbDataReader.GetString(i);

        public object GetValue(int i) => dbDataReader.GetValue(i);

        public int GetValues(object[] values) => dbDataReader.GetValues(values);

        public bool IsDBNull(int i) => dbDataReader.IsDBNull(i);

        public bool NextResult() => dbDataReader.NextResult();

        /// <summary>
        /// Read moves to the next row and must return true before the field getters are used;
        /// NextResult above moves on to the next result set.
        /// </summary>
        public bool Read() => dbDataReader.Read();
    }
}

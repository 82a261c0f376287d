// Stand-in for System.Data.OleDb.OleDbDataReader (Jet provider): reads SQLite results and, as
// Jet knows no 64-bit integers, gives SQLite's 64-bit integers as Jet's 32-bit Long.
using System;
using System.Collections;
using System.Data;
using System.Data.Common;
using Mono.Data.Sqlite;

namespace OleDbSqlite
{
    public sealed class OleDbDataReader : DbDataReader
    {
        private SqliteDataReader reader;
        private SqliteCommand command;

        internal OleDbDataReader(SqliteDataReader reader, SqliteCommand command)
        {
            this.reader = reader;
            this.command = command;
        }

        private static object Jet(object value)
        {
            if (value is long)
            {
                return (int)(long)value;
            }
            return value;
        }

        public override object GetValue(int ordinal)
        {
            return Jet(reader.GetValue(ordinal));
        }

        public override int GetValues(object[] values)
        {
            int count = Math.Min(values.Length, reader.FieldCount);
            for (int i = 0; i < count; i++)
            {
                values[i] = GetValue(i);
            }
            return count;
        }

        public override Type GetFieldType(int ordinal)
        {
            Type type = reader.GetFieldType(ordinal);
            return type == typeof(long) ? typeof(int) : type;
        }

        public override DataTable GetSchemaTable()
        {
            DataTable schema = reader.GetSchemaTable();
            if (schema != null)
            {
                foreach (DataRow row in schema.Rows)
                {
                    if ((row["DataType"] as Type) == typeof(long))
                    {
                        row["DataType"] = typeof(int);
                    }
                }
            }
            return schema;
        }

        public override object this[int ordinal] { get { return GetValue(ordinal); } }
        public override object this[string name] { get { return GetValue(reader.GetOrdinal(name)); } }
        public override int Depth { get { return reader.Depth; } }
        public override int FieldCount { get { return reader.FieldCount; } }
        public override bool HasRows { get { return reader.HasRows; } }
        public override bool IsClosed { get { return reader.IsClosed; } }
        public override int RecordsAffected { get { return reader.RecordsAffected; } }
        public override bool GetBoolean(int ordinal) { return reader.GetBoolean(ordinal); }
        public override byte GetByte(int ordinal) { return reader.GetByte(ordinal); }
        public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length) { return reader.GetBytes(ordinal, dataOffset, buffer, bufferOffset, length); }
        public override char GetChar(int ordinal) { return reader.GetChar(ordinal); }
        public override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length) { return reader.GetChars(ordinal, dataOffset, buffer, bufferOffset, length); }
        public override string GetDataTypeName(int ordinal) { return reader.GetDataTypeName(ordinal); }
        public override DateTime GetDateTime(int ordinal) { return reader.GetDateTime(ordinal); }
        public override decimal GetDecimal(int ordinal) { return reader.GetDecimal(ordinal); }
        public override double GetDouble(int ordinal) { return reader.GetDouble(ordinal); }
        public override IEnumerator GetEnumerator() { return new DbEnumerator(this); }
        public override float GetFloat(int ordinal) { return reader.GetFloat(ordinal); }
        public override Guid GetGuid(int ordinal) { return reader.GetGuid(ordinal); }
        public override short GetInt16(int ordinal) { return reader.GetInt16(ordinal); }
        /// <summary>
        /// Convert.ToInt32 here turns any convertible value, such as a string or a double, into an
        /// int, and throws OverflowException outside the int range. OleDb throws
        /// InvalidCastException unless the column holds a 32-bit integer.
        /// </summary>
        public override int GetInt32(int ordinal) { return Convert.ToInt32(reader.GetValue(ordinal)); }
        public override long GetInt64(int ordinal) { return reader.GetInt64(ordinal); }
        public override string GetName(int ordinal) { return reader.GetName(ordinal); }
        public override int GetOrdinal(string name) { return reader.GetOrdinal(name); }
        public override string GetString(int ordinal) { return reader.GetString(ordinal); }
        public override bool IsDBNull(int ordinal) { return reader.IsDBNull(ordinal); }
        public override bool NextResult() { return reader.NextResult(); }
        public override bool Read() { return reader.Read(); }

        public override void Close()
        {
            reader.Close();
            command.Dispose();
        }
    }
}

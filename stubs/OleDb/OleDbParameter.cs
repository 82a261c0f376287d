// Stand-in for System.Data.OleDb.OleDbParameter, OleDbParameterCollection and OleDbType:
// parameters are bound by position, as OleDb binds its ? markers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace OleDbSqlite
{
    /// <summary>
    /// The Jet column types the logging server declares.
    /// </summary>
    public enum OleDbType
    {
        Integer = 3,
        Boolean = 11,
        DBTimeStamp = 135,
        VarWChar = 202
    }

    public sealed class OleDbParameter : DbParameter
    {
        private OleDbType oleDbType = OleDbType.VarWChar;

        public OleDbParameter()
        {
            Direction = ParameterDirection.Input;
            SourceVersion = DataRowVersion.Current;
        }

        public OleDbParameter(string name, object value)
            : this()
        {
            ParameterName = name;
            // The type stays VarWChar whatever Value holds, unlike OleDb, which infers OleDbType
            // from the value when no type was set.
            Value = value;
        }

        public OleDbParameter(string name, OleDbType dataType, int size, string sourceColumn)
            : this()
        {
            ParameterName = name;
            OleDbType = dataType;
            Size = size;
            SourceColumn = sourceColumn;
        }

        public OleDbType OleDbType
        {
            get { return oleDbType; }
            set { oleDbType = value; }
        }

        public override DbType DbType
        {
            get
            {
                switch (oleDbType)
                {
                    case OleDbType.Integer: return DbType.Int32;
                    case OleDbType.Boolean: return DbType.Boolean;
                    case OleDbType.DBTimeStamp: return DbType.DateTime;
                    default: return DbType.String;
                }
            }
            // Setting DbType is ignored here, whereas OleDb sets the matching OleDbType. The
            // getter derives DbType only from OleDbType, and reads any type other than the three
            // listed as String.
            set { }
        }

        public override ParameterDirection Direction { get; set; }
        public override bool IsNullable { get; set; }
        public override string ParameterName { get; set; }
        public override int Size { get; set; }
        public override string SourceColumn { get; set; }
        public override bool SourceColumnNullMapping { get; set; }
        public override DataRowVersion SourceVersion { get; set; }
        public override object Value { get; set; }

        public override void ResetDbType()
        {
        }
    }

    public sealed class OleDbParameterCollection : DbParameterCollection
    {
        private List<OleDbParameter> items = new List<OleDbParameter>();

        public OleDbParameter Add(OleDbParameter parameter)
        {
            items.Add(parameter);
            return parameter;
        }

        public OleDbParameter Add(string name, OleDbType dataType, int size, string sourceColumn)
        {
            return Add(new OleDbParameter(name, dataType, size, sourceColumn));
        }

        public OleDbParameter AddWithValue(string name, object value)
        {
            return Add(new OleDbParameter(name, value));
        }

        public override int Add(object value)
        {
            items.Add((OleDbParameter)value);
            return items.Count - 1;
        }

        public override void AddRange(Array values)
        {
            foreach (object value in values)
            {
                Add(value);
            }
        }

        public override void Clear() { items.Clear(); }
        public override bool Contains(object value) { return items.Contains((OleDbParameter)value); }
        public override bool Contains(string value) { return IndexOf(value) >= 0; }
        public override void CopyTo(Array array, int index) { ((ICollection)items).CopyTo(array, index); }
        public override int Count { get { return items.Count; } }
        public override IEnumerator GetEnumerator() { return items.GetEnumerator(); }
        public override int IndexOf(object value) { return items.IndexOf((OleDbParameter)value); }
        public override int IndexOf(string parameterName) { return items.FindIndex(p => p.ParameterName == parameterName); }
        public override void Insert(int index, object value) { items.Insert(index, (OleDbParameter)value); }
        public override bool IsFixedSize { get { return false; } }
        public override bool IsReadOnly { get { return false; } }
        public override bool IsSynchronized { get { return false; } }
        public override void Remove(object value) { items.Remove((OleDbParameter)value); }
        public override void RemoveAt(int index) { items.RemoveAt(index); }
        public override void RemoveAt(string parameterName) { items.RemoveAt(IndexOf(parameterName)); }
        public override object SyncRoot { get { return items; } }
        protected override DbParameter GetParameter(int index) { return items[index]; }
        protected override DbParameter GetParameter(string parameterName) { return items[IndexOf(parameterName)]; }
        protected override void SetParameter(int index, DbParameter value) { items[index] = (OleDbParameter)value; }
        protected override void SetParameter(string parameterName, DbParameter value) { items[IndexOf(parameterName)] = (OleDbParameter)value; }
    }
}

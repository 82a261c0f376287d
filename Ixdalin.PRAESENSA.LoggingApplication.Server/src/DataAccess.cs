using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using OleDbSqlite;

namespace Ixdalin.PRAESENSA.LoggingApplication.Server
{
    /// <summary>
    /// Base class for the access to one table of the logging database. It keeps the table in a
    /// DataSet named after the table, filled by an adapter whose select command reads at most
    /// SELECT_TOP_MAXIMUM_NUMBER rows; insert, update and delete commands are made from the
    /// column definitions, rows are found by the key columns.
    /// </summary>
    internal class DataAccess : IDisposable
    {
        protected const int SELECT_TOP_MAXIMUM_NUMBER = 2000;
        protected const string SELECT_TOP = " TOP 2000 ";

        private const string CONNECTION_PROPERTIES = "Provider=Microsoft.Jet.OLEDB.4.0;Mode=Share Deny None;User ID=Admin;";

        protected DataSet dataSet;
        protected OleDbDataAdapter dataAdapter;
        protected OleDbCommand selectCommand;
        protected OleDbConnection connection;
        protected string tableName;
        protected ColumnInformation[] tableDef;

        protected void Initialize(string file, ColumnInformation[] columns)
        {
            tableDef = columns;
            connection = new OleDbConnection(CONNECTION_PROPERTIES + "Data Source=" + file);

            StringBuilder names = new StringBuilder();
            StringBuilder markers = new StringBuilder();
            StringBuilder assignments = new StringBuilder();
            StringBuilder keys = new StringBuilder();
            foreach (ColumnInformation column in columns)
            {
                string separator = (names.Length > 0) ? ", " : "";
                names.Append(separator).Append("[").Append(column.Name).Append("]");
                markers.Append(separator).Append("?");
                assignments.Append(separator).Append("[").Append(column.Name).Append("] = ?");
                if (column.IsKey)
                {
                    keys.Append((keys.Length > 0) ? " AND " : "").Append("([").Append(column.Name).Append("] = ?)");
                }
            }

            selectCommand = new OleDbCommand("SELECT" + SELECT_TOP + names + " FROM [" + tableName + "]", connection);

            OleDbCommand insertCommand = new OleDbCommand("INSERT INTO [" + tableName + "] (" + names + ") VALUES (" + markers + ")", connection);
            AddParameters(insertCommand, columns, false, DataRowVersion.Current);

            OleDbCommand updateCommand = new OleDbCommand("UPDATE [" + tableName + "] SET " + assignments + " WHERE " + keys, connection);
            AddParameters(updateCommand, columns, false, DataRowVersion.Current);
            AddParameters(updateCommand, columns, true, DataRowVersion.Original);

            OleDbCommand deleteCommand = new OleDbCommand("DELETE FROM [" + tableName + "] WHERE " + keys, connection);
            AddParameters(deleteCommand, columns, true, DataRowVersion.Original);

            dataAdapter = new OleDbDataAdapter(selectCommand);
            dataAdapter.InsertCommand = insertCommand;
            dataAdapter.UpdateCommand = updateCommand;
            dataAdapter.DeleteCommand = deleteCommand;

            dataSet = new DataSet(tableName);
            lock (dataAdapter)
            {
                dataAdapter.Fill(dataSet, tableName);
            }
            SetPrimaryKey(dataSet);
        }

        /// <summary>
        /// The table kept in memory, as it is changed by the server.
        /// </summary>
        public DataSet GetData()
        {
            return dataSet;
        }

        /// <summary>
        /// A new DataSet filled by the current select command of the adapter.
        /// </summary>
        public DataSet GetDataCopy()
        {
            DataSet copy = new DataSet(tableName);
            lock (dataAdapter)
            {
                dataAdapter.Fill(copy, tableName);
            }
            SetPrimaryKey(copy);
            return copy;
        }

        /// <summary>
        /// Writes the changes of the table kept in memory to the database.
        /// </summary>
        public virtual void UpdateData()
        {
            UpdateData(dataSet);
        }

        /// <summary>
        /// Writes the changes of the given DataSet to the table of the database.
        /// </summary>
        public void UpdateData(DataSet changes)
        {
            lock (dataAdapter)
            {
                dataAdapter.Update(changes, tableName);
            }
        }

        public void Dispose()
        {
            if (connection != null)
            {
                connection.Dispose();
            }
        }

        private void SetPrimaryKey(DataSet data)
        {
            DataTable table = data.Tables[tableName];
            List<DataColumn> key = new List<DataColumn>();
            foreach (ColumnInformation column in tableDef)
            {
                if (column.IsKey && table.Columns.Contains(column.Name))
                {
                    key.Add(table.Columns[column.Name]);
                }
            }
            table.PrimaryKey = key.ToArray();
        }

        private static void AddParameters(OleDbCommand command, ColumnInformation[] columns, bool keysOnly, DataRowVersion version)
        {
            foreach (ColumnInformation column in columns)
            {
                if (!keysOnly || column.IsKey)
                {
                    OleDbParameter parameter = command.Parameters.Add("@" + column.Name, column.Type, column.Size, column.Name);
                    parameter.SourceVersion = version;
                    parameter.IsNullable = column.AllowNull;
                }
            }
        }
    }
}

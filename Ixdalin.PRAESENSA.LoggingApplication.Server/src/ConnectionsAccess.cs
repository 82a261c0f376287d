/*
 * Keeps the table of system controllers to connect to, one row per system with an enabled flag,
 * the system name as key and an address. The constructor sets the table name before Initialize and
 * logs a failed initialization. SystemNames and ConnectionInformations read the in-memory rows
 * under a lock on the DataSet and skip rows marked deleted. Both return arrays in table order, and
 * every connection gets the same secure Open Interface port.
 */
using System;
using System.Collections;
using System.Data;
using OleDbSqlite;

namespace Ixdalin.PRAESENSA.LoggingApplication.Server
{
    /// <summary>
    /// Keeps the table of the system controllers to connect to: enabled, system name and
    /// system name or IP address. The DataSet has the name of the table.
    /// </summary>
    class ConnectionsAccess : DataAccess
    {
        /// <summary>
        /// Positions of the values in each row, in the order of columns.
        /// </summary>
        public enum ConnectionColumns
        {
            Enabled = 0,
            SystemName = 1,
            Address = 2
        }

        /// <summary>
        /// The Open Interface port of a system controller for a secure connection.
        /// </summary>
        private const int OPEN_INTERFACE_SECURE_PORT = 9403;

        /// <summary>
        /// System Name is the only key, so rows are found, updated and deleted by name alone, and
        /// two rows cannot share a name.
        /// </summary>
        private ColumnInformation[] columns = new ColumnInformation[]
            {
                new ColumnInformation("Enabled", OleDbType.Boolean, 2, false, false),
                new ColumnInformation("System Name", OleDbType.VarWChar, 50, true, false),
                new ColumnInformation("Address", OleDbType.VarWChar, 255, false, false)
            };

        public ConnectionsAccess(string dataSource)
        {
            tableName = "Connections";
            try
            {
                Initialize(dataSource, columns);
            }
            catch (Exception exception)
            {
                ServerApplication.getInstance().Log(string.Format("Failed to initialize the connections. {0} (dataSource: {1})", exception, dataSource));
            }
        }

        /// <summary>
        /// The names of all configured systems, in table order.
        /// </summary>
        public string[] SystemNames
        {
            get
            {
                ArrayList names = new ArrayList();
                // dataSet stays null when Initialize failed before creating it, and then an empty
                // array is returned.
                if (dataSet != null)
                {
                    lock (dataSet)
                    {
                        foreach (DataRow row in dataSet.Tables[tableName].Rows)
                        {
                            // A deleted row stays in the table until the changes are written, and
                            // reading its values would throw, so it is skipped.
                            if (row.RowState != DataRowState.Deleted)
                            {
                                names.Add((string)row[(int)ConnectionColumns.SystemName]);
                            }
                        }
                    }
                }
                // The typed ToArray gives a string array; a table with no rows gives an empty
                // array, not null.
                return (string[])names.ToArray(typeof(string));
            }
        }

        public ConnectionInformation[] ConnectionInformations
        {
            get
            {
                ArrayList informations = new ArrayList();
                if (dataSet != null)
                {
                    lock (dataSet)
                    {
                        foreach (DataRow row in dataSet.Tables[tableName].Rows)
                        {
                            if (row.RowState != DataRowState.Deleted)
                            {
                                // The port is not stored in the table, so every row gets 9403.
                                informations.Add(new ConnectionInformation(
                                    (bool)row[(int)ConnectionColumns.Enabled],
                                    (string)row[(int)ConnectionColumns.SystemName],
                                    (string)row[(int)ConnectionColumns.Address],
                                    OPEN_INTERFACE_SECURE_PORT));
                            }
                        }
                    }
                }
                return (ConnectionInformation[])informations.ToArray(typeof(ConnectionInformation));
            }
        }
    }
}

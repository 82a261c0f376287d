/*
 * Holds the viewer settings in memory as a DataSet with three typed tables: one window row with
 * size, position, state and server name; grid column widths keyed by column name and event group;
 * and checked states keyed by menu text. Each table overrides the row factory hooks, so NewRow and
 * the Rows collection hand back its own row class, whose properties read and write the columns by
 * name. The column names added in each table constructor are the ones the property getters look
 * up.
 */
using System;
using System.Data;

namespace Ixdalin.PRAESENSA.LoggingApplication.Client
{
    /// <summary>
    /// Typed data set of the viewer settings stored by PersistentSettings: the application
    /// window, the grid column widths per event group and the checked systems.
    /// </summary>
    [Serializable]
    public class PersistentData : DataSet
    {
        private ApplicationDataTable tableApplication;
        private GridColumnsDataTable tableGridColumns;
        private SystemMenuDataTable tableSystemMenu;

        public PersistentData()
        {
            // The data set name becomes the root element name in XML written from it.
            this.DataSetName = "PersistentData";
            this.tableApplication = new ApplicationDataTable();
            this.tableGridColumns = new GridColumnsDataTable();
            this.tableSystemMenu = new SystemMenuDataTable();
            this.Tables.Add(this.tableApplication);
            this.Tables.Add(this.tableGridColumns);
            this.Tables.Add(this.tableSystemMenu);
        }

        public ApplicationDataTable Application
        {
            get { return this.tableApplication; }
        }

        public GridColumnsDataTable GridColumns
        {
            get { return this.tableGridColumns; }
        }

        public SystemMenuDataTable SystemMenu
        {
            get { return this.tableSystemMenu; }
        }

        public class ApplicationDataTable : DataTable
        {
            public ApplicationDataTable()
                : base("Application")
            {
                // NewRow fills each column from its DefaultValue, so a fresh row starts with
                // ServerName localhost, size 1024 by 768, position 0,0 and State 0.
                this.Columns.Add("ServerName", typeof(string)).DefaultValue = "localhost";
                this.Columns.Add("Width", typeof(int)).DefaultValue = 1024;
                this.Columns.Add("Height", typeof(int)).DefaultValue = 768;
                this.Columns.Add("X", typeof(int)).DefaultValue = 0;
                this.Columns.Add("Y", typeof(int)).DefaultValue = 0;
                this.Columns.Add("State", typeof(int)).DefaultValue = 0;
            }

            public ApplicationRow NewApplicationRow()
            {
                return (ApplicationRow)this.NewRow();
            }

            public void AddApplicationRow(ApplicationRow row)
            {
                this.Rows.Add(row);
            }

            /// <summary>
            /// Clone and Copy create tables through this override, so copies keep the typed table
            /// class instead of a plain DataTable.
            /// </summary>
            protected override DataTable CreateInstance()
            {
                return new ApplicationDataTable();
            }

            /// <summary>
            /// DataTable.NewRow builds rows through this hook, and returning ApplicationRow is what
            /// makes the cast in NewApplicationRow succeed.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new ApplicationRow(builder);
            }

            /// <summary>
            /// Tells DataTable which row class it holds, for use when it creates row arrays.
            /// </summary>
            protected override Type GetRowType()
            {
                return typeof(ApplicationRow);
            }
        }

        public class ApplicationRow : DataRow
        {
            internal ApplicationRow(DataRowBuilder builder)
                : base(builder)
            {
            }

            public string ServerName
            {
                // The getters cast the stored object directly, so a column holding DBNull throws
                // InvalidCastException. In this table the defaults keep new rows from holding
                // DBNull.
                get { return (string)this["ServerName"]; }
                set { this["ServerName"] = value; }
            }

            public int Width
            {
                get { return (int)this["Width"]; }
                set { this["Width"] = value; }
            }

            public int Height
            {
                get { return (int)this["Height"]; }
                set { this["Height"] = value; }
            }

            public int X
            {
                get { return (int)this["X"]; }
                set { this["X"] = value; }
            }

            public int Y
            {
                get { return (int)this["Y"]; }
                set { this["Y"] = value; }
            }

            public int State
            {
                get { return (int)this["State"]; }
                set { this["State"] = value; }
            }
        }

        public class GridColumnsDataTable : DataTable
        {
            public GridColumnsDataTable()
                : base("GridColumns")
            {
                DataColumn name = this.Columns.Add("Name", typeof(string));
                DataColumn group = this.Columns.Add("Group", typeof(string));
                // Width has no default, so it stays DBNull until set, and GridColumnsRow.Width
                // throws if read before then.
                this.Columns.Add("Width", typeof(int));
                // Name and Group together form the key, giving one width per column per event
                // group. The same column name may appear once for each group, but adding a second
                // row with an equal pair throws ConstraintException. Key columns also reject null.
                this.PrimaryKey = new DataColumn[] { name, group };
            }

            public GridColumnsRow NewGridColumnsRow()
            {
                return (GridColumnsRow)this.NewRow();
            }

            public void AddGridColumnsRow(GridColumnsRow row)
            {
                // Rows.Add checks the key constraints, so a duplicate row, or one without Name or
                // Group, fails here.
                this.Rows.Add(row);
            }

            protected override DataTable CreateInstance()
            {
                return new GridColumnsDataTable();
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new GridColumnsRow(builder);
            }

            protected override Type GetRowType()
            {
                return typeof(GridColumnsRow);
            }
        }

        public class GridColumnsRow : DataRow
        {
            internal GridColumnsRow(DataRowBuilder builder)
                : base(builder)
            {
            }

            public string Name
            {
                get { return (string)this["Name"]; }
                set { this["Name"] = value; }
            }

            public string Group
            {
                get { return (string)this["Group"]; }
                set { this["Group"] = value; }
            }

            public int Width
            {
                get { return (int)this["Width"]; }
                set { this["Width"] = value; }
            }
        }

        public class SystemMenuDataTable : DataTable
        {
            public SystemMenuDataTable()
                : base("SystemMenu")
            {
                DataColumn text = this.Columns.Add("Text", typeof(string));
                // Checked has no default, so SystemMenuRow.Checked throws on a row added without
                // setting it.
                this.Columns.Add("Checked", typeof(bool));
                // Menu text is the key, so each system appears at most once.
                this.PrimaryKey = new DataColumn[] { text };
            }

            public SystemMenuRow NewSystemMenuRow()
            {
                return (SystemMenuRow)this.NewRow();
            }

            public void AddSystemMenuRow(SystemMenuRow row)
            {
                this.Rows.Add(row);
            }

            protected override DataTable CreateInstance()
            {
                return new SystemMenuDataTable();
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new SystemMenuRow(builder);
            }

            protected override Type GetRowType()
            {
                return typeof(SystemMenuRow);
            }
        }

        public class SystemMenuRow : DataRow
        {
            internal SystemMenuRow(DataRowBuilder builder)
                : base(builder)
            {
            }

            public string Text
            {
                get { return (string)this["Text"]; }
                set { this["Text"] = value; }
            }

            public bool Checked
            {
                get { return (bool)this["Checked"]; }
                set { this["Checked"] = value; }
            }
        }
    }
}

/*
 * Reads and updates the log expiration settings for each event group, held in one table of the
 * data set that the DataAccess base manages. The constructor names the table and passes the column
 * layout to Initialize. Afterwards a row is found by casting an EventGroup to an index, and a cell
 * by casting an ExpirationColumns member to a column position. GetExpirationInformation and
 * OverflowFolder fall back to ExpirationInformation.Default on any error. UpdateValue edits the
 * in-memory rows and then calls UpdateData once.
 */
using OleDbSqlite;
using Ixdalin.PRAESENSA.LoggingApplication.Library;
using System;

namespace Ixdalin.PRAESENSA.LoggingApplication.Server
{
    class ExpirationsAccess : DataAccess
    {
        #region Constants

        private const int OVERFLOW_FILE_FOLDER_MAX_SIZE = 128;
        /// <summary>
        /// Column order matters because ExpirationColumns indexes ItemArray by position, so the
        /// first five entries must stay in the enum's order, with ID last at position 5.
        /// </summary>
        private ColumnInformation[] columns = {
                          new ColumnInformation("Event Period", OleDbType.Integer, 4, false, false),
                          new ColumnInformation("Event Period Unit", OleDbType.Integer, 4, false, false),
                          new ColumnInformation("Event Overflow File", OleDbType.Boolean, 2, false, false),
                          new ColumnInformation("Overflow File Folder", OleDbType.VarWChar, OVERFLOW_FILE_FOLDER_MAX_SIZE, false, false),
                          new ColumnInformation("Overflow File Critical Size", OleDbType.Integer, 4, false, false),
                          new ColumnInformation("ID", OleDbType.Integer, 4, true, false)
                          };

        #endregion

        #region Constructors

        public ExpirationsAccess(string dataSource)
        {
            tableName = "Logging Expiration";
            // Any failure is logged and swallowed, so an exception from Initialize never escapes
            // the constructor.
            try
            {
                Initialize(dataSource, columns);
            }
            catch (Exception e)
            {
                ServerApplication.getInstance().Log(String.Format("Failed to initialize the expiration periods. {0} (dataSource: {1})", e.ToString(), dataSource));
            }
        }

        #endregion

        #region Methods

        public ExpirationInformation GetExpirationInformation(EventGroup group)
        {
            try
            {
                // The row index is the group's numeric value, so rows must be stored in EventGroup
                // order. A missing row, or a DBNull or wrongly typed cell that fails a cast, ends
                // in the catch below.
                var row = dataSet.Tables[tableName].Rows[(int)group];
                int eventPeriod = (int)row.ItemArray[(int)ExpirationColumns.EventPeriod];
                int eventPeriodUnit = (int)row.ItemArray[(int)ExpirationColumns.EventPeriodUnit];
                bool eventOverflowFile = (bool)row.ItemArray[(int)ExpirationColumns.EventOverflowFile];
                string overflowFileFolder = (string)row.ItemArray[(int)ExpirationColumns.OverflowFileFolder];
                int overflowFileCriticalSize = (int)row.ItemArray[(int)ExpirationColumns.OverflowFileCriticalSize];
                return new ExpirationInformation(
                    eventPeriod,
                    eventPeriodUnit,
                    eventOverflowFile,
                    overflowFileFolder,
                    overflowFileCriticalSize
                    );
            }
            catch (Exception)
            {
                return ExpirationInformation.Default;
            }
        }

        public void UpdateValue(EventGroup group, ExpirationColumns column, object newValue)
        {
            if (group == EventGroup.All)
            {
                // All selects groups rather than a row: every group value from Faults up to but
                // not including All gets the same value, so those rows must exist at consecutive
                // indices.
                for (int i = (int)EventGroup.Faults; i < (int)EventGroup.All; ++i)
                {
                    // ItemArray returns a copy, so the edited array must be assigned back for the
                    // row to change.
                    object[] ia = dataSet.Tables[tableName].Rows[(int)i].ItemArray;
                    ia[(int)column] = newValue;
                    dataSet.Tables[tableName].Rows[(int)i].ItemArray = ia;
                }
            }
            else
            {
                object[] ia = dataSet.Tables[tableName].Rows[(int)group].ItemArray;
                ia[(int)column] = newValue;
                dataSet.Tables[tableName].Rows[(int)group].ItemArray = ia;
            }
            // The base class persists the data once, after all row edits.
            UpdateData();
        }

        #endregion

        #region Enums

        public enum ExpirationColumns
        {
            EventPeriod = 0,
            EventPeriodUnit = 1,
            EventOverflowFile = 2,
            OverflowFileFolder = 3,
            OverflowFileCriticalSize = 4
        }

        #endregion

        #region Properties

        public string OverflowFolder
        {
            get
            {
                try
                {
                    // The folder is read from row 0 only, the row of the lowest group index.
                    return (string)dataSet.Tables[tableName].Rows[0].ItemArray[(int)ExpirationColumns.OverflowFileFolder];
                }
                catch (Exception)
                {
                    return ExpirationInformation.Default.OverflowFolder;
                }
            }
        }
        public int OverflowCriticalSize
        {
            get
            {
                // Reads the same first row as OverflowFolder; the cast needs an integer cell.
                return (int)dataSet.Tables[tableName].Rows[0].ItemArray[(int)ExpirationColumns.OverflowFileCriticalSize];
            }
        }

        #endregion
    }
}

using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.IO.IsolatedStorage;
using System.Collections.Generic;
using Ixdalin.PRAESENSA.LoggingApplication.Library;

namespace Ixdalin.PRAESENSA.LoggingApplication.Client
{
    /// <summary>
    /// This class stores the persistent application settings.
    /// Singleton class!
    /// </summary>
    sealed class PersistentSettings
    {
        /// <summary>
        /// Fixed file name in the per-user isolated store; every read and write of these settings
        /// goes to this one file, which is replaced whole on each write.
        /// </summary>
        private const String FILE_NAME              = "client_v340.xml";
        private const String DEFAULT_SERVER_NAME    = "localhost";
        private readonly Size  DEFAULT_SIZE          = new Size(1024, 768);
        private readonly Point DEFAULT_LOCATION      = new Point(0, 0);
        private readonly FormWindowState DEFAULT_WINDOWSTATE = FormWindowState.Normal;

        private PersistentData data;
        private bool m_bDataFileCorrupt;

        /// <summary>
        /// Built eagerly when the type is first touched, so the stored file is read once before any
        /// property is used.
        /// </summary>
        private static readonly PersistentSettings singleton = new PersistentSettings();

        public static PersistentSettings getInstance()
        {
            return singleton;
        }

        #region "Implementation"

        private PersistentSettings()
        {
            data = new PersistentData();
            // Read runs from the constructor, so a missing or unreadable file must not throw; it
            // only marks the data as corrupt.
            Read();
        }

        /// <summary>
        /// Read persistent data from storage.
        /// </summary>
        private void Read()
        {
            IsolatedStorageFile isoStore = null;

            try
            {
                isoStore = IsolatedStorageFile.GetUserStoreForAssembly();
                StreamReader sr = new StreamReader(
                            new IsolatedStorageFileStream(FILE_NAME, FileMode.Open,
                            FileAccess.Read, isoStore));

                this.data.ReadXml(sr);
                sr.Close();
                m_bDataFileCorrupt = false;
            }
            catch (Exception)
            {
                // Any failure, including a missing file on first start, lands here, and until a
                // write succeeds every getter returns its default value instead of stored data.
                m_bDataFileCorrupt = true;
            }

            if (isoStore != null)
            {
                isoStore.Dispose();
                isoStore.Close();
            }
        }

        /// <summary>
        /// Write persistent data to storage.
        /// </summary>
        private void Write()
        {
            IsolatedStorageFile isoStore = null;

            try
            {
                isoStore = IsolatedStorageFile.GetUserStoreForAssembly();
                // FileMode.Create truncates the old file, so the whole data set is written each
                // time and nothing is merged.
                StreamWriter sw = new StreamWriter(
                            new IsolatedStorageFileStream(FILE_NAME, FileMode.Create,
                            FileAccess.Write, isoStore));

                // Write errors are swallowed, so a setter never fails because storage is
                // unavailable; the change then stays in memory only.
                this.data.WriteXml(sw);
                sw.Close();
                m_bDataFileCorrupt = false;
            }
            catch (Exception)
            {
            }

            if (isoStore != null)
            {
                isoStore.Dispose();
                isoStore.Close();
            }
        }

        /// <summary>
        /// Get the Application's Data row. Create it if it does not exist.
        /// </summary>
        private PersistentData.ApplicationRow GetApplicationRow()
        {
            PersistentData.ApplicationRow row = null;

            // The Application table is used as a single-row table; row 0 holds all window settings
            // and is created on first write.
            if (data.Application.Rows.Count == 0)
            {
                row = data.Application.NewApplicationRow();
                data.Application.AddApplicationRow(row);
            }
            else
            {
                row = (PersistentData.ApplicationRow)data.Application.Rows[0];
            }
            return row;
        }
        #endregion "Implementation"

        #region "Properties"

        public String ServerName
        {
            get
            {
                String name = DEFAULT_SERVER_NAME;
                if (!m_bDataFileCorrupt)
                {
                    try
                    {
                        // If the file loaded but holds no Application row, Rows[0] throws and the
                        // default name is returned.
                        name = ((PersistentData.ApplicationRow)this.data.Application.Rows[0]).ServerName;
                    }
                    catch (Exception)
                    {
                    }
                }
                return name;
            }
            set
            {
                try
                {
                    PersistentData.ApplicationRow row = GetApplicationRow();
                    row.ServerName = value;
                }
                catch (Exception)
                {
                }
                // Every setter writes the whole file at once, so setting size, location and state
                // in turn writes three times.
                this.Write();
            }
        }

        public Size WindowSize
        {
            get
            {
                Size size = DEFAULT_SIZE;
                if (!m_bDataFileCorrupt)
                {
                    try
                    {
                        // Cant't trust Width/Height of minimized window
                        // If application is started maximized, we still
                        // need to have the previous values, if minimized!
                        if (WindowState != FormWindowState.Minimized)
                        {
                            PersistentData.ApplicationRow window = (PersistentData.ApplicationRow)this.data.Application.Rows[0];
                            size.Width = window.Width;
                            size.Height = window.Height;
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
                return size;
            }
            set
            {
                try
                {
                    PersistentData.ApplicationRow row = GetApplicationRow();
                    row.Width = value.Width;
                    row.Height = value.Height;
                }
                catch (Exception)
                {
                }
                this.Write();
            }
        }

        public Point WindowLocation
        {
            get
            {
                Point point = DEFAULT_LOCATION;
                if (!m_bDataFileCorrupt)
                {
                    try
                    {
                        PersistentData.ApplicationRow window = (PersistentData.ApplicationRow)this.data.Application.Rows[0];
                        // It could occur (like on a laptop) that a second screen is disconnected after the
                        // last close. Then the window would appear off-screen. Only set it to the stored location
                        // if there is a Screen for the stored position and set it to the default otherwise.
                        foreach (Screen screen in Screen.AllScreens)
                        {
                            if (screen.Bounds.Contains(window.X, window.Y))
                            {
                                point.X = window.X;
                                point.Y = window.Y;
                                break;
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
                return point;
            }
            set
            {
                try
                {
                    PersistentData.ApplicationRow row = GetApplicationRow();
                    row.X = value.X;
                    row.Y = value.Y;
                }
                catch (Exception)
                {
                }
                this.Write();
            }
        }

        public FormWindowState WindowState
        {
            get
            {
                FormWindowState state = DEFAULT_WINDOWSTATE;
                if (!m_bDataFileCorrupt)
                {
                    try
                    {
                        // The stored int is cast without range checking, so a value outside
                        // FormWindowState comes back as an undefined enum value.
                        state = (FormWindowState)((PersistentData.ApplicationRow)this.data.Application.Rows[0]).State;
                    }
                    catch (Exception)
                    {
                    }
                }
                return state;
            }
            set
            {
                try
                {
                    PersistentData.ApplicationRow row = GetApplicationRow();
                    row.State = (int)value;
                }
                catch (Exception)
                {
                }
                this.Write();
            }
        }
        #endregion "Properties"

        #region "Methods"

        /// <summary>
        /// Get the stored width of all the columns in the specified datagrid.
        /// </summary>
        /// <param name="group">specify which group we are finding column widths for</param>
        /// <param name="columnStyles">the columnstyles collection to fill in</param>
        /// <returns>true if loaded values ok and false if not</returns>
        public bool GetGridColumnValues(EventGroup group, GridColumnStylesCollection columnStyles)
        {
            bool found = false;

            if (!m_bDataFileCorrupt)
            {
                // Key order is column mapping name then group name, which must match the primary
                // key order of the GridColumns table for Find to work.
                object[] columnKeyValues = new object[2];
                columnKeyValues[1] = group.ToString();

                for (int i = 0; i < columnStyles.Count; i++)
                {
                    DataGridColumnStyle dataGridColumnStyle = columnStyles[i];
                    columnKeyValues[0] = dataGridColumnStyle.MappingName;
                    PersistentData.GridColumnsRow gridColumnsRow = (PersistentData.GridColumnsRow)this.data.GridColumns.Rows.Find(columnKeyValues);
                    if (gridColumnsRow != null)
                    {
                        // True if at least one column had a stored width; columns with no stored
                        // row keep their current width.
                        found = true;

                        // Set width
                        dataGridColumnStyle.Width = gridColumnsRow.Width;
                    }
                }
            }
            return found;
        }

        /// <summary>
        /// Store the widths of all the columns in the specified datagrid.
        /// </summary>
        /// <param name="group">specify which group we are setting column widths for</param>
        /// <param name="columnStyles">the columnstyles collection to use</param>
        public void SetGridColumnValues(EventGroup group, GridColumnStylesCollection columnStyles)
        {
            PersistentData.GridColumnsRow gridColumnsRow;
            object[] columnKeyValues = new object[2];
            columnKeyValues[1] = group.ToString();

            for (int i = 0; i < columnStyles.Count; i++)
            {
                DataGridColumnStyle dataGridColumnStyle = columnStyles[i];
                columnKeyValues[0] = dataGridColumnStyle.MappingName;
                gridColumnsRow = (PersistentData.GridColumnsRow)this.data.GridColumns.Rows.Find(columnKeyValues);
                if (gridColumnsRow != null)
                {
                    gridColumnsRow.Width = dataGridColumnStyle.Width;
                }
                else
                {
                    gridColumnsRow = this.data.GridColumns.NewGridColumnsRow();
                    gridColumnsRow.Name = dataGridColumnStyle.MappingName;
                    gridColumnsRow.Group = group.ToString();
                    gridColumnsRow.Width = dataGridColumnStyle.Width;
                    this.data.GridColumns.AddGridColumnsRow(gridColumnsRow);
                }
            }
            // Unlike the menu setters below, this writes to storage at once.
            this.Write();
        }


        /// <summary>
        /// Get the stored status of all the configured systems by highlighting
        /// on/off the corresponding menu item.
        /// </summary>
        /// <param name="menuItems">The menu items to fix.</param>
        public void GetConfiguredSystemsChecked(List<ToolStripMenuItem> menuItems)
        {
            DataRowCollection syses = this.data.SystemMenu.Rows;

            foreach (ToolStripMenuItem menuItemArg in menuItems)
            {
                ToolStripMenuItem menuItem = menuItemArg as ToolStripMenuItem;

                // Find uses the menu text as key, so two items with the same text share one stored
                // state, and renamed or translated text loses its state.
                PersistentData.SystemMenuRow row =
                                 syses.Find(menuItem.Text) as PersistentData.SystemMenuRow;

                if (row != null)
                {
                    menuItem.Checked = row.Checked;
                }
            }
        }

        /// <summary>
        /// Store the highlight states of all the configured systems menu items.
        /// </summary>
        /// <param name="menuItems">The menu items to check.</param>
        public void SetConfiguredSystemsChecked(List<ToolStripMenuItem> menuItems)
        {
            DataRowCollection syses = this.data.SystemMenu.Rows;

            foreach (ToolStripMenuItem menuItemArg in menuItems)
            {
                ToolStripMenuItem menuItem = menuItemArg as ToolStripMenuItem;

                PersistentData.SystemMenuRow row =
                                 syses.Find(menuItem.Text) as PersistentData.SystemMenuRow;

                if (row != null)
                {
                    row.Checked = menuItem.Checked;
                }
                else
                {
                    row = this.data.SystemMenu.NewSystemMenuRow();
                    row.Text = menuItem.Text;
                    row.Checked = menuItem.Checked;
                    // Only changes the in-memory data; nothing is saved until a later call that
                    // writes, such as SetSystemMenuValues.
                    data.SystemMenu.AddSystemMenuRow(row);
                }
            }
        }


        /// <summary>
        /// Get the stored status of all the menu items (checked on/off).
        /// </summary>
        /// <param name="menuItems">The menu items to fix.</param>
        public void GetSystemMenuValues(ToolStripItemCollection menuItems)
        {
            try
            {
                // Every item in the collection is cast to ToolStripMenuItem; a separator or other
                // item type throws, and the catch stops the loop at that point.
                foreach (ToolStripMenuItem menuItemArg in menuItems)
                {
                    ToolStripMenuItem menuItem = (ToolStripMenuItem)menuItemArg;
                    PersistentData.SystemMenuRow systemRow = (PersistentData.SystemMenuRow)data.SystemMenu.Rows.Find(menuItem.Text);
                    if (systemRow != null)
                    {
                        menuItem.Checked = systemRow.Checked;
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Store the highlight state of all the menu items.
        /// </summary>
        /// <param name="menuItems">The menu items to check.</param>
        public void SetSystemMenuValues(ToolStripItemCollection menuItems)
        {
            try
            {
                foreach(ToolStripMenuItem menuItemArg in menuItems)
                {
                    ToolStripMenuItem menuItem = (ToolStripMenuItem)menuItemArg;
                    PersistentData.SystemMenuRow systemRow = (PersistentData.SystemMenuRow)data.SystemMenu.Rows.Find(menuItem.Text);
                    if (systemRow != null)
                    {
                        systemRow.Checked = menuItem.Checked;
                    }
                    else
                    {
                        systemRow = data.SystemMenu.NewSystemMenuRow();
                        systemRow.Text = menuItem.Text;
                        systemRow.Checked = menuItem.Checked;
                        data.SystemMenu.AddSystemMenuRow(systemRow);
                    }
                }
            }
            catch (Exception)
            {
            }
            this.Write();
        }
        #endregion
    }
}

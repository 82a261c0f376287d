/*
 * An options dialog for the logging server. It reads its settings from the
 * LoggingApplicationDatabase singleton and writes each change back as soon as a control reports
 * it, not when OK is pressed. The constructor fills the tab pages while m_updateHandlersEnabled is
 * still false, so these programmatic fills never echo back into the database, and only then turns
 * the flag on. Connections are edited in a DataGrid bound to a DataSet owned by the singleton,
 * whose table events keep names and hosts non-empty and unique. FormClosing commits any pending
 * grid edit and validates the numeric boxes and the database file before it lets the dialog close.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Resources;
using System.Data;
using System.Threading;

using Ixdalin.PRAESENSA.LoggingApplication.Library;

namespace Ixdalin.PRAESENSA.LoggingApplication.Server
{
	/// <summary>
	/// Summary description for OptionsWindow.
	/// </summary>
	public class OptionsWindow : System.Windows.Forms.Form
	{		
		
		/// <summary>
		/// Resource keys passed to ServerApplication.GetResourceString for localized messages and
		/// column headers; the texts themselves live in the resources.
		/// </summary>
		private const string FLUSH_EVENTS_CONFIRMATION					= "FlushEventsConfirmation";
		private const string INVALID_OVERFLOWFILE_VALUES				= "InvalidOverFlowFileValues";
		private const string INVALID_DATABASEFILE_VALUES				= "InvalidDataBaseFileValues";
		private const string INVALID_MAXRECENTEVENTS_VALUES				= "InvalidMaxRecentEventsValues";
		private const string ENABLED									= "Enabled";
		private const string SYSTEM_NAME								= "SystemName";
		private const string SYSTEM_NAME_OR_IP_ADDRESS					= "SystemNameOrIpAddress";
		private const string WRITING_INFORMATION						= "WritingInformation";
		private const string ERROR_CONNECTIONS_VALUE_EMPTY				= "ErrorConnectionsValueEmpty";
		private const string ERROR_CONNECTIONS_VALUE_NOT_UNIQUE			= "ErrorConnectionsValueNotUnique";
		private const string ERROR_CONNECTIONS_UPDATE					= "ErrorConnectionsUpdate";
		//
		private const int SYSTEM_NAME_MAX_LENGTH						= 16;
		/// <summary>
		/// Maximum input lengths applied to the grid's text box editors for the system name column
		/// (16) and the name-or-IP column (255).
		/// </summary>
		private const int SYSTEM_NAME_OR_IP_ADDRESS_MAX_LENGTH			= 255;

		private const string DATABASE_NOT_ACCESSIBLE					= "SM_DatabaseNotAccessible";
		/// <summary>
		/// Format for the default data folder: {0} is the common application data folder and {1}
		/// the short company name from BrandInfo, so the result is "&lt;common
		/// data&gt;\&lt;company&gt;\Logging Server".
		/// </summary>
		private const string DEFAULT_DATABASE_PATH						= @"{0}\{1}\Logging Server";

		/// <summary>
		/// Built once in the constructor from DEFAULT_DATABASE_PATH; used as the fallback overflow
		/// folder and as the starting folder of both browse dialogs.
		/// </summary>
		private string m_defaultDatabaseLocation;
		/// <summary>
		/// Result of DatabaseFileValid(false) at construction. When false, the connections grid is
		/// never bound, so FormClosing must skip every grid and dataConnections step.
		/// </summary>
		private bool databaseFileFound;

		/// <summary>
		/// Gate checked first by every event handler. It stays false (its default) during
		/// construction so that filling controls does not write back to the database, and it is set
		/// true at the end of the constructor.
		/// </summary>
		private bool m_updateHandlersEnabled;
		/// <summary>
		/// The connections DataSet taken from the database singleton; its table shares the
		/// DataSet's name, so DataSetName is used as both table name and grid mapping name
		/// throughout.
		/// </summary>
		private DataSet dataConnections;

		// Expirations Page limits
		private const int DEFAULT_OVERFLOW_CRITICAL_SIZE				= 1000;
		/// <summary>
		/// Overflow critical size must lie in 100..5120 (shown with the same bounds in
		/// OverflowCriticalSizeError); the default of 1000 is used only if the stored expiration
		/// data cannot be read.
		/// </summary>
		private const int MINIMUM_OVERFLOW_CRITICAL_SIZE				= 100;
		private const int MAXIMUM_OVERFLOW_CRITICAL_SIZE				= 5120;
		private const int EVENTS_PERIOD_MINIMUM							= 1;
		/// <summary>
		/// Range applied to all three NumericUpDown period controls before stored values are
		/// assigned.
		/// </summary>
		private const int EVENTS_PERIOD_MAXIMUM							= 99;
		// Database Page limits
		private const int MINIMUM_DB_CRITICAL_SIZE						= 100;
		/// <summary>
		/// Database critical size must lie in 100..2048, checked in criticalSize_Leave.
		/// </summary>
		private const int MAXIMUM_DB_CRITICAL_SIZE						= 2048;
		// Recent Events limits
		private const int MIN_RECENT_EVENTS								= 1;
		/// <summary>
		/// Total recent-events budget; the MaxRecentEvents property divides it among the configured
		/// systems.
		/// </summary>
		private const int MAX_RECENT_EVENTS								= 10000;


		private ResourceManager m_resources;

        #region Windows Designer
        private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button OKbutton;
		private System.Windows.Forms.TabControl pageControl;
		private System.Windows.Forms.TabPage connectionsPage;
        private System.Windows.Forms.TabPage databasePage;
        private System.Windows.Forms.DataGrid viewConnections;
        private System.Windows.Forms.GroupBox groupDatabase;
        private System.Windows.Forms.Button browseDatabaseFile;
        private System.Windows.Forms.TextBox databaseFile;
        private System.Windows.Forms.Label criticalSizeDescription;
        private System.Windows.Forms.TextBox criticalSize;
        private System.Windows.Forms.Label criticalSizeUnityDescription;
        private System.Windows.Forms.GroupBox groupRecentEvents;
        private System.Windows.Forms.Label maxRecentEventsDescription;
        private System.Windows.Forms.TextBox maxRecentEvents;
        private System.Windows.Forms.GroupBox groupFlushEvents;
        private System.Windows.Forms.Label flushDescription;
        private System.Windows.Forms.CheckBox flushFaultEvents;
        private System.Windows.Forms.CheckBox flushGeneralEvents;
        private System.Windows.Forms.CheckBox flushCallEvents;
        private System.Windows.Forms.Button flushEvents;
        private System.Windows.Forms.TabPage loggingExpirationPage;
        private System.Windows.Forms.GroupBox groupOverflowFile;
        private System.Windows.Forms.GroupBox groupPeriods;
        private System.Windows.Forms.Label generalEventsPeriodDescription;
        private System.Windows.Forms.Label faultEventsPeriodDescription;
        private System.Windows.Forms.NumericUpDown faultEventsPeriod;
        private System.Windows.Forms.Label callEventsPeriodDescription;
        private System.Windows.Forms.CheckBox faultEventsOverflow;
        private System.Windows.Forms.ComboBox faultEventsUnit;
        private System.Windows.Forms.NumericUpDown generalEventsPeriod;
        private System.Windows.Forms.CheckBox generalEventsOverflow;
        private System.Windows.Forms.ComboBox generalEventsUnit;
        private System.Windows.Forms.NumericUpDown callEventsPeriod;
        private System.Windows.Forms.ComboBox callEventsUnit;
        private System.Windows.Forms.CheckBox callEventsOverflow;
        private System.Windows.Forms.Label folderDescription;
        private System.Windows.Forms.TextBox overflowFileFolder;
        private System.Windows.Forms.Button browseOverflowFileFolder;
        private System.Windows.Forms.Label overflowCriticalSizeDescription;
        private System.Windows.Forms.TextBox overflowCriticalSize;
        private System.Windows.Forms.Label overflowCriticalSizeUnity;
        private System.Windows.Forms.TabPage securityPage;
        private System.Windows.Forms.GroupBox groupServerAuthentication;
        private System.Windows.Forms.CheckBox useAuthentication;
        private System.Windows.Forms.Button serverUserNamePassword;
        private System.Windows.Forms.GroupBox groupViewerAuthentication;
        private System.Windows.Forms.TextBox userName;
        private System.Windows.Forms.Label userNameDescription;
        private System.Windows.Forms.Button viewerUserNamePassword;
        /// <summary>
        /// Started from OptionsWindow_ColumnChanged when a new grid row is still detached; its tick
        /// moves the grid's current cell so the grid commits that row.
        /// </summary>
        private System.Windows.Forms.Timer changeCurrentCellTimer;
        private Label WriteInformationLabel;
        #endregion

        //! Implements the PRAESENSA Options window.
        public OptionsWindow()
		{	
			// InitializeComponent must run first, since every Initialize*Page method writes into
			// the controls it creates.
			InitializeComponent();

			m_resources = new ResourceManager( typeof( OptionsWindow ) );
			m_defaultDatabaseLocation			= string.Format( DEFAULT_DATABASE_PATH, 
				Environment.GetFolderPath( Environment.SpecialFolder.CommonApplicationData ), BrandInfo.getInstance().CompanyShort );

			// Checks the database file silently; a popup is shown only later, from FormClosing.
			databaseFileFound					= DatabaseFileValid( false );
			if( databaseFileFound == true )
			{
				// Page order matters only in that every page is filled before
				// m_updateHandlersEnabled is set, so none of the control change events raised here
				// reach the database.
				InitializeConnectionsPage();
				InitializeExpirationsPage();
				InitializeDatabasePage();
				InitializeSecurityPage();
			}
			else
			{
				// With no usable database file only the file path, critical size and recent-events
				// values are shown; the file box and browse button stay enabled so another file
				// can be chosen.
				InitializeDatabasePage();

				// Everything that depends on a readable database is disabled, including the
				// critical size controls on the database page itself.
				connectionsPage.Enabled				= false;
				groupRecentEvents.Enabled			= false;
				groupFlushEvents.Enabled			= false;
				//
				criticalSizeUnityDescription.Enabled = false;
				criticalSizeDescription.Enabled		= false;
				criticalSize.Enabled				= false;
				//
				loggingExpirationPage.Enabled		= false;
				//
				securityPage.Enabled				= false;
			}
			// From here on, control events are treated as user edits and written to the database.
			m_updateHandlersEnabled					= true;
			// The label is set from the server's resource strings rather than from this form's
			// designer resources.
			WriteInformationLabel.Text				= ServerApplication.getInstance().GetResourceString( WRITING_INFORMATION );
		}

		#region initialize pages
		/// <summary>
		/// Binds the connections grid and hooks the table events that enforce the editing rules.
		/// Any failure is only logged, leaving the page empty but the form usable.
		/// </summary>
		private void InitializeConnectionsPage()
		{
			try
			{
				dataConnections							= LoggingApplicationDatabase.getInstance().Connections;
				string dataConnectionsName				= dataConnections.DataSetName;
				// The grid is bound to the table whose name equals the DataSet name; the table
				// style below uses the same name, so both must match for the styles to apply.
				viewConnections.SetDataBinding( dataConnections, dataConnectionsName );

				// Defaults for rows added through the grid's new-row line: enabled, with
				// placeholder name and host. ColumnChanged later makes the placeholders unique
				// when needed.
				dataConnections.Tables[dataConnectionsName].Columns[0].DefaultValue		= true;
				dataConnections.Tables[dataConnectionsName].Columns[1].DefaultValue		= "System..";
				dataConnections.Tables[dataConnectionsName].Columns[2].DefaultValue		= "localhost";

				// These handlers stay attached to a table the singleton owns;
				// OptionsWindow_FormClosing removes them again.
				dataConnections.Tables[dataConnectionsName].ColumnChanged	+= new DataColumnChangeEventHandler( OptionsWindow_ColumnChanged );
				dataConnections.Tables[dataConnectionsName].ColumnChanging	+= new DataColumnChangeEventHandler( OptionsWindow_ColumnChanging );
				dataConnections.Tables[dataConnectionsName].RowDeleted		+= new DataRowChangeEventHandler( OptionsWindow_RowDeleted );
				//
				DataGridTableStyle tableStyle			= new DataGridTableStyle( );
				tableStyle.MappingName					= dataConnectionsName;
				// Adding a table style with a mapping name lets the grid generate one column style
				// per table column, which the width loop and the casts below depend on.
				viewConnections.TableStyles.Add( tableStyle );
				//
				int[] columnsWidth						= new int[] { 75, 212, 212 };
				// Widths are applied by position, 75 for the check box column and 212 for each
				// text column.
				for( int ix = 0; ix < viewConnections.TableStyles[dataConnectionsName].GridColumnStyles.Count; ix++ )
				{
					viewConnections.TableStyles[dataConnectionsName].GridColumnStyles[ix].Width = columnsWidth[ix];
				}

				// The casts assume the table columns are ordered boolean, text, text; AllowNull
				// false keeps the check box two-state, with no indeterminate value.
				DataGridBoolColumn enableColumnStyle			= (DataGridBoolColumn)viewConnections.TableStyles[dataConnectionsName].GridColumnStyles[0];
				enableColumnStyle.AllowNull						= false;
				ActiveControl									= viewConnections;	// Mono: the check box of row 0 keeps its value only once the focused grid has edited it
				enableColumnStyle.HeaderText					= ServerApplication.getInstance().GetResourceString( ENABLED );
				//
				DataGridTextBoxColumn systemNameColumnStyle		= (DataGridTextBoxColumn)viewConnections.TableStyles[dataConnectionsName].GridColumnStyles[1];
				// Limits typing in the grid editor only; values set by code are not limited by
				// this.
				systemNameColumnStyle.TextBox.MaxLength			= SYSTEM_NAME_MAX_LENGTH;
				systemNameColumnStyle.HeaderText				= ServerApplication.getInstance().GetResourceString( SYSTEM_NAME );
				//
				DataGridTextBoxColumn systemIpColumnStyle		= (DataGridTextBoxColumn)viewConnections.TableStyles[dataConnectionsName].GridColumnStyles[2];
				systemIpColumnStyle.TextBox.MaxLength			= SYSTEM_NAME_OR_IP_ADDRESS_MAX_LENGTH;
				systemIpColumnStyle.HeaderText					= ServerApplication.getInstance().GetResourceString( SYSTEM_NAME_OR_IP_ADDRESS );
			}
			catch( Exception e )
			{
				ServerApplication.getInstance().Log( $"Failed to initialize the Connection tab. {e.ToString()}" );
			}
		}

		/// <summary>
		/// Fills the expiration page. The period controls get their range and a first unit
		/// selection before the stored values are assigned, because NumericUpDown rejects a Value
		/// outside Minimum..Maximum; such a rejection lands in the catch below and is only logged.
		/// </summary>
		private void InitializeExpirationsPage()
		{
			faultEventsPeriod.Maximum				= EVENTS_PERIOD_MAXIMUM;
			faultEventsPeriod.Minimum				= 1;
			faultEventsUnit.SelectedIndex			= 0;
			//
			generalEventsPeriod.Maximum				= EVENTS_PERIOD_MAXIMUM;
			generalEventsPeriod.Minimum				= 1;
			generalEventsUnit.SelectedIndex			= 0;
			//
			callEventsPeriod.Maximum				= EVENTS_PERIOD_MAXIMUM;
			callEventsPeriod.Minimum				= 1;
			callEventsUnit.SelectedIndex			= 0;
			//
			overflowFileFolder.Text					= m_defaultDatabaseLocation;
			overflowCriticalSize.Text				= DEFAULT_OVERFLOW_CRITICAL_SIZE.ToString();
			// Controls relative to each event type, must be executed after the default values initialization
			try
			{			
				ExpirationInformation expiration;
				//
				expiration							= LoggingApplicationDatabase.getInstance().GetExpirationInformation( EventGroup.Alarm );
				faultEventsPeriod.Value				= expiration.Period;
				faultEventsUnit.SelectedIndex		= (int)expiration.PeriodUnit;
				faultEventsOverflow.Checked			= expiration.OverflowEnabled;

				expiration							= LoggingApplicationDatabase.getInstance().GetExpirationInformation( EventGroup.General );
				generalEventsPeriod.Value			= expiration.Period;
				generalEventsUnit.SelectedIndex		= (int)expiration.PeriodUnit;
				generalEventsOverflow.Checked		= expiration.OverflowEnabled;

				expiration							= LoggingApplicationDatabase.getInstance().GetExpirationInformation( EventGroup.Voice );
				callEventsPeriod.Value				= expiration.Period;
				callEventsUnit.SelectedIndex		= (int)expiration.PeriodUnit;
				callEventsOverflow.Checked			= expiration.OverflowEnabled;
				//
				overflowFileFolder.Text				= expiration.OverflowFolder;
				overflowCriticalSize.Text			= expiration.CriticalSize.ToString();
				overflowCriticalSize.KeyPress		+= new KeyPressEventHandler( overflowCriticalSize_KeyPress );
			}
			catch( Exception e )
			{
				ServerApplication.getInstance().Log( $"Failed to initialize the Expirations tab. {e.ToString()}" );
			}
		}

		/// <summary>
		/// Reads the three database-page values straight from the singleton. It runs whether or not
		/// the file is valid, so those properties must not require an open database.
		/// </summary>
		private void InitializeDatabasePage()
		{
			databaseFile.Text					= LoggingApplicationDatabase.getInstance().DatabaseFile;
			criticalSize.Text					= LoggingApplicationDatabase.getInstance().DatabaseCriticalSize.ToString();
			maxRecentEvents.Text				= LoggingApplicationDatabase.getInstance().DatabaseMaxRecentEvents.ToString();
		} 
		
		/// <summary>
		/// An empty stored server user name means authentication is off. Checked is set here while
		/// handlers are disabled, so useAuthentication_CheckedChanged does not open the credentials
		/// dialog.
		/// </summary>
		private void InitializeSecurityPage()
		{
			if( LoggingApplicationDatabase.getInstance().getSecurity().GetUserName( UserType.LoggingServer ).Length == 0 )
			{
				useAuthentication.Checked		= false;
			}
			else
			{
				useAuthentication.Checked		= true;
			}
			serverUserNamePassword.Enabled		= useAuthentication.Checked;
			// Shows the stored viewer user name in the read-only box; the password is never loaded
			// into the form.
			userName.Text						= LoggingApplicationDatabase.getInstance().getSecurity().GetUserName( UserType.NetworkController );
		}
		#endregion

		/// <summary>
		/// Returns false when the configured database file does not exist, is read-only, or cannot
		/// be inspected at all. With showPopUp true it shows an ownerless error box flagged as a
		/// service notification.
		/// </summary>
		private bool DatabaseFileValid( bool showPopUp )
		{
			bool valid							= true;
			try
			{
				System.IO.FileInfo databaseFileInfo	= new System.IO.FileInfo( LoggingApplicationDatabase.getInstance().DatabaseFile );
				if( databaseFileInfo.Exists == false )
				{
					valid						= false;
				}
				// Checked even after a missing file is found; an exception thrown here is handled
				// by the same catch and still gives false.
				if( (databaseFileInfo.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly )
				{
					valid						= false;
				}
			}
			catch( Exception )
			{
				valid							= false;
			}
			if( valid == false && showPopUp == true )
			{
				MessageBox.Show(
					null, 
					ServerApplication.getInstance().GetResourceString( DATABASE_NOT_ACCESSIBLE ), 
					Application.ProductName, 
					MessageBoxButtons.OK, 
					MessageBoxIcon.Error, 
					MessageBoxDefaultButton.Button1,
					MessageBoxOptions.ServiceNotification );
			}
			return valid;
		}

		/// <summary>
		/// Returns true when the box has no pending edit. Otherwise it forces the Leave validation:
		/// it calls the handler directly if the box is not focused, or moves focus away if it is.
		/// Because overflowCriticalSize_Leave clears Modified only after it accepts and stores a
		/// value, a still-set Modified flag means the input was rejected.
		/// </summary>
		private bool OverflowCriticalSizeValid()
		{
			bool valid                          = true;
			if( overflowCriticalSize.Modified )
			{
				// To trigger the Leave event of the control
				if( overflowCriticalSize.Focused == false )
				{
					overflowCriticalSize_Leave( this, new System.EventArgs() );
				}
				else
				{
					overflowFileFolder.Focus();
				}
				if( overflowCriticalSize.Modified )
				{
					valid                       = false;
				}
			}
			return valid;
		}

		/// <summary>
		/// Same pattern as OverflowCriticalSizeValid, applied to the database critical size box and
		/// criticalSize_Leave.
		/// </summary>
		private bool DatabaseCriticalSizeValid()
		{
			bool valid                          = true;
			if( criticalSize.Modified )
			{
                // To trigger the Leave event of the control
                if ( criticalSize.Focused == false )
				{
					criticalSize_Leave( this, new System.EventArgs() );
				}
				else
				{
					overflowFileFolder.Focus();
				}
				if( criticalSize.Modified )
				{
					valid                       = false;
				}
			}
			return valid;
		}

		/// <summary>
		/// Same pattern applied to the recent-events box; its upper limit depends on the current
		/// number of connections (see MaxRecentEvents).
		/// </summary>
		private bool MaxRecentEventsValid()
		{
			bool valid							= true;
			if( maxRecentEvents.Modified )
			{
                // To trigger the Leave event of the control
                if ( maxRecentEvents.Focused == false )
				{
					maxRecentEvents_Leave( this, new System.EventArgs() );
				}
				else
				{
					overflowFileFolder.Focus();
				}
				if( maxRecentEvents.Modified )
				{
					valid						= false;
				}
			}
			return valid;
		}

		#region connections table
		/// <summary>
		/// Compares the value against the same column of every other row in the connections table;
		/// the row being edited is skipped by reference. Comparison uses object.Equals, so for
		/// strings it is exact and case-sensitive.
		/// </summary>
		private bool IsConnectionsValueUnique( DataRow currentRow, int columnIndex, object columnValue )
		{
			string connectionsName		= dataConnections.DataSetName;
			bool unique					= true;
			foreach( DataRow row in dataConnections.Tables[connectionsName].Rows )
			{
				if( row.Equals( currentRow ) )
				{
					continue;
				}
				if( row[columnIndex].Equals( columnValue ) )
				{
					unique		= false;
					break;
				}
			}
			return unique;
		}

		/// <summary>
		/// Builds a value that no row yet holds by appending an increasing counter to the column
		/// header text. For example, with header H and column values "H 1" and "H 3", the loop
		/// tries "H 1" (taken), then "H 2", which it returns.
		/// </summary>
		private object GetConnectionsUniqueValue( int columnIndex )
		{
			string connectionsName		= dataConnections.DataSetName;

			// Save all existing values of the given column in the connections table
			System.Collections.ArrayList columnValues	= new System.Collections.ArrayList();
			foreach( DataRow row in dataConnections.Tables[connectionsName].Rows )
			{
				columnValues.Add( row[columnIndex] );
			}

			// Get the column name
			DataGridColumnStyle column		= viewConnections.TableStyles[connectionsName].GridColumnStyles[columnIndex];
			bool searchingValue				= false;
			int suffixIndex					= 1;
			object newValue					= null;
			do
			{
				// The base text is the localized header, so generated values depend on the current
				// language.
				string value				= string.Format( "{0} {1}", column.HeaderText, suffixIndex );
				if( columnValues.Contains( value ) == false )
				{
					searchingValue			= true;
				}
				if( searchingValue == true )
				{
					newValue				= value;
				}
				suffixIndex++;
			}
			while( searchingValue == false );
			return newValue;
		}

		/// <summary>
		/// Pushes pending connection changes to the database. Because the recent-events limit is
		/// shared among systems, it then clamps only the text box: with two systems the limit is
		/// 10000 / 2 = 5000, so "8000" becomes "5000". An empty box is filled with the limit. Parse
		/// failures are caught and logged.
		/// </summary>
		private void UpdateConnectionsData()
		{
			try
			{
				if( dataConnections.HasChanges() )
				{
					LoggingApplicationDatabase.getInstance().UpdateConnections();

					int maxSize		= MaxRecentEvents;
					if( maxRecentEvents.Text.Length == 0 )
					{
						maxRecentEvents.Text	= maxSize.ToString();
						return;
					}
					if( Int32.Parse( maxRecentEvents.Text ) > maxSize )
					{
						maxRecentEvents.Text	= maxSize.ToString();
					}
				}
			}
			catch( Exception e )
			{
				ServerApplication.getInstance().Log( $"Failed to update connections data. {e.ToString()}" );
			}
		}
		#endregion

		#region browser
		/// <summary>
		/// Runs on the STA thread started by browseOverflowFileFolder_Click, where InvokeRequired
		/// is true. Invoke then re-runs this method on the UI thread and blocks the worker until it
		/// returns, so the dialog is actually shown by the UI thread with this form as owner.
		/// </summary>
		private void ShowFolderBrowser()
		{
			if( this.InvokeRequired == true )
			{
				this.Invoke( (MethodInvoker) delegate()
				{ 
					ShowFolderBrowser(); 
				});
				return;
			}
			System.Windows.Forms.FolderBrowserDialog folderBrowser			= new System.Windows.Forms.FolderBrowserDialog();
			folderBrowser.Description			= "Select the folder where the overflow files are stored.";
			// The dialog always starts at the default data folder, not at the folder currently
			// shown in the box.
			folderBrowser.SelectedPath			= m_defaultDatabaseLocation;
			folderBrowser.RootFolder			= System.Environment.SpecialFolder.MyComputer;
			DialogResult result					= folderBrowser.ShowDialog( this );
			if( result == DialogResult.OK )
			{
				// Setting Text raises overflowFileFolder_TextChanged, which stores the new folder.
				overflowFileFolder.Text			= folderBrowser.SelectedPath;
			}
		}
		#endregion

		#region update options

		/// <summary>
		/// The three error helpers format a localized message with the allowed range.
		/// MaxRecentEventsSizeError uses the current per-system limit rather than a constant.
		/// </summary>
		private void OverflowCriticalSizeError()
		{
			MessageBox.Show( 
				this, 
				string.Format( ServerApplication.getInstance().GetResourceString( INVALID_OVERFLOWFILE_VALUES ), 
					MINIMUM_OVERFLOW_CRITICAL_SIZE, MAXIMUM_OVERFLOW_CRITICAL_SIZE ), 
				"Invalid Value", 
				MessageBoxButtons.OK, 
				MessageBoxIcon.Error );
		}

		private void CriticalSizeError()
		{
			MessageBox.Show( 
				this, 
				string.Format( ServerApplication.getInstance().GetResourceString( INVALID_DATABASEFILE_VALUES ), 
					MINIMUM_DB_CRITICAL_SIZE, MAXIMUM_DB_CRITICAL_SIZE ),
				"Invalid Value",
				MessageBoxButtons.OK,
				MessageBoxIcon.Error );
		}

		private void MaxRecentEventsSizeError()
		{
			MessageBox.Show( 
				this, 
				string.Format( ServerApplication.getInstance().GetResourceString( INVALID_MAXRECENTEVENTS_VALUES ), 
					MIN_RECENT_EVENTS, MaxRecentEvents ),
				"Invalid Value",
				MessageBoxButtons.OK,
				MessageBoxIcon.Error );
		}

		private void UpdateUserNamePassword( UserType userType, string userName, string password )
		{
			LoggingApplicationDatabase.getInstance().UpdateUserNamePassword( userType, userName, password );
		}
		#endregion

		#region threading
		/// <summary>
		/// Moving the grid's current cell can throw, for example for a row index past the end. Such
		/// exceptions are logged instead of propagating out of the timer tick.
		/// </summary>
		private void SetCurrentCell( DataGrid grid, DataGridCell cell )
		{
			try
			{
				grid.CurrentCell					= cell;
			}
			catch( System.Exception e )
			{
				ServerApplication.getInstance().Log( e.ToString() );
			}
		}
		#endregion

		#region accessors
		/// <summary>
		/// 10000 shared evenly among the configured system names, using integer division: three
		/// systems give 3333 each. With no systems the whole 10000 is allowed.
		/// </summary>
		private int MaxRecentEvents
		{
			get
			{
				string[] systemNames		= LoggingApplicationDatabase.getInstance().ConnectionsSystemNames;
				int maxSize					= MAX_RECENT_EVENTS;
				if( systemNames.Length > 0 )
				{
					maxSize					= MAX_RECENT_EVENTS / systemNames.Length;
				}
				return maxSize;
			}
		}
		#endregion

		#region events
		/// <summary>
		/// One-shot: the timer disables itself, jumps the current cell away and back so the grid
		/// commits the new row into the table, then saves. With an empty table it targets row 1,
		/// past the end; SetCurrentCell absorbs any error from that.
		/// </summary>
		private void changeCurrentCellTimer_Tick(object sender, System.EventArgs e)
		{
			// Just to avoid losing the ColumnChanged event when the switch between visual editing cell
			if( m_updateHandlersEnabled == false )
			{
				return;
			}
			changeCurrentCellTimer.Enabled = false;
			//
			DataGridCell currentCell		= viewConnections.CurrentCell;
			//			
			if( dataConnections.Tables[dataConnections.DataSetName].Rows.Count == 0 )
			{
				SetCurrentCell( viewConnections, new DataGridCell( dataConnections.Tables[dataConnections.DataSetName].Rows.Count + 1, currentCell.ColumnNumber ) );
			}
			else
			{
				SetCurrentCell( viewConnections, new DataGridCell( 0, 0 ) );
			}
			SetCurrentCell( viewConnections, currentCell );
			//
			UpdateConnectionsData();
		}

		/// <summary>
		/// Fires after a cell value is stored. A row still Detached is a new grid row not yet in
		/// the table. Its name and host are replaced with generated unique values when they
		/// collide, and the timer is started so the grid commits the row. Every change is then
		/// saved through UpdateConnectionsData.
		/// </summary>
		private void OptionsWindow_ColumnChanged(object sender, System.Data.DataColumnChangeEventArgs e)
		{
			if( m_updateHandlersEnabled == false )
			{
				return;
			}
			try
			{
				// EndEdit closes the row edit so the new value is part of the row before the
				// uniqueness checks read it.
				e.Row.EndEdit();
				if( e.Row.RowState == DataRowState.Detached )
				{
					//
					int topIx		= 1;
					if( IsConnectionsValueUnique( e.Row, topIx, e.Row[topIx] ) == false )
					{
						e.Row[topIx] = GetConnectionsUniqueValue( topIx );
					}
					//
					topIx			= 2;
					if( IsConnectionsValueUnique( e.Row, topIx, e.Row[topIx] ) == false )
					{
						e.Row[topIx] = GetConnectionsUniqueValue( topIx );
					}
					//
					changeCurrentCellTimer.Start();
				}
				UpdateConnectionsData();
			}
			catch( Exception ecollection )
			{
				ServerApplication.getInstance().Log( ecollection.ToString() );
			}
		}

		/// <summary>
		/// Deleting a row changes the table, so the deletion is saved at once like any other edit.
		/// </summary>
		private void OptionsWindow_RowDeleted(object sender, System.Data.DataRowChangeEventArgs e)
		{
			if( m_updateHandlersEnabled == false )
			{
				return;
			}
			UpdateConnectionsData();
		}

		/// <summary>
		/// Vets a proposed name or host before the table accepts it; the enabled column is not
		/// checked. Column 1 or 2 is matched through the grid style mapping names, and any other
		/// column leaves columnIndex at int.MinValue, so it is let through.
		/// </summary>
		private void OptionsWindow_ColumnChanging(object sender, System.Data.DataColumnChangeEventArgs e)
		{
			if( m_updateHandlersEnabled == false )
			{
				return;
			}
			string connectionsName			= dataConnections.DataSetName;
			//
			object oldValue					= e.Row[e.Column];
			int columnIndex					= int.MinValue;
			if( e.Column.ColumnName.Equals( viewConnections.TableStyles[connectionsName].GridColumnStyles[1].MappingName ) )
			{
				columnIndex					= 1;
			}
			else if( e.Column.ColumnName.Equals( viewConnections.TableStyles[connectionsName].GridColumnStyles[2].MappingName ) )
			{
				columnIndex					= 2;
			}
			//
			if( columnIndex != int.MinValue )
			{
				DataGridColumnStyle column	= viewConnections.TableStyles[connectionsName].GridColumnStyles[columnIndex];
				// An empty value is refused: the old value is put back after the message box.
				if( string.IsNullOrEmpty( (string)e.ProposedValue ) == true )
				{
					MessageBox.Show( 
						this, 
						string.Format( ServerApplication.getInstance().GetResourceString( ERROR_CONNECTIONS_VALUE_EMPTY ), column.HeaderText ),
						string.Format( ServerApplication.getInstance().GetResourceString( ERROR_CONNECTIONS_UPDATE ), column.HeaderText ),
						MessageBoxButtons.OK,
						MessageBoxIcon.Error );
					e.ProposedValue				= oldValue;
					return;
				}
				// For a duplicate, the old value is restored if it is itself still unique.
				// Otherwise a generated value is used, so the column never ends up with two equal
				// entries.
				if( IsConnectionsValueUnique( e.Row, columnIndex, e.ProposedValue ) == false )
				{
					MessageBox.Show( 
						this, 
						string.Format( ServerApplication.getInstance().GetResourceString( ERROR_CONNECTIONS_VALUE_NOT_UNIQUE ), column.HeaderText ),
						string.Format( ServerApplication.getInstance().GetResourceString( ERROR_CONNECTIONS_UPDATE ), column.HeaderText ),
						MessageBoxButtons.OK,
						MessageBoxIcon.Error );
					if( IsConnectionsValueUnique( e.Row, columnIndex, oldValue ) == true )
					{						
						e.ProposedValue			= oldValue;
						return;
					}					
					e.ProposedValue				= GetConnectionsUniqueValue( columnIndex );
				}
			}
		}
		#endregion

		// Logging expirations
		private void faultEventsPeriod_ValueChanged(object sender, System.EventArgs e)
		{
			if( m_updateHandlersEnabled == false )
			{
				return;
			}
			LoggingApplicationDatabase.getInstance().UpdateExpirationValue( EventGroup.Alarm, ExpirationsAccess.ExpirationColumns.EventPeriod, faultEventsPeriod.Value );
		}

		private void faultEventsPeriod_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if( m_updateHandlersEnabled == false )
			{
				return;
			}
			// Swallows every typed character, so the period can only be changed with the spin
			// buttons or arrow keys; ValueChanged then stores it.
			e.Handled = true;
		}

		private void faultEventsUnit_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if( m_updateHandlersEnabled == false )
			{
				return;
			}
			LoggingApplicationDatabase.getInstance().UpdateExpirationValue( EventGroup.Alarm, ExpirationsAccess.ExpirationColumns.EventPeriodUnit, faultEventsUnit.SelectedIndex );
		}

		private void faultEventsOverflow_CheckedChanged(object sender, System.EventArgs e)
		{
			if( m_updateHandlersEnabled == false )
			{
				return;
			}
			LoggingApplicationDatabase.getInstance().UpdateExpirationValue( EventGroup.Alarm, ExpirationsAccess.ExpirationColumns.EventOverflowFile, faultEventsOverflow.Checked );
		}

		private void generalEventsPeriod_ValueChanged(object sender, System.EventArgs e)
		{
			if( m_updateHandlersEnabled == false )
			{
				return;
			}
			LoggingApplicationDatabase.getInstance().UpdateExpirationValue( EventGroup.General, ExpirationsAccess.ExpirationColumns.EventPeriod, generalEventsPeriod.Value );
		}

		private void generalEventsPeriod_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if( m_updateHandlersEnabled == false )
			{
				return;
			}
			e.Handled = true;
		}

		private void generalEventsUnit_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if( m_updateHandlersEnabled == false )
			{
				return;
			}
			LoggingApplicationDatabase.getInstance().UpdateExpirationValue( EventGroup.General, ExpirationsAccess.ExpirationColumns.EventPeriodUnit, generalEventsUnit.SelectedIndex );
		}

		private void generalEventsOverflow_CheckedChanged(object sender, System.EventArgs e)
		{
			if( m_updateHandlersEnabled == false )
			{
				return;
			}
			LoggingApplicationDatabase.getInstance().UpdateExpirationValue( EventGroup.General, ExpirationsAccess.ExpirationColumns.EventOverflowFile, generalEventsOverflow.Checked );
		}

		private void callEventsPeriod_ValueChanged(object sender, System.EventArgs e)
		{
			if( m_updateHandlersEnabled == false )
			{
				return;
			}
			LoggingApplicationDatabase.getInstance().UpdateExpirationValue( EventGroup.Voice, ExpirationsAccess.ExpirationColumns.EventPeriod, callEventsPeriod.Value );
		}

		private void callEventsPeriod_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if( m_updateHandlersEnabled == false )
			{
				return;
			}
			e.Handled = true;
		}

		private void callEventsUnit_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if( m_updateHandlersEnabled == false )
			{
				return;
			}
			LoggingApplicationDatabase.getInstance().UpdateExpirationValue( EventGroup.Voice, ExpirationsAccess.ExpirationColumns.EventPeriodUnit, callEventsUnit.SelectedIndex );
		}

		private void callEventsOverflow_CheckedChanged(object sender, System.EventArgs e)
		{
			if( m_updateHandlersEnabled == false )
			{
				return;
			}
			LoggingApplicationDatabase.getInstance().UpdateExpirationValue( EventGroup.Voice, ExpirationsAccess.ExpirationColumns.EventOverflowFile, callEventsOverflow.Checked );
		}

		/// <summary>
		/// Stored on every text change, including each keystroke and the value set by the folder
		/// browser.
		/// </summary>
		private void overflowFileFolder_TextChanged(object sender, System.EventArgs e)
		{
			if( m_updateHandlersEnabled == false )
			{
				return;
			}
			LoggingApplicationDatabase.getInstance().UpdateExpirationValue( EventGroup.Server, ExpirationsAccess.ExpirationColumns.OverflowFileFolder, overflowFileFolder.Text );
		}

		/// <summary>
		/// Validates the overflow critical size when focus leaves the box. Empty, non-numeric or
		/// out-of-range (100..5120) input shows an error and leaves Modified set, which
		/// OverflowCriticalSizeValid then reports as invalid. Only an accepted value clears
		/// Modified and is stored.
		/// </summary>
		private void overflowCriticalSize_Leave(object sender, System.EventArgs e)
		{
			if( m_updateHandlersEnabled == false )
			{
				return;
			}
			if( overflowCriticalSize.Text.Length == 0 )
			{
				OverflowCriticalSizeError();
				return;
			}
			int ivalue;
			if( Int32.TryParse( overflowCriticalSize.Text, out ivalue ) == false )
			{
				OverflowCriticalSizeError();
				return;
			}
			if( ivalue < MINIMUM_OVERFLOW_CRITICAL_SIZE || ivalue > MAXIMUM_OVERFLOW_CRITICAL_SIZE )
			{
				OverflowCriticalSizeError();
				return;
			}
			overflowCriticalSize.Modified		= false;
			LoggingApplicationDatabase.getInstance().UpdateExpirationValue( EventGroup.Server, ExpirationsAccess.ExpirationColumns.OverflowFileCriticalSize, ivalue );
		}

		/// <summary>
		/// Tries parsing the text with the new character appended at the end and rejects the key if
		/// that fails. This blocks letters and values beyond Int32, while control keys such as
		/// Backspace always pass.
		/// </summary>
		private void overflowCriticalSize_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if( m_updateHandlersEnabled == false )
			{
				return;
			}
			try
			{
				if( char.IsControl( e.KeyChar ) == false )
				{
					Int32.Parse( overflowCriticalSize.Text + e.KeyChar );
				}
			}
			catch( Exception )
			{
				e.Handled					= true;
			}
		}
		
		/// <summary>
		/// Closing runs three steps in order. First it ends any grid cell edit so ColumnChanging
		/// and ColumnChanged run. Then it validates the numeric boxes and the database file,
		/// cancelling the close on the first failure. Finally it stops the timer and detaches the
		/// table handlers, since the DataSet belongs to the singleton and would otherwise keep
		/// calling into this closed form.
		/// </summary>
		private void OptionsWindow_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			if( m_updateHandlersEnabled == false )
			{
				return;
			}
			if( dataConnections != null && databaseFileFound == true )
			{
				// Manage 'dangling cell edits'
				int colIx							= viewConnections.CurrentCell.ColumnNumber;
				int rowIx							= viewConnections.CurrentCell.RowNumber;
				DataGridColumnStyle col				= viewConnections.TableStyles[dataConnections.DataSetName].GridColumnStyles[colIx];
				// EndEdit with shouldAbort false commits the edited cell rather than discarding
				// it.
				viewConnections.EndEdit( col, rowIx, false );
			}
			// Evaluation short-circuits, so only the first failing check shows its message. The
			// database file check is the only one that runs even when nothing was edited.
			if( OverflowCriticalSizeValid() == false || DatabaseCriticalSizeValid() == false || MaxRecentEventsValid() == false || DatabaseFileValid( true ) == false)
			{
				e.Cancel = true;
				return;
			}
			if( dataConnections != null && databaseFileFound == true )
			{
				changeCurrentCellTimer.Stop();
				dataConnections.Tables[dataConnections.DataSetName].ColumnChanged	-= new DataColumnChangeEventHandler( OptionsWindow_ColumnChanged );
				dataConnections.Tables[dataConnections.DataSetName].ColumnChanging	-= new DataColumnChangeEventHandler( OptionsWindow_ColumnChanging );
				dataConnections.Tables[dataConnections.DataSetName].RowDeleted		-= new DataRowChangeEventHandler( OptionsWindow_RowDeleted );
			}
		}

		/// <summary>
		/// The path is written to the singleton on each keystroke. Whether it points to a usable
		/// file is checked only by DatabaseFileValid when the form closes.
		/// </summary>
		private void databaseFile_TextChanged(object sender, System.EventArgs e)
		{
			if( m_updateHandlersEnabled == false )
			{
				return;
			}
			LoggingApplicationDatabase.getInstance().DatabaseFile						= databaseFile.Text;
		}

		/// <summary>
		/// Same validation as overflowCriticalSize_Leave with the database limits 100..2048; only
		/// an accepted value clears Modified and is stored.
		/// </summary>
		private void criticalSize_Leave(object sender, System.EventArgs e)
		{
			if( m_updateHandlersEnabled == false )
			{
				return;
			}
			if( criticalSize.Text.Length == 0 )
			{
				CriticalSizeError();
				return;
			}
			int ivalue;
			if( Int32.TryParse( criticalSize.Text, out ivalue ) == false )
			{
				CriticalSizeError();
				return;
			}
			if( ivalue < MINIMUM_DB_CRITICAL_SIZE || ivalue > MAXIMUM_DB_CRITICAL_SIZE )
			{
				CriticalSizeError();
				return;
			}			
			criticalSize.Modified				= false;
			LoggingApplicationDatabase.getInstance().DatabaseCriticalSize				= Int32.Parse( criticalSize.Text );
		}

		private void criticalSize_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if( m_updateHandlersEnabled == false )
			{
				return;
			}
			try
			{
				if( char.IsControl( e.KeyChar ) == false )
				{
					Int32.Parse( criticalSize.Text + e.KeyChar );
				}
			}
			catch( Exception )
			{
				e.Handled												= true;
			}
		}

		/// <summary>
		/// The upper bound is recomputed from the current connection count each time, so adding
		/// systems can make a previously valid value fail.
		/// </summary>
		private void maxRecentEvents_Leave(object sender, System.EventArgs e)
		{
			if( m_updateHandlersEnabled == false )
			{
				return;
			}
			if( maxRecentEvents.Text.Length == 0 )
			{
				MaxRecentEventsSizeError();
				return;
			}
			int ivalue;
			if( Int32.TryParse( maxRecentEvents.Text, out ivalue ) == false )
			{
				MaxRecentEventsSizeError();
				return;
			}
			if( ivalue < MIN_RECENT_EVENTS || ivalue > MaxRecentEvents )
			{
				MaxRecentEventsSizeError();
				return;
			}
			maxRecentEvents.Modified			= false;
			LoggingApplicationDatabase.getInstance().DatabaseMaxRecentEvents				= Int32.Parse( maxRecentEvents.Text );
		}

		private void maxRecentEvents_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if( m_updateHandlersEnabled == false )
			{
				return;
			}
			try
			{
				if( char.IsControl( e.KeyChar ) == false )
				{
					Int32.Parse( maxRecentEvents.Text + e.KeyChar );
				}
			}
			catch( Exception )
			{
				e.Handled												= true;
			}
		}

		/// <summary>
		/// Checking the box asks for server credentials. Cancelling unchecks it, which re-enters
		/// this handler with Checked false and clears the stored credentials by writing an empty
		/// name and password. The button that edits the credentials is enabled only while
		/// authentication is on.
		/// </summary>
		private void useAuthentication_CheckedChanged(object sender, System.EventArgs e)
		{
			if( m_updateHandlersEnabled == false )
			{
				return;
			}
			if( useAuthentication.Checked == true )
			{
				UserNamePasswordWindow enterUserNamePassword		= new UserNamePasswordWindow( "Server " );
				if( enterUserNamePassword.ShowDialog( this ) == DialogResult.OK )
				{
					UpdateUserNamePassword( UserType.LoggingServer, enterUserNamePassword.UserName, enterUserNamePassword.Password );
				}
				else
				{
					useAuthentication.Checked	= false;
				}
			}
			else
			{
				UpdateUserNamePassword( UserType.LoggingServer, "", "" );
			}
			serverUserNamePassword.Enabled										= useAuthentication.Checked;
		}

		private void browseOverflowFileFolder_Click(object sender, System.EventArgs e)
		{
			if( m_updateHandlersEnabled == false )
			{
				return;
			}
			// The folder dialog is started from a separate STA thread; ShowFolderBrowser hands the
			// call back to the UI thread.
			Thread t = new Thread(new ThreadStart(ShowFolderBrowser));
			t.SetApartmentState( ApartmentState.STA );
			t.Start();
		}

		private void browseDatabaseFile_Click(object sender, System.EventArgs e)
		{
			if( m_updateHandlersEnabled == false )
			{
				return;
			}
			// Setting databaseFile.Text after OK raises databaseFile_TextChanged, which stores the
			// chosen path.
			System.Windows.Forms.OpenFileDialog dbox							= new System.Windows.Forms.OpenFileDialog();
			dbox.InitialDirectory												= m_defaultDatabaseLocation;
			dbox.RestoreDirectory												= true;
			dbox.Multiselect													= false;
			DialogResult result													= dbox.ShowDialog( this );
			if( result == DialogResult.OK )
			{
				databaseFile.Text												= dbox.FileName;
			}
		}

		/// <summary>
		/// Re-enters the server credentials, prefilled with the stored user name; nothing changes
		/// unless the dialog returns OK.
		/// </summary>
		private void serverUserNamePassword_Click(object sender, System.EventArgs e)
		{
			if( m_updateHandlersEnabled == false )
			{
				return;
			}
			string userName                 = LoggingApplicationDatabase.getInstance().getSecurity().GetUserName( UserType.LoggingServer );
			UserNamePasswordWindow enterUserNamePassword						= new UserNamePasswordWindow( "Server " );
			enterUserNamePassword.UserName										= userName;
			DialogResult result													= enterUserNamePassword.ShowDialog( this );
			if( result == DialogResult.OK )
			{
				UpdateUserNamePassword( UserType.LoggingServer, enterUserNamePassword.UserName, enterUserNamePassword.Password );
			}
		}

		/// <summary>
		/// The viewer name shown in the read-only box is updated only after OK, together with the
		/// stored credentials.
		/// </summary>
		private void viewerUserNamePassword_Click(object sender, System.EventArgs e)
		{
			if( m_updateHandlersEnabled == false )
			{
				return;
			}
			UserNamePasswordWindow enterUserNamePassword						= new UserNamePasswordWindow( "Viewer " );
			enterUserNamePassword.UserName		= userName.Text;
			DialogResult result													= enterUserNamePassword.ShowDialog( this );
			if( result == DialogResult.OK )
			{
				userName.Text													= enterUserNamePassword.UserName;
				UpdateUserNamePassword( UserType.NetworkController, enterUserNamePassword.UserName, enterUserNamePassword.Password );
			}
		}

		/// <summary>
		/// Flushes the selected event groups after a Yes confirmation. Refresh repaints the form
		/// once the message box has closed. With no group checked nothing is flushed and no change
		/// notification is sent. Otherwise the server is told that the database content changed.
		/// </summary>
		private void flushEvents_Click(object sender, System.EventArgs e)
		{
			if( m_updateHandlersEnabled == false )
			{
				return;
			}
			DialogResult result						= MessageBox.Show(
				this, 
				ServerApplication.getInstance().GetResourceString( FLUSH_EVENTS_CONFIRMATION ), 
				Application.ProductName,
				MessageBoxButtons.YesNo,
				MessageBoxIcon.Question,
				MessageBoxDefaultButton.Button1 );
			if( result != DialogResult.Yes )
			{
				return;
			}
			Refresh();
			if( flushFaultEvents.Checked == false && flushGeneralEvents.Checked == false && flushCallEvents.Checked == false )
			{
				return;
			}
			Cursor.Current							= Cursors.WaitCursor;
				LoggingApplicationDatabase.getInstance().FlushEvents( flushFaultEvents.Checked, flushGeneralEvents.Checked, flushCallEvents.Checked );
				ServerApplication.getInstance().DatabaseContentHasChanged();
			Cursor.Current							= Cursors.Default;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

    #region Windows Form Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OptionsWindow));
      this.OKbutton = new System.Windows.Forms.Button();
      this.pageControl = new System.Windows.Forms.TabControl();
      this.connectionsPage = new System.Windows.Forms.TabPage();
      this.viewConnections = new System.Windows.Forms.DataGrid();
      this.databasePage = new System.Windows.Forms.TabPage();
      this.groupFlushEvents = new System.Windows.Forms.GroupBox();
      this.flushEvents = new System.Windows.Forms.Button();
      this.flushCallEvents = new System.Windows.Forms.CheckBox();
      this.flushGeneralEvents = new System.Windows.Forms.CheckBox();
      this.flushFaultEvents = new System.Windows.Forms.CheckBox();
      this.flushDescription = new System.Windows.Forms.Label();
      this.groupRecentEvents = new System.Windows.Forms.GroupBox();
      this.maxRecentEvents = new System.Windows.Forms.TextBox();
      this.maxRecentEventsDescription = new System.Windows.Forms.Label();
      this.groupDatabase = new System.Windows.Forms.GroupBox();
      this.criticalSizeUnityDescription = new System.Windows.Forms.Label();
      this.criticalSize = new System.Windows.Forms.TextBox();
      this.criticalSizeDescription = new System.Windows.Forms.Label();
      this.browseDatabaseFile = new System.Windows.Forms.Button();
      this.databaseFile = new System.Windows.Forms.TextBox();
      this.loggingExpirationPage = new System.Windows.Forms.TabPage();
      this.groupOverflowFile = new System.Windows.Forms.GroupBox();
      this.overflowCriticalSizeUnity = new System.Windows.Forms.Label();
      this.overflowCriticalSize = new System.Windows.Forms.TextBox();
      this.overflowCriticalSizeDescription = new System.Windows.Forms.Label();
      this.browseOverflowFileFolder = new System.Windows.Forms.Button();
      this.overflowFileFolder = new System.Windows.Forms.TextBox();
      this.folderDescription = new System.Windows.Forms.Label();
      this.groupPeriods = new System.Windows.Forms.GroupBox();
      this.callEventsOverflow = new System.Windows.Forms.CheckBox();
      this.callEventsUnit = new System.Windows.Forms.ComboBox();
      this.callEventsPeriod = new System.Windows.Forms.NumericUpDown();
      this.generalEventsUnit = new System.Windows.Forms.ComboBox();
      this.generalEventsOverflow = new System.Windows.Forms.CheckBox();
      this.generalEventsPeriod = new System.Windows.Forms.NumericUpDown();
      this.faultEventsUnit = new System.Windows.Forms.ComboBox();
      this.faultEventsOverflow = new System.Windows.Forms.CheckBox();
      this.faultEventsPeriod = new System.Windows.Forms.NumericUpDown();
      this.callEventsPeriodDescription = new System.Windows.Forms.Label();
      this.generalEventsPeriodDescription = new System.Windows.Forms.Label();
      this.faultEventsPeriodDescription = new System.Windows.Forms.Label();
      this.securityPage = new System.Windows.Forms.TabPage();
      this.groupViewerAuthentication = new System.Windows.Forms.GroupBox();
      this.viewerUserNamePassword = new System.Windows.Forms.Button();
      this.userName = new System.Windows.Forms.TextBox();
      this.userNameDescription = new System.Windows.Forms.Label();
      this.groupServerAuthentication = new System.Windows.Forms.GroupBox();
      this.serverUserNamePassword = new System.Windows.Forms.Button();
      this.useAuthentication = new System.Windows.Forms.CheckBox();
      this.changeCurrentCellTimer = new System.Windows.Forms.Timer(this.components);
      this.WriteInformationLabel = new System.Windows.Forms.Label();
      this.pageControl.SuspendLayout();
      this.connectionsPage.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.viewConnections)).BeginInit();
      this.databasePage.SuspendLayout();
      this.groupFlushEvents.SuspendLayout();
      this.groupRecentEvents.SuspendLayout();
      this.groupDatabase.SuspendLayout();
      this.loggingExpirationPage.SuspendLayout();
      this.groupOverflowFile.SuspendLayout();
      this.groupPeriods.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.callEventsPeriod)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.generalEventsPeriod)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.faultEventsPeriod)).BeginInit();
      this.securityPage.SuspendLayout();
      this.groupViewerAuthentication.SuspendLayout();
      this.groupServerAuthentication.SuspendLayout();
      this.SuspendLayout();
      // 
      // OKbutton
      // 
      this.OKbutton.DialogResult = System.Windows.Forms.DialogResult.OK;
      resources.ApplyResources(this.OKbutton, "OKbutton");
      this.OKbutton.Name = "OKbutton";
      this.OKbutton.UseVisualStyleBackColor = true;
      // 
      // pageControl
      // 
      this.pageControl.Controls.Add(this.connectionsPage);
      this.pageControl.Controls.Add(this.databasePage);
      this.pageControl.Controls.Add(this.loggingExpirationPage);
      this.pageControl.Controls.Add(this.securityPage);
      resources.ApplyResources(this.pageControl, "pageControl");
      this.pageControl.Name = "pageControl";
      this.pageControl.SelectedIndex = 0;
      // 
      // connectionsPage
      // 
      this.connectionsPage.BackColor = System.Drawing.SystemColors.Control;
      this.connectionsPage.Controls.Add(this.viewConnections);
      resources.ApplyResources(this.connectionsPage, "connectionsPage");
      this.connectionsPage.Name = "connectionsPage";
      // 
      // viewConnections
      // 
      resources.ApplyResources(this.viewConnections, "viewConnections");
      this.viewConnections.DataMember = " ";
      this.viewConnections.HeaderForeColor = System.Drawing.SystemColors.ControlText;
      this.viewConnections.Name = "viewConnections";
      // 
      // databasePage
      // 
      this.databasePage.BackColor = System.Drawing.SystemColors.Control;
      this.databasePage.Controls.Add(this.groupFlushEvents);
      this.databasePage.Controls.Add(this.groupRecentEvents);
      this.databasePage.Controls.Add(this.groupDatabase);
      resources.ApplyResources(this.databasePage, "databasePage");
      this.databasePage.Name = "databasePage";
      // 
      // groupFlushEvents
      // 
      this.groupFlushEvents.Controls.Add(this.flushEvents);
      this.groupFlushEvents.Controls.Add(this.flushCallEvents);
      this.groupFlushEvents.Controls.Add(this.flushGeneralEvents);
      this.groupFlushEvents.Controls.Add(this.flushFaultEvents);
      this.groupFlushEvents.Controls.Add(this.flushDescription);
      this.groupFlushEvents.FlatStyle = System.Windows.Forms.FlatStyle.System;
      resources.ApplyResources(this.groupFlushEvents, "groupFlushEvents");
      this.groupFlushEvents.Name = "groupFlushEvents";
      this.groupFlushEvents.TabStop = false;
      // 
      // flushEvents
      // 
      resources.ApplyResources(this.flushEvents, "flushEvents");
      this.flushEvents.Name = "flushEvents";
      this.flushEvents.UseVisualStyleBackColor = true;
      this.flushEvents.Click += new System.EventHandler(this.flushEvents_Click);
      // 
      // flushCallEvents
      // 
      this.flushCallEvents.Checked = true;
      this.flushCallEvents.CheckState = System.Windows.Forms.CheckState.Checked;
      resources.ApplyResources(this.flushCallEvents, "flushCallEvents");
      this.flushCallEvents.Name = "flushCallEvents";
      this.flushCallEvents.UseVisualStyleBackColor = true;
      // 
      // flushGeneralEvents
      // 
      this.flushGeneralEvents.Checked = true;
      this.flushGeneralEvents.CheckState = System.Windows.Forms.CheckState.Checked;
      resources.ApplyResources(this.flushGeneralEvents, "flushGeneralEvents");
      this.flushGeneralEvents.Name = "flushGeneralEvents";
      this.flushGeneralEvents.UseVisualStyleBackColor = true;
      // 
      // flushFaultEvents
      // 
      this.flushFaultEvents.Checked = true;
      this.flushFaultEvents.CheckState = System.Windows.Forms.CheckState.Checked;
      resources.ApplyResources(this.flushFaultEvents, "flushFaultEvents");
      this.flushFaultEvents.Name = "flushFaultEvents";
      this.flushFaultEvents.UseVisualStyleBackColor = true;
      // 
      // flushDescription
      // 
      this.flushDescription.FlatStyle = System.Windows.Forms.FlatStyle.System;
      resources.ApplyResources(this.flushDescription, "flushDescription");
      this.flushDescription.Name = "flushDescription";
      // 
      // groupRecentEvents
      // 
      this.groupRecentEvents.Controls.Add(this.maxRecentEvents);
      this.groupRecentEvents.Controls.Add(this.maxRecentEventsDescription);
      this.groupRecentEvents.FlatStyle = System.Windows.Forms.FlatStyle.System;
      resources.ApplyResources(this.groupRecentEvents, "groupRecentEvents");
      this.groupRecentEvents.Name = "groupRecentEvents";
      this.groupRecentEvents.TabStop = false;
      // 
      // maxRecentEvents
      // 
      resources.ApplyResources(this.maxRecentEvents, "maxRecentEvents");
      this.maxRecentEvents.Name = "maxRecentEvents";
      this.maxRecentEvents.Leave += new System.EventHandler(this.maxRecentEvents_Leave);
      this.maxRecentEvents.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.maxRecentEvents_KeyPress);
      // 
      // maxRecentEventsDescription
      // 
      this.maxRecentEventsDescription.FlatStyle = System.Windows.Forms.FlatStyle.System;
      resources.ApplyResources(this.maxRecentEventsDescription, "maxRecentEventsDescription");
      this.maxRecentEventsDescription.Name = "maxRecentEventsDescription";
      // 
      // groupDatabase
      // 
      this.groupDatabase.Controls.Add(this.criticalSizeUnityDescription);
      this.groupDatabase.Controls.Add(this.criticalSize);
      this.groupDatabase.Controls.Add(this.criticalSizeDescription);
      this.groupDatabase.Controls.Add(this.browseDatabaseFile);
      this.groupDatabase.Controls.Add(this.databaseFile);
      this.groupDatabase.FlatStyle = System.Windows.Forms.FlatStyle.System;
      resources.ApplyResources(this.groupDatabase, "groupDatabase");
      this.groupDatabase.Name = "groupDatabase";
      this.groupDatabase.TabStop = false;
      // 
      // criticalSizeUnityDescription
      // 
      this.criticalSizeUnityDescription.FlatStyle = System.Windows.Forms.FlatStyle.System;
      resources.ApplyResources(this.criticalSizeUnityDescription, "criticalSizeUnityDescription");
      this.criticalSizeUnityDescription.Name = "criticalSizeUnityDescription";
      // 
      // criticalSize
      // 
      resources.ApplyResources(this.criticalSize, "criticalSize");
      this.criticalSize.Name = "criticalSize";
      this.criticalSize.Leave += new System.EventHandler(this.criticalSize_Leave);
      this.criticalSize.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.criticalSize_KeyPress);
      // 
      // criticalSizeDescription
      // 
      this.criticalSizeDescription.FlatStyle = System.Windows.Forms.FlatStyle.System;
      resources.ApplyResources(this.criticalSizeDescription, "criticalSizeDescription");
      this.criticalSizeDescription.Name = "criticalSizeDescription";
      // 
      // browseDatabaseFile
      // 
      resources.ApplyResources(this.browseDatabaseFile, "browseDatabaseFile");
      this.browseDatabaseFile.Name = "browseDatabaseFile";
      this.browseDatabaseFile.UseVisualStyleBackColor = true;
      this.browseDatabaseFile.Click += new System.EventHandler(this.browseDatabaseFile_Click);
      // 
      // databaseFile
      // 
      resources.ApplyResources(this.databaseFile, "databaseFile");
      this.databaseFile.Name = "databaseFile";
      this.databaseFile.TextChanged += new System.EventHandler(this.databaseFile_TextChanged);
      // 
      // loggingExpirationPage
      // 
      this.loggingExpirationPage.Controls.Add(this.groupOverflowFile);
      this.loggingExpirationPage.Controls.Add(this.groupPeriods);
      resources.ApplyResources(this.loggingExpirationPage, "loggingExpirationPage");
      this.loggingExpirationPage.Name = "loggingExpirationPage";
      // 
      // groupOverflowFile
      // 
      this.groupOverflowFile.Controls.Add(this.overflowCriticalSizeUnity);
      this.groupOverflowFile.Controls.Add(this.overflowCriticalSize);
      this.groupOverflowFile.Controls.Add(this.overflowCriticalSizeDescription);
      this.groupOverflowFile.Controls.Add(this.browseOverflowFileFolder);
      this.groupOverflowFile.Controls.Add(this.overflowFileFolder);
      this.groupOverflowFile.Controls.Add(this.folderDescription);
      this.groupOverflowFile.FlatStyle = System.Windows.Forms.FlatStyle.System;
      resources.ApplyResources(this.groupOverflowFile, "groupOverflowFile");
      this.groupOverflowFile.Name = "groupOverflowFile";
      this.groupOverflowFile.TabStop = false;
      // 
      // overflowCriticalSizeUnity
      // 
      resources.ApplyResources(this.overflowCriticalSizeUnity, "overflowCriticalSizeUnity");
      this.overflowCriticalSizeUnity.Name = "overflowCriticalSizeUnity";
      // 
      // overflowCriticalSize
      // 
      resources.ApplyResources(this.overflowCriticalSize, "overflowCriticalSize");
      this.overflowCriticalSize.Name = "overflowCriticalSize";
      this.overflowCriticalSize.Leave += new System.EventHandler(this.overflowCriticalSize_Leave);
      this.overflowCriticalSize.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.overflowCriticalSize_KeyPress);
      // 
      // overflowCriticalSizeDescription
      // 
      this.overflowCriticalSizeDescription.FlatStyle = System.Windows.Forms.FlatStyle.System;
      resources.ApplyResources(this.overflowCriticalSizeDescription, "overflowCriticalSizeDescription");
      this.overflowCriticalSizeDescription.Name = "overflowCriticalSizeDescription";
      // 
      // browseOverflowFileFolder
      // 
      resources.ApplyResources(this.browseOverflowFileFolder, "browseOverflowFileFolder");
      this.browseOverflowFileFolder.Name = "browseOverflowFileFolder";
      this.browseOverflowFileFolder.UseVisualStyleBackColor = true;
      this.browseOverflowFileFolder.Click += new System.EventHandler(this.browseOverflowFileFolder_Click);
      // 
      // overflowFileFolder
      // 
      resources.ApplyResources(this.overflowFileFolder, "overflowFileFolder");
      this.overflowFileFolder.Name = "overflowFileFolder";
      this.overflowFileFolder.TextChanged += new System.EventHandler(this.overflowFileFolder_TextChanged);
      // 
      // folderDescription
      // 
      this.folderDescription.FlatStyle = System.Windows.Forms.FlatStyle.System;
      resources.ApplyResources(this.folderDescription, "folderDescription");
      this.folderDescription.Name = "folderDescription";
      // 
      // groupPeriods
      // 
      this.groupPeriods.Controls.Add(this.callEventsOverflow);
      this.groupPeriods.Controls.Add(this.callEventsUnit);
      this.groupPeriods.Controls.Add(this.callEventsPeriod);
      this.groupPeriods.Controls.Add(this.generalEventsUnit);
      this.groupPeriods.Controls.Add(this.generalEventsOverflow);
      this.groupPeriods.Controls.Add(this.generalEventsPeriod);
      this.groupPeriods.Controls.Add(this.faultEventsUnit);
      this.groupPeriods.Controls.Add(this.faultEventsOverflow);
      this.groupPeriods.Controls.Add(this.faultEventsPeriod);
      this.groupPeriods.Controls.Add(this.callEventsPeriodDescription);
      this.groupPeriods.Controls.Add(this.generalEventsPeriodDescription);
      this.groupPeriods.Controls.Add(this.faultEventsPeriodDescription);
      this.groupPeriods.FlatStyle = System.Windows.Forms.FlatStyle.System;
      resources.ApplyResources(this.groupPeriods, "groupPeriods");
      this.groupPeriods.Name = "groupPeriods";
      this.groupPeriods.TabStop = false;
      // 
      // callEventsOverflow
      // 
      this.callEventsOverflow.Checked = true;
      this.callEventsOverflow.CheckState = System.Windows.Forms.CheckState.Checked;
      resources.ApplyResources(this.callEventsOverflow, "callEventsOverflow");
      this.callEventsOverflow.Name = "callEventsOverflow";
      this.callEventsOverflow.UseVisualStyleBackColor = true;
      this.callEventsOverflow.CheckedChanged += new System.EventHandler(this.callEventsOverflow_CheckedChanged);
      // 
      // callEventsUnit
      // 
      this.callEventsUnit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.callEventsUnit.Items.AddRange(new object[] {
            resources.GetString("callEventsUnit.Items"),
            resources.GetString("callEventsUnit.Items1"),
            resources.GetString("callEventsUnit.Items2"),
            resources.GetString("callEventsUnit.Items3")});
      resources.ApplyResources(this.callEventsUnit, "callEventsUnit");
      this.callEventsUnit.Name = "callEventsUnit";
      this.callEventsUnit.SelectedIndexChanged += new System.EventHandler(this.callEventsUnit_SelectedIndexChanged);
      // 
      // callEventsPeriod
      // 
      resources.ApplyResources(this.callEventsPeriod, "callEventsPeriod");
      this.callEventsPeriod.Name = "callEventsPeriod";
      this.callEventsPeriod.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
      this.callEventsPeriod.ValueChanged += new System.EventHandler(this.callEventsPeriod_ValueChanged);
      this.callEventsPeriod.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.callEventsPeriod_KeyPress);
      // 
      // generalEventsUnit
      // 
      this.generalEventsUnit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.generalEventsUnit.FormattingEnabled = true;
      this.generalEventsUnit.Items.AddRange(new object[] {
            resources.GetString("generalEventsUnit.Items"),
            resources.GetString("generalEventsUnit.Items1"),
            resources.GetString("generalEventsUnit.Items2"),
            resources.GetString("generalEventsUnit.Items3")});
      resources.ApplyResources(this.generalEventsUnit, "generalEventsUnit");
      this.generalEventsUnit.Name = "generalEventsUnit";
      this.generalEventsUnit.SelectedIndexChanged += new System.EventHandler(this.generalEventsUnit_SelectedIndexChanged);
      // 
      // generalEventsOverflow
      // 
      this.generalEventsOverflow.Checked = true;
      this.generalEventsOverflow.CheckState = System.Windows.Forms.CheckState.Checked;
      resources.ApplyResources(this.generalEventsOverflow, "generalEventsOverflow");
      this.generalEventsOverflow.Name = "generalEventsOverflow";
      this.generalEventsOverflow.UseVisualStyleBackColor = true;
      this.generalEventsOverflow.CheckedChanged += new System.EventHandler(this.generalEventsOverflow_CheckedChanged);
      // 
      // generalEventsPeriod
      // 
      resources.ApplyResources(this.generalEventsPeriod, "generalEventsPeriod");
      this.generalEventsPeriod.Name = "generalEventsPeriod";
      this.generalEventsPeriod.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
      this.generalEventsPeriod.ValueChanged += new System.EventHandler(this.generalEventsPeriod_ValueChanged);
      this.generalEventsPeriod.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.generalEventsPeriod_KeyPress);
      // 
      // faultEventsUnit
      // 
      this.faultEventsUnit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.faultEventsUnit.Items.AddRange(new object[] {
            resources.GetString("faultEventsUnit.Items"),
            resources.GetString("faultEventsUnit.Items1"),
            resources.GetString("faultEventsUnit.Items2"),
            resources.GetString("faultEventsUnit.Items3")});
      resources.ApplyResources(this.faultEventsUnit, "faultEventsUnit");
      this.faultEventsUnit.Name = "faultEventsUnit";
      this.faultEventsUnit.SelectedIndexChanged += new System.EventHandler(this.faultEventsUnit_SelectedIndexChanged);
      // 
      // faultEventsOverflow
      // 
      this.faultEventsOverflow.Checked = true;
      this.faultEventsOverflow.CheckState = System.Windows.Forms.CheckState.Checked;
      resources.ApplyResources(this.faultEventsOverflow, "faultEventsOverflow");
      this.faultEventsOverflow.Name = "faultEventsOverflow";
      this.faultEventsOverflow.UseVisualStyleBackColor = true;
      this.faultEventsOverflow.CheckedChanged += new System.EventHandler(this.faultEventsOverflow_CheckedChanged);
      // 
      // faultEventsPeriod
      // 
      resources.ApplyResources(this.faultEventsPeriod, "faultEventsPeriod");
      this.faultEventsPeriod.Name = "faultEventsPeriod";
      this.faultEventsPeriod.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
      this.faultEventsPeriod.ValueChanged += new System.EventHandler(this.faultEventsPeriod_ValueChanged);
      this.faultEventsPeriod.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.faultEventsPeriod_KeyPress);
      // 
      // callEventsPeriodDescription
      // 
      this.callEventsPeriodDescription.FlatStyle = System.Windows.Forms.FlatStyle.System;
      resources.ApplyResources(this.callEventsPeriodDescription, "callEventsPeriodDescription");
      this.callEventsPeriodDescription.Name = "callEventsPeriodDescription";
      // 
      // generalEventsPeriodDescription
      // 
      this.generalEventsPeriodDescription.FlatStyle = System.Windows.Forms.FlatStyle.System;
      resources.ApplyResources(this.generalEventsPeriodDescription, "generalEventsPeriodDescription");
      this.generalEventsPeriodDescription.Name = "generalEventsPeriodDescription";
      // 
      // faultEventsPeriodDescription
      // 
      this.faultEventsPeriodDescription.FlatStyle = System.Windows.Forms.FlatStyle.System;
      resources.ApplyResources(this.faultEventsPeriodDescription, "faultEventsPeriodDescription");
      this.faultEventsPeriodDescription.Name = "faultEventsPeriodDescription";
      // 
      // securityPage
      // 
      this.securityPage.Controls.Add(this.groupViewerAuthentication);
      this.securityPage.Controls.Add(this.groupServerAuthentication);
      resources.ApplyResources(this.securityPage, "securityPage");
      this.securityPage.Name = "securityPage";
      // 
      // groupViewerAuthentication
      // 
      this.groupViewerAuthentication.Controls.Add(this.viewerUserNamePassword);
      this.groupViewerAuthentication.Controls.Add(this.userName);
      this.groupViewerAuthentication.Controls.Add(this.userNameDescription);
      this.groupViewerAuthentication.FlatStyle = System.Windows.Forms.FlatStyle.System;
      resources.ApplyResources(this.groupViewerAuthentication, "groupViewerAuthentication");
      this.groupViewerAuthentication.Name = "groupViewerAuthentication";
      this.groupViewerAuthentication.TabStop = false;
      // 
      // viewerUserNamePassword
      // 
      resources.ApplyResources(this.viewerUserNamePassword, "viewerUserNamePassword");
      this.viewerUserNamePassword.Name = "viewerUserNamePassword";
      this.viewerUserNamePassword.UseVisualStyleBackColor = true;
      this.viewerUserNamePassword.Click += new System.EventHandler(this.viewerUserNamePassword_Click);
      // 
      // userName
      // 
      this.userName.BackColor = System.Drawing.SystemColors.Control;
      resources.ApplyResources(this.userName, "userName");
      this.userName.Name = "userName";
      this.userName.ReadOnly = true;
      // 
      // userNameDescription
      // 
      this.userNameDescription.FlatStyle = System.Windows.Forms.FlatStyle.System;
      resources.ApplyResources(this.userNameDescription, "userNameDescription");
      this.userNameDescription.Name = "userNameDescription";
      // 
      // groupServerAuthentication
      // 
      this.groupServerAuthentication.Controls.Add(this.serverUserNamePassword);
      this.groupServerAuthentication.Controls.Add(this.useAuthentication);
      this.groupServerAuthentication.FlatStyle = System.Windows.Forms.FlatStyle.System;
      resources.ApplyResources(this.groupServerAuthentication, "groupServerAuthentication");
      this.groupServerAuthentication.Name = "groupServerAuthentication";
      this.groupServerAuthentication.TabStop = false;
      // 
      // serverUserNamePassword
      // 
      resources.ApplyResources(this.serverUserNamePassword, "serverUserNamePassword");
      this.serverUserNamePassword.Name = "serverUserNamePassword";
      this.serverUserNamePassword.UseVisualStyleBackColor = true;
      this.serverUserNamePassword.Click += new System.EventHandler(this.serverUserNamePassword_Click);
      // 
      // useAuthentication
      // 
      resources.ApplyResources(this.useAuthentication, "useAuthentication");
      this.useAuthentication.Name = "useAuthentication";
      this.useAuthentication.UseVisualStyleBackColor = true;
      this.useAuthentication.CheckedChanged += new System.EventHandler(this.useAuthentication_CheckedChanged);
      // 
      // changeCurrentCellTimer
      // 
      this.changeCurrentCellTimer.Tick += new System.EventHandler(this.changeCurrentCellTimer_Tick);
      // 
      // WriteInformationLabel
      // 
      this.WriteInformationLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
      resources.ApplyResources(this.WriteInformationLabel, "WriteInformationLabel");
      this.WriteInformationLabel.Name = "WriteInformationLabel";
      // 
      // OptionsWindow
      // 
      this.AcceptButton = this.OKbutton;
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.WriteInformationLabel);
      this.Controls.Add(this.pageControl);
      this.Controls.Add(this.OKbutton);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "OptionsWindow";
      this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OptionsWindow_FormClosing);
      this.pageControl.ResumeLayout(false);
      this.connectionsPage.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.viewConnections)).EndInit();
      this.databasePage.ResumeLayout(false);
      this.groupFlushEvents.ResumeLayout(false);
      this.groupRecentEvents.ResumeLayout(false);
      this.groupRecentEvents.PerformLayout();
      this.groupDatabase.ResumeLayout(false);
      this.groupDatabase.PerformLayout();
      this.loggingExpirationPage.ResumeLayout(false);
      this.groupOverflowFile.ResumeLayout(false);
      this.groupOverflowFile.PerformLayout();
      this.groupPeriods.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.callEventsPeriod)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.generalEventsPeriod)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.faultEventsPeriod)).EndInit();
      this.securityPage.ResumeLayout(false);
      this.groupViewerAuthentication.ResumeLayout(false);
      this.groupViewerAuthentication.PerformLayout();
      this.groupServerAuthentication.ResumeLayout(false);
      this.ResumeLayout(false);

    }
    #endregion

  }
}

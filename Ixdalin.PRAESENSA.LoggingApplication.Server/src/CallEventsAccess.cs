/*
 * Keeps the table of call events in seven columns, keyed on system name, event time and ID. The
 * constructor sets the table name before Initialize so that the generated commands and DataSet use
 * it. It logs a failed initialization, then appends the descending order to the select command.
 * UpdateEvent adds a row to the in-memory DataSet for a CallEvent unless a row with the same key
 * is already there. It returns the new row, or null when nothing was added.
 */
using OleDbSqlite;
using System;
using System.Data;

namespace Ixdalin.PRAESENSA.LoggingApplication.Server
{
    /// <summary>
    /// The call events: the general event columns with the call id after the event type.
    /// </summary>
    class CallEventsAccess : EventsAccess
    {
        /// <summary>
        /// Positions of the values in each row; these must match the order of columns and of the
        /// array added in UpdateEvent.
        /// </summary>
        public enum CallEventColumns
        {
            SystemName          = 0,
            EventType           = 1,
            CallID              = 2,
            EventTime           = 3,
            EventOriginator     = 4,
            ExtraInformation    = 5,
            ID                  = 6
        }

        /// <summary>
        /// The order must match CallEventColumns. The fourth value marks the key columns (System
        /// Name, Event Time, ID) that Rows.Find uses; the fifth allows null, and size 0 means no
        /// size.
        /// </summary>
        private ColumnInformation[] columns = new ColumnInformation[]
        {
            new ColumnInformation( "System Name",       OleDbType.VarWChar,     50,     true,    false ),
            new ColumnInformation( "Event Type",        OleDbType.VarWChar,     80,     false,   false ),
            new ColumnInformation( "CallID",            OleDbType.Integer,       0,     false,   true ),
            new ColumnInformation( "Event Time",        OleDbType.DBTimeStamp,   0,     true,    false ),
            new ColumnInformation( "Event Originator",  OleDbType.VarWChar,     50,     false,   true ),
            new ColumnInformation( "Extra Information", OleDbType.VarWChar,      0,     false,   true ),
            new ColumnInformation( "ID",                OleDbType.Integer,       0,     true,    false )
        };

        public CallEventsAccess( string dataSource, ExpirationInformation expirationInfo )
            : base( "call", expirationInfo )
        {
            // Must come before Initialize, which builds the commands and the DataSet from
            // tableName.
            tableName = "Call Events";

            try
            {
                Initialize( dataSource, columns );
            }
            catch( Exception exception )
            {
                // The failure is only logged; the constructor goes on.
                ServerApplication.getInstance().Log( string.Format( "Failed to initialize the call events. {0}", exception.ToString() ) );
            }

            // Define order by descending modification-date
            selectCommand.CommandText += ORDER_DESCENDING_TEXT;
        }

        public override DataRow UpdateEvent( DiagEvent eventInfo, out bool existingEventChanged )
        {
            CallEvent callEvent = (CallEvent)eventInfo;
            DataRow updatedDataRow = null;
            // Always false here, because call events are only added and never changed.
            existingEventChanged = false;

            // Holding the DataSet lock makes the duplicate check and the Add one step for other
            // code that locks the same DataSet.
            lock( dataSet )
            {
                try
                {
                    // Check if event is already in the dataset to avoid duplication, e.g. when reconnecting
                    object[] keys = GetPrimaryKeyValues( eventInfo );

                    // A repeat of a held event, for example after a reconnect, finds a row;
                    // nothing is added and null is returned.
                    if( dataSet.Tables[ tableName ].Rows.Find( keys ) == null )
                    {
                        // The values follow CallEventColumns order; the event type is stored as
                        // the text returned by TranslateEventItem.Type.
                        updatedDataRow = dataSet.Tables[ tableName ].Rows.Add( new object[]{ callEvent.SystemName,
                                                                                              TranslateEventItem.Type( callEvent.Type ),
                                                                                              callEvent.CallId,
                                                                                              callEvent.Time,
                                                                                              callEvent.Originator,
                                                                                              callEvent.ExtraInformation,
                                                                                              callEvent.Id } );
                    }
                }
                catch( Exception ex )
                {
                    // A failed add is logged and null is returned, the same result as a duplicate.
                    ServerApplication.getInstance().Log( ex.ToString() );
                }
            }
            return updatedDataRow;
        }

        protected override DateTime EventTime( DataRow row )
        {
            return ( DateTime )row[ (int)CallEventColumns.EventTime ];
        }
    }
}

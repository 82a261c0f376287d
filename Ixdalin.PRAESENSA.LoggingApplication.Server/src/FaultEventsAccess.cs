/*
 * Keeps fault events in an in-memory DataSet that mirrors the "Fault Events" database table, where
 * each fault row holds its status, its acknowledge, resolve and reset details, and an Updated
 * flag. UpdateEvent applies incoming fault events while holding a lock on dataSet: it adds or
 * merges the matching row through NewEvent and ChangedEvent, and it writes to the database only
 * when a row was added or changed. A system reports its current faults as a series of Existing
 * events that ends with one ExistingLast event. The first event of that series clears Updated on
 * the system's active rows, each reported fault sets it again, and the ExistingLast step marks the
 * rows still left unflagged as Reset. Only reset faults count as inactive, so only they are
 * written to file, removed, and expired from the database.
 */
using System;
using OleDbSqlite;
using System.Text;
using System.IO;
using System.Data;
using Ixdalin.PRAESENSA.LoggingApplication.Library;

namespace Ixdalin.PRAESENSA.LoggingApplication.Server
{
	class FaultEventsAccess: EventsAccess
	{
        #region Constants

        /// <summary>
        /// Estimated bytes per stored fault row; TableSize multiplies the row count by it.
        /// </summary>
        private const int FAULT_EVENT_RECORD_SIZE       = 345;
        /// <summary>
        /// Passed to CreateSelectCommand when SynchronizeFaultEvents reads a system's rows that
        /// were not flagged again during a report.
        /// </summary>
        private const int SYNCHRONIZE_MAX_NUMBER_OF_EVENTS = 1500;

        #endregion

        /// <summary>
        /// A name of a system should be added to this list after a new faults system is connected.
        /// </summary>
        private System.Collections.ArrayList	synchronizeSystems;

        /// <summary>
        /// Column definitions handed to Initialize. Their order must match FaultEventColumns,
        /// because that enum indexes both this array and the items of every row. System Name, Event
        /// Time and ID are the columns with true as their fourth argument, and they are the three
        /// values that every Rows.Find in this class uses to locate a row.
        /// </summary>
        private ColumnInformation[] columns =
        {
            new ColumnInformation( "System Name",                       OleDbType.VarWChar,     50,     true,   false ),
            new ColumnInformation( "Status",                            OleDbType.VarWChar,     50,     false,  false ),
            new ColumnInformation( "Event Type",                        OleDbType.VarWChar,     100,    false,  false ),
            new ColumnInformation( "Event Time",                        OleDbType.DBTimeStamp,  0,      true,   false ),
            new ColumnInformation( "Event Originator",                  OleDbType.VarWChar,     50,     false,  true  ),
            new ColumnInformation( "Acknowledge Time",                  OleDbType.DBTimeStamp,  0,      false,  true  ),
            new ColumnInformation( "Acknowledge Originator",            OleDbType.VarWChar,     50,     false,  true  ),
            new ColumnInformation( "Resolve Time",                      OleDbType.DBTimeStamp,  0,      false,  true  ),
            new ColumnInformation( "Resolve Originator",                OleDbType.VarWChar,     50,     false,  true  ),
            new ColumnInformation( "Reset Time",                        OleDbType.DBTimeStamp,  0,      false,  true  ),
            new ColumnInformation( "Reset Originator",                  OleDbType.VarWChar,     50,     false,  true  ),
            new ColumnInformation( "Extra Information",                 OleDbType.VarWChar,     0,      false,  true  ),
            new ColumnInformation( "ID",                                OleDbType.Integer,      0,      true,   false ),
            new ColumnInformation( "Updated",                           OleDbType.Boolean,      2,      false,  true  )
        };

        public FaultEventsAccess( string dataSource, ExpirationInformation expirationInfo )
            :base( "fault", expirationInfo )
        {
            // The table name is set before Initialize, which works on it.
            tableName = "Fault Events";

            synchronizeSystems = new System.Collections.ArrayList();
            try
            {
                // A failing Initialize is only logged, so construction still finishes and the
                // error shows only in the log.
                Initialize( dataSource, columns );
            }
            catch (Exception exception)
            {
                ServerApplication.getInstance().Log(string.Format("Failed to initialize the fault events. {0}", exception.ToString()));
            }

            // Descending order is appended after Initialize so the shared select returns the
            // newest rows first. GetExpiredEvents replaces this exact text with ascending order,
            // and other queries insert their WHERE clause before ORDER_BY_TEXT.
            selectCommand.CommandText += ORDER_DESCENDING_TEXT;
        }

        /// <summary>
        /// Column positions in the order of columns. Each value serves as an index into columns,
        /// into DataRow items and into ItemArray copies, so the entries must not be reordered
        /// without also reordering columns.
        /// </summary>
        public enum FaultEventColumns
        {
            SystemName = 0,
            Status,
            Type,
            Time,
            Originator,
            AcknowledgeTime,
            AcknowledgeOriginator,
            ResolveTime,
            ResolveOriginator,
            ResetTime,
            ResetOriginator,
            ExtraInformation,
            ID,
            Updated,
        }

		#region EventsAccess Members

		/// <summary>
		/// Applies one fault event to dataSet and returns the affected row, or null when nothing
		/// was added or changed. existingEventChanged is true only when ChangedEvent altered a row
		/// that already existed. The database write happens after the dataSet lock is released, and
		/// its failures are logged, not thrown.
		/// </summary>
		public override DataRow UpdateEvent(DiagEvent eventInfo, out bool existingEventChanged)
		{
			// The cast throws InvalidCastException if eventInfo is not a FaultEvent.
			FaultEvent faultEvent = (FaultEvent)eventInfo;
			DataRow		row = null;
            existingEventChanged = false;

			lock( dataSet )
			{
				switch( faultEvent.Action )
				{
					case EventAction.New:
                        row = NewEvent( faultEvent, out existingEventChanged );
						break;

                    // An Existing event is part of a system's report of its current faults. Only
                    // the first event of a report prepares synchronization; later ones find the
                    // system already listed.
                    case EventAction.Existing:
                        PrepareSynchronization(eventInfo.SystemName);
                        row = NewEvent(faultEvent, out existingEventChanged);
                        break;

                    // ExistingLast closes the report and may carry one last fault. A NoFaults type
                    // carries none, so no row is added, and synchronization alone resets the
                    // system's active faults that were not reported.
                    case EventAction.ExistingLast:
                        PrepareSynchronization(eventInfo.SystemName);
                        if (EventType.NoFaults != eventInfo.Type)
                        {
                            row = NewEvent(faultEvent, out existingEventChanged);
                        }
                        Synchronize(eventInfo.SystemName);
                        break;

                    // Acknowledged, Resolved, Reset, Updated and Removed all go through
                    // ChangedEvent, which adds the fault as a new row when no row with its key
                    // exists.
                    case EventAction.Acknowledged:
                        row = ChangedEvent( faultEvent, null, out existingEventChanged );
						break;
					case EventAction.Resolved:
                        row = ChangedEvent( faultEvent, null, out existingEventChanged );
						break;

                    case EventAction.Reset:
                        row = ChangedEvent( faultEvent, null, out existingEventChanged );
						break;

                    case EventAction.Updated:
                        row = ChangedEvent( faultEvent, null, out existingEventChanged );
                        break;

                    case EventAction.Removed:
                        row = ChangedEvent( faultEvent, null, out existingEventChanged );
                        break;
                }
			}

			try
			{
				// A null row means nothing changed, so the database write is skipped.
				if( row != null )
				{
					UpdateData();
				}
			}
			catch( Exception ex )
			{
				ServerApplication.getInstance().Log( ex.ToString() );
			}

			return row;
		}

        /// <summary>
        /// Approximates storage size as the row count times FAULT_EVENT_RECORD_SIZE; for example,
        /// 2,000 rows give 690,000. The count runs on a separate connection built from the shared
        /// connection string, which is opened and closed here.
        /// </summary>
        public override int     TableSize
        {
            get
            {
                string                  countCommand    = string.Format( "SELECT COUNT(*) FROM [{0}]", tableName );
                OleDbConnection         conn            = new OleDbConnection( connection.ConnectionString );
                OleDbCommand            command         = new OleDbCommand( countCommand, conn );

                conn.Open();
                int selectCount = (int)command.ExecuteScalar();
                conn.Close();

                return selectCount * FAULT_EVENT_RECORD_SIZE;
            }
        }

        /// <summary>
        /// Runs the stale-fault check only for a system that PrepareSynchronization registered,
        /// then removes it so that the next report starts a fresh preparation. For a name that is
        /// not in the list, nothing happens.
        /// </summary>
        public override void Synchronize(string systemName)
        {
            if (synchronizeSystems.Contains(systemName))
            {
                lock (dataSet)
                {
                    SynchronizeFaultEvents(systemName);
                }

                synchronizeSystems.Remove(systemName);
            }
        }
        #endregion

        /// <summary>
        /// For each listed system, loads that system's rows whose status is not Reset from the
        /// database and merges them into dataSet, so active faults are in memory before events
        /// arrive. Any exception, including one from the base Initialize, is logged and stops the
        /// loading of the remaining systems.
        /// </summary>
        public override void		Initialize( string[] systems )
		{
            try
            {
                base.Initialize(systems);

                lock (dataSet)
                {
                    for (int i = 0; i < systems.Length; ++i)
                    {
                        DataSet dataSubSet = new DataSet(tableName);
                        OleDbCommand columnCommand = CreateSelectCommand();
                        StringBuilder select = new StringBuilder(columnCommand.CommandText);
                        int pos = select.ToString().IndexOf(ORDER_BY_TEXT);
                        // Inserts a WHERE clause just before ORDER_BY_TEXT. Single quotes in the
                        // system name are doubled, so a name A'B becomes A''B inside the SQL
                        // literal.
                        string expStr = string.Format(" WHERE ([{0}] = '{1}') AND ([{2}] <> '{3}')", columns[(int)FaultEventColumns.SystemName].Name, systems[i].Replace("'", "''"), columns[(int)FaultEventColumns.Status].Name, TranslateEventItem.Status(EventState.Reset));
                        select = select.Insert(pos, expStr);

                        columnCommand.CommandText = select.ToString();

                        // Fill all unresolved faults from database.
                        lock (dataAdapter)
                        {
                            // The shared adapter's select is swapped while its lock is held and
                            // restored right after, because other methods fill through the same
                            // adapter using selectCommand.
                            dataAdapter.SelectCommand = columnCommand;
                            dataAdapter.Fill(dataSubSet, tableName);
                            dataSet.Merge(dataSubSet);

                            dataAdapter.SelectCommand = selectCommand;
                        }

                        dataSubSet.Dispose();
                        GC.Collect();
                    }
                }
            }
            catch (Exception exception)
            {
                ServerApplication.getInstance().Log(exception.ToString());
            }
        }

        /// <summary>
        /// Writes only rows that are no longer active (status Reset) to file; for an active row it
        /// writes nothing and returns false.
        /// </summary>
        protected override bool WriteToFile(DataRow row, StreamWriter streamWriter)
        {
            bool success = false;
            if (!IsActive(row))
            {
                success = base.WriteToFile(row, streamWriter);
            }
            return success;
        }

        /// <summary>
        /// Calls Delete on every reset row of the given set and leaves active rows untouched.
        /// </summary>
        protected override void RemoveEvents(DataSet events)
        {
            string resetText = TranslateEventItem.Status(EventState.Reset);
            foreach (DataRow row in events.Tables[tableName].Rows)
            {
                if (!IsActive(row))
                {
                    row.Delete();
                }
            }
        }

        /// <summary>
        /// A row is active unless its Status text equals the translated Reset status, so
        /// Acknowledged and Resolved rows still count as active. Because stored text is compared,
        /// only rows written with the same TranslateEventItem.Status output match.
        /// </summary>
        protected override bool IsActive(DataRow row)
        {
            bool isActive = true;

            string resetText = TranslateEventItem.Status(EventState.Reset);
            if ((string)row[(int)FaultEventColumns.Status] == resetText)
            {
                isActive = false;
            }

            return isActive;
        }

        protected override DateTime EventTime(DataRow row)
        {
            return (DateTime)row[(int)FaultEventColumns.Time];
        }

        /// <summary>
        /// Deletes, in a single statement, the reset rows whose event time is at or before
        /// lastEventTime, then passes expiredEvents to the base UpdateData if it holds any rows.
        /// </summary>
        protected override void BatchDeleteEventsFromDB(DateTime lastEventTime, DataSet expiredEvents)
        {
            // The date literal is built as month/day/year with a 24-hour invariant time, in the form
            // the database expects. Only reset rows up to lastEventTime are deleted.
            OleDbCommand batchDeleteCommand = new OleDbCommand(string.Format("DELETE FROM [{0}] WHERE ([{1}] <= #{2}/{3}/{4} {5}#) AND ([{6}] = '{7}')", tableName, columns[(int)FaultEventColumns.Time].Name, lastEventTime.Month.ToString(), lastEventTime.Day.ToString(), lastEventTime.Year.ToString(), lastEventTime.ToString("HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture), columns[(int)FaultEventColumns.Status].Name, TranslateEventItem.Status(EventState.Reset)), connection);

            lock (dataAdapter)
            {
                connection.Open();
                batchDeleteCommand.ExecuteNonQuery();
                connection.Close();
                // AcceptChanges commits the pending row states of expiredEvents, so its rows count
                // as unchanged from here on.
                expiredEvents.AcceptChanges();

                int rowCount = expiredEvents.Tables[tableName].Rows.Count;

                if (rowCount > 0)
                {
                    DataRowCollection expiredRows = expiredEvents.Tables[tableName].Rows;
                    DataSet temp = new DataSet();
                    temp.Tables.Add(tableName);

                    for (int i = 0; i < rowCount; ++i)
                    {
                        temp.Tables[tableName].Rows.Add(expiredRows[i]);
                    }

                    base.UpdateData(expiredEvents);
                }
            }
        }

        /// <summary>
        /// Reads the oldest reset rows whose event time is before midnight at the start of
        /// dateTime's day. The time of day in dateTime is dropped, so rows from that day itself are
        /// kept.
        /// </summary>
        protected override DataSet GetExpiredEvents(DateTime dateTime)
        {
            DataSet expiredEvents = new DataSet();
            OleDbCommand expiredCommand = new OleDbCommand();
            expiredCommand.Connection = connection;

            StringBuilder select = new StringBuilder(selectCommand.CommandText);
            // The row limit of the shared select is replaced by REMOVE_EXPIRED_EVENTS_NUMBER, so
            // one call returns at most that many rows.
            string removeExpiredSelectString = SELECT_TOP.Replace(SELECT_TOP_MAXIMUM_NUMBER.ToString(), REMOVE_EXPIRED_EVENTS_NUMBER.ToString());
            select = select.Replace(SELECT_TOP, removeExpiredSelectString);
            // Ascending order puts the oldest rows first.
            select = select.Replace(ORDER_DESCENDING_TEXT, ORDER_ASCENDING_TEXT);
            int insertPos = select.ToString().IndexOf(ORDER_BY_TEXT);

            string expStr = string.Format(" WHERE ([{0}] < #{1}/{2}/{3} 00:00:00#) AND ([{4}] = '{5}')", columns[(int)FaultEventColumns.Time].Name, dateTime.Month.ToString(), dateTime.Day.ToString(), dateTime.Year.ToString(), columns[(int)FaultEventColumns.Status].Name, TranslateEventItem.Status(EventState.Reset));
            select = select.Insert(insertPos, expStr);

            expiredCommand.CommandText = select.ToString();
            expiredEvents.Clear();
            lock (dataAdapter)
            {
                dataAdapter.SelectCommand = expiredCommand;
                dataAdapter.Fill(expiredEvents, tableName);

                // Set the select command back for it is needed for getting events from file.
                dataAdapter.SelectCommand = selectCommand;
            }

            return expiredEvents;
        }

        /// <summary>
        /// Turns DateTime.MinValue, meaning the time is not set, into null. NewEvent then passes
        /// null for that column, and ChangedEvent keeps the stored time. ResolveTime and ResetTime
        /// below follow the same rule.
        /// </summary>
        private object AcknowledgeTime(FaultEvent faultEvent)
		{
			object acknowledgeTime = null;
			if( faultEvent.AcknowledgeTime != DateTime.MinValue )
			{
				acknowledgeTime = faultEvent.AcknowledgeTime;
			}
			return acknowledgeTime;
		}

		private object ResolveTime(FaultEvent faultEvent)
		{
			object			resolveTime = null;
			if( faultEvent.ResolveTime != DateTime.MinValue )
			{
				resolveTime = faultEvent.ResolveTime;
			}
			return resolveTime;
		}

		private object ResetTime(FaultEvent faultEvent)
		{
			object			resetTime = null;
			if( faultEvent.ResetTime != DateTime.MinValue )
			{
				resetTime = faultEvent.ResetTime;
			}
			return resetTime;
		}

        /// <summary>
        /// Adds the fault as a new row with Updated set to true, or passes an existing row with the
        /// same key to ChangedEvent. Exceptions are only logged.
        /// </summary>
        private DataRow     NewEvent( FaultEvent faultEvent, out bool existingEventChanged )
        {
            existingEventChanged = false;
            DataRow row = null;

            try
            {
                object[]	primaryKeyValues = GetPrimaryKeyValues( faultEvent );
                row = dataSet.Tables[tableName].Rows.Find( primaryKeyValues );
                if( row == null )
                {
                    row = dataSet.Tables[tableName].Rows.Add( new object[]
                    { 
                        faultEvent.SystemName,
                        TranslateEventItem.Status( faultEvent.Status ),
                        TranslateEventItem.Type( faultEvent.Type ),                 
                        faultEvent.Time,
                        faultEvent.Originator,
					    AcknowledgeTime( faultEvent ),
                        faultEvent.AcknowledgeOriginator,
					    ResolveTime( faultEvent ),
                        faultEvent.ResolveOriginator,
					    ResetTime( faultEvent ),
                        faultEvent.ResetOriginator,
                        faultEvent.ExtraInformation,
                        faultEvent.Id,
                        true
                    } );
                }
                else
                {
                    row = ChangedEvent( faultEvent, row, out existingEventChanged);
                }
            }
            catch( Exception exception )
            {
                ServerApplication.getInstance().Log( exception.ToString() );
            }

            return row;
        }

        /// <summary>
        /// Merges the event's values into its row, found by key when rowToChange is null. Returns
        /// the row if any value changed, or null if none did. Updated is set to true in both cases,
        /// which marks the fault as still reported during synchronization. When no row exists and
        /// none was passed in, the event is added through NewEvent instead.
        /// </summary>
        private DataRow ChangedEvent( FaultEvent faultEvent, DataRow rowToChange, out bool existingEventChanged )
        {
            DataRow row = rowToChange;

            existingEventChanged = false;
            if( row == null )
            {
                object[]		primaryKeyValues = GetPrimaryKeyValues( faultEvent );
                row = dataSet.Tables[tableName].Rows.Find( primaryKeyValues );
            }

            if( row != null )
            {
                bool        changed = false;
                // ItemArray returns a copy, so the changes are collected in oldValues and written
                // back in a single assignment at the end.
                object[]	oldValues = row.ItemArray;
                object		value;

                // A null time means not set, so the stored acknowledge time is left alone.
                object acknowledgeTime = AcknowledgeTime(faultEvent);
                value = acknowledgeTime;
                if( value != null && !value.Equals( oldValues[(int)FaultEventColumns.AcknowledgeTime] ) )
                {
                    changed = true;
                    oldValues[(int)FaultEventColumns.AcknowledgeTime] = value;
                }

                value = faultEvent.AcknowledgeOriginator;
                if( !value.Equals( oldValues[(int)FaultEventColumns.AcknowledgeOriginator] ) )
                {
                    changed = true;
                    oldValues[(int)FaultEventColumns.AcknowledgeOriginator] = faultEvent.AcknowledgeOriginator;
                }

                // Resolve time is taken only when the status is Resolved or Reset and the time is
                // set. For example, an Acknowledged event that carries a resolve time leaves the
                // stored one unchanged. The >= test relies on the order of the EventState values.
                if( faultEvent.Status >= EventState.Resolved )
                {
                    object		resolveTime = ResolveTime( faultEvent );
                    value = resolveTime;
                    if( value != null )
                    {
                        if( faultEvent.Status == EventState.Resolved || faultEvent.Status == EventState.Reset )
                        {
                            if( !value.Equals( oldValues[(int)FaultEventColumns.ResolveTime] ) )
                            {
                                changed = true;
                                oldValues[(int)FaultEventColumns.ResolveTime] = value;
                            }
                        }
                    }
                }

                value = faultEvent.ResolveOriginator;
				// Resolve originator is likewise taken only from Resolved status onward.
				if( faultEvent.Status >= EventState.Resolved && !value.Equals( oldValues[(int)FaultEventColumns.ResolveOriginator] ) )
				{
					changed = true;
					oldValues[(int)FaultEventColumns.ResolveOriginator] = faultEvent.ResolveOriginator;
				}

                object resetTime = ResetTime(faultEvent);
                value = resetTime;
                if (value != null && !value.Equals(oldValues[(int)FaultEventColumns.ResetTime]))
                {
                    changed = true;
                    oldValues[(int)FaultEventColumns.ResetTime] = value;
                }

                value = faultEvent.ResetOriginator;
                if (!value.Equals(oldValues[(int)FaultEventColumns.ResetOriginator]))
                {
                    changed = true;
                    oldValues[(int)FaultEventColumns.ResetOriginator] = faultEvent.ResetOriginator;
                }

                // Status is compared as translated text, because that is what the Status column
                // holds.
                value = TranslateEventItem.Status( faultEvent.Status );
				if( !value.Equals( oldValues[(int)FaultEventColumns.Status] ) )
				{
					changed = true;
					oldValues[(int)FaultEventColumns.Status] = value;
				}

                value = faultEvent.ExtraInformation;
                if (!value.Equals(oldValues[(int)FaultEventColumns.ExtraInformation]))
                {
                    changed = true;
                    oldValues[(int)FaultEventColumns.ExtraInformation] = value;
                }

				if( changed )
				{
                    oldValues[(int)FaultEventColumns.Updated] = true;
                    row.ItemArray = oldValues;

                    existingEventChanged = true;
				}
                else
                {
                    // An unchanged row still gets Updated set, so the stale check in
                    // SynchronizeFaultEvents does not reset it. Returning null tells UpdateEvent
                    // to skip the database write.
                    row[(int)FaultEventColumns.Updated] = true;

                    //indicates no change to the row.
                    row = null;
                }

            }
            else if (rowToChange == null)
            {
                row = NewEvent(faultEvent, out existingEventChanged);
            }

            return row;
        }

        /// <summary>
        /// Reset the update values of active fault events in the dataSet.
        /// </summary>
        /// <param name="systemName">Fault System Name.</param>
        private void ResetUpdateValuesOfActiveFaultEvents(string systemName)
        {
            // Selects this system's rows that are not in Reset status from the database, then
            // clears Updated on the matching rows of dataSet. Only the in-memory rows change here;
            // the database receives the cleared flags when SynchronizeFaultEvents first writes
            // dataSet.
            OleDbCommand columnCommand = CreateSelectCommand();
            StringBuilder select = new StringBuilder(columnCommand.CommandText);
            int pos = select.ToString().IndexOf(ORDER_BY_TEXT);
            string expStr = string.Format(" WHERE ([{0}] = '{1}') AND ([{2}] <> '{3}')", columns[(int)FaultEventColumns.SystemName].Name, systemName.Replace("'", "''"), columns[(int)FaultEventColumns.Status].Name, TranslateEventItem.Status(EventState.Reset));
            select = select.Insert(pos, expStr);

            columnCommand.CommandText = select.ToString();

            // Fill all unresolved faults from database.
            DataSet activeFaultCopy = null;
            lock (dataAdapter)
            {
                dataAdapter.SelectCommand = columnCommand;
                activeFaultCopy = GetDataCopy();

                dataAdapter.SelectCommand = selectCommand;
            }

            int rowCount = activeFaultCopy.Tables[tableName].Rows.Count;
            for (int i = 0; i < rowCount; ++i)
            {
                DataRow row = activeFaultCopy.Tables[tableName].Rows[i];
                // Rows are matched by System Name, Event Time and ID.
                DataRow updatedRow = dataSet.Tables[tableName].Rows.Find(new object[] { row[(int)FaultEventColumns.SystemName], row[(int)FaultEventColumns.Time], row[(int)FaultEventColumns.ID] });
                if (updatedRow != null)
                {
                    updatedRow[(int)FaultEventColumns.Updated] = false;
                }
            }
        }

        /// <summary>
        /// Synchronize the fault events for a fault system with the ones in the database if there is any difference.
        /// </summary>
        /// <param name="systemName">Fault System Name.</param>
        private void SynchronizeFaultEvents(string systemName)
        {
            synchronized = true;

            lock (dataAdapter)
            {
                // Writes dataSet first, so that before the query runs, the database holds the
                // Updated flags cleared during preparation and set again by each reported fault.
                dataAdapter.Update( dataSet, tableName );
            }

            // Builds a query for this system's rows still stored with Updated = 0, meaning faults
            // that were active at preparation but not reported since.
            // SYNCHRONIZE_MAX_NUMBER_OF_EVENTS is passed to CreateSelectCommand for this query.
            OleDbCommand columnCommand = CreateSelectCommand(SYNCHRONIZE_MAX_NUMBER_OF_EVENTS);
            StringBuilder select = new StringBuilder(columnCommand.CommandText);
            int pos = select.ToString().IndexOf(ORDER_BY_TEXT);
            string expStr = string.Format(" WHERE ([{0}] = '{1}') AND ([{2}] = 0)", columns[(int)FaultEventColumns.SystemName].Name, systemName.Replace("'", "''"), columns[(int)FaultEventColumns.Updated].Name);
            select = select.Insert(pos, expStr);

            columnCommand.CommandText = select.ToString();

            DataSet eventCopy = null;
            lock (dataAdapter)
            {
                dataAdapter.SelectCommand = columnCommand;
                eventCopy = GetDataCopy();
                
                dataAdapter.SelectCommand = selectCommand;
            }

            int rowCount = eventCopy.Tables[tableName].Rows.Count;

            string resetText = TranslateEventItem.Status(EventState.Reset);
            lock (dataSet)
            {
                for (int i = 0; i < rowCount; ++i)
                {
                    DataRow row = eventCopy.Tables[tableName].Rows[i];
                    DataRow updatedRow = dataSet.Tables[tableName].Rows.Find(new object[] { row[(int)FaultEventColumns.SystemName], row[(int)FaultEventColumns.Time], row[(int)FaultEventColumns.ID] });
                    if (updatedRow != null)
                    {
                        // Each such fault is set to Reset and flagged as updated, and EventChange
                        // is told about it. For example, if faults A, B and C were active and the
                        // report named only A and C, then B is reset here.
                        updatedRow[(int)FaultEventColumns.Status] = resetText;
                        updatedRow[(int)FaultEventColumns.Updated] = true;

                        LoggingApplicationServerArray.getInstance().EventChange(updatedRow, (int)UpdateAction.Element, EventGroup.Fault);
                    }
                }
            }

            try
            {
                lock (dataAdapter)
                {
                    // This second write stores those resets; a failure is only logged.
                    dataAdapter.Update(dataSet, tableName);
                }
            }
            catch (Exception exception)
            {
                ServerApplication.getInstance().Log( exception.ToString() );
            }
        }

        /// <summary>
        /// Prepare for synchronization of the fault events with database.
        /// Prepare: 1. Set the Updated values of active faults in the dataset to false.
        ///          2. The system is added to the list and synchronize the events after the last event from the system is processed.
        /// </summary>
        /// <param name="systemName">Fault System Name.</param>
        private void PrepareSynchronization(string systemName)
        {
            // Only the first Existing event of a report prepares synchronization. Later events for
            // the same system change nothing until Synchronize removes the system from the list.
            if (!synchronizeSystems.Contains(systemName))
            {
                ResetUpdateValuesOfActiveFaultEvents(systemName);

                synchronizeSystems.Add(systemName);
            }
        }
    }
}

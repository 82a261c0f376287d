/*
 * Gives general events unique IDs that count down from -1 toward Int32.MinValue. At construction
 * it reads the lowest ID already stored, which is the last one issued, and getNextUniqueId
 * continues from there.
 */
using Ixdalin.PRAESENSA.LoggingApplication.Library;
using System;
using System.Data;
using OleDbSqlite;
using System.Text;

namespace Ixdalin.PRAESENSA.LoggingApplication.Server
{
	class GeneralEventsAccess: EventsAccess
	{
        #region Constants

        private int latestUniqueId;
        private const int minUid = Int32.MinValue;
        private const int maxUid = -1;


        #endregion

        public GeneralEventsAccess( string dataSource, ExpirationInformation expirationInfo )
			:base( "general", expirationInfo )
		{
			tableName = "General Events";

			try
			{
				Initialize( dataSource );
                // If Initialize or this lookup throws, latestUniqueId stays 0, so the first
                // getNextUniqueId returns -1.
                latestUniqueId = getLatestUniqueId();
            }
			catch( Exception exception )
			{
				ServerApplication.getInstance().Log( string.Format( "Failed to initialize the general events. {0}", exception.ToString() ) );
			}
		}

        protected int getLatestUniqueId()
        {
            OleDbCommand selectCommand;
            selectCommand = CreateSelectCommand();
            StringBuilder select = new StringBuilder(selectCommand.CommandText);
            select.Replace(ORDER_DESCENDING_TEXT, " ");
            // Selects the row holding the smallest value of the column at tableDef[5], which is
            // the most recently issued ID because IDs count down.
            String appendable = string.Format("WHERE {0} = (SELECT MIN( [{0}]) FROM [{1}] );", tableDef[5].Name, tableName);
            select.Append(appendable);

            selectCommand.CommandText = select.ToString();
            ServerApplication.getInstance().Log("SQL command = " + select.ToString());
            DataSet lastEvent = null;
            lock (dataAdapter)
            {
                dataAdapter.SelectCommand = selectCommand;
                lastEvent = GetDataCopy();
                dataAdapter.SelectCommand = this.selectCommand;
            }
            ServerApplication.getInstance().Log("Received = " + lastEvent.ToString());
            int id = maxUid;
            if (lastEvent != null)
            {
                // The ID is read from item 5 of the first returned row.
                id = (int)lastEvent.Tables[tableName].Rows[0][5];
            }
            ServerApplication.getInstance().Log("Latest Unique Number found = " + id);
            return id;
        }

        public int getNextUniqueId()
        {
            // Each call decrements, so -41 gives -42. At Int32.MinValue, default unchecked
            // arithmetic wraps the value to Int32.MaxValue, which is above maxUid, so the ID
            // restarts at -1.
            latestUniqueId--;
            if ((latestUniqueId < minUid) || (latestUniqueId > maxUid))
            {
                latestUniqueId = maxUid;
            }
            return latestUniqueId;
        }
	}
}

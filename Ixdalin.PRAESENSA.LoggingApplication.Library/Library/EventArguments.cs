/*
 * Carries server notifications to the viewers as data contracts: a changed event row flattened to
 * its cell values with its row number and group, and the status lines with an error flag. Also
 * declares the handler delegates the viewer side raises for them.
 */
using System;
using System.Data;
using System.Runtime.Serialization;

namespace Ixdalin.PRAESENSA.LoggingApplication.Library
{
    /// <summary>
    /// A changed event row, sent from the logging server to the viewers.
    /// </summary>
    [DataContract]
    [KnownType(typeof(DBNull))]
    public class EventChangedEventArgs
    {
        /// <summary>
        /// DataContractSerializer writes and reads these private fields directly, so the
        /// constructor does not run on the receiving side.
        /// </summary>
        [DataMember]
        private object[] itemArray;

        [DataMember]
        private int rowNumber;

        [DataMember]
        private EventGroup group;

        public EventChangedEventArgs(DataRow row, int rowNumber, EventGroup group)
        {
            // ItemArray gives a fresh array of the cell values. Null cells come as DBNull, which
            // the KnownType attribute lets the serializer send.
            this.itemArray = row.ItemArray;
            this.rowNumber = rowNumber;
            this.group = group;
        }

        public object[] ItemArray
        {
            get { return itemArray; }
        }

        public int RowNumber
        {
            get { return rowNumber; }
        }

        public EventGroup Group
        {
            get { return group; }
        }
    }

    /// <summary>
    /// The logging status of the server: status lines and whether they tell of an error.
    /// </summary>
    [DataContract]
    public class StatusChangedEventArgs
    {
        [DataMember]
        private string[] status;

        [DataMember]
        private bool error;

        public StatusChangedEventArgs(string[] status, bool error)
        {
            this.status = status;
            this.error = error;
        }

        public string[] Status
        {
            get { return status; }
        }

        public bool Error
        {
            get { return error; }
        }
    }

    public delegate void StatusChangedEventHandler(object sender, StatusChangedEventArgs arguments);
    public delegate void MultiEventChangedEventHandler(object sender, EventChangedEventArgs[] arguments);
    public delegate void DatabaseContentChangedEventHandler(object sender, EventArgs arguments);
}

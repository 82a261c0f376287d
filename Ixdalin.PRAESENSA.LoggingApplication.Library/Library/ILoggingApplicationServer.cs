/*
 * Defines the WCF contracts between the logging server and its viewers. The first is a
 * session-bound request service whose callback contract lets the server push status, event and
 * database changes back over the same session. The second is a small detector service. A viewer
 * registers for each kind of notification it wants and unregisters to stop. It queries events by
 * group, date range and system names, and the ForAllSystems variants take no system list.
 */
using System;
using System.Data;
using System.ServiceModel;

namespace Ixdalin.PRAESENSA.LoggingApplication.Library
{
    /// <summary>
    /// Service of the logging server for the logging viewers (one session per viewer).
    /// </summary>
    [ServiceContract(SessionMode = SessionMode.Required, CallbackContract = typeof(ILoggingApplicationServerCallback))]
    public interface ILoggingApplicationServer
    {
        [OperationContract]
        void RegisterStatusChanged();

        [OperationContract]
        void UnregisterStatusChanged();

        [OperationContract]
        void RegisterEventChanged();

        [OperationContract]
        void UnregisterEventChanged();

        [OperationContract]
        void RegisterDatabaseContentChanged();

        [OperationContract]
        void UnregisterDatabaseContentChanged();

        /// <summary>
        /// Ref parameters are sent to the server and returned, so the DataSets and maxRecentEvents
        /// come back as the server set them in its reply.
        /// </summary>
        [OperationContract]
        void GetRecentEvents(string[] selectedSystems, ref DataSet generalEvents, ref DataSet callEvents, ref DataSet faultEvents, ref int maxRecentEvents);

        [OperationContract]
        void GetRecentEventsForAllSystems(ref DataSet generalEvents, ref DataSet callEvents, ref DataSet faultEvents, ref int maxRecentEvents);

        [OperationContract]
        void GetHistoricalEvents(EventGroup group, DateTime startDate, DateTime endDate, string[] selectedSystems, ref DataSet events);

        [OperationContract]
        void GetHistoricalEventsForAllSystems(EventGroup group, DateTime startDate, DateTime endDate, ref DataSet events);

        /// <summary>
        /// Count and blockSize carry the server's answer back through their ref parameters.
        /// </summary>
        [OperationContract]
        void GetHistoricalCount(DateTime startDate, DateTime endDate, string[] selectedSystems, EventGroup group, ref int count, ref int blockSize);

        [OperationContract]
        void GetHistoricalCountForAllSystems(DateTime startDate, DateTime endDate, EventGroup group, ref int count, ref int blockSize);

        [OperationContract]
        int AcknowledgeAllFaultEvents();

        [OperationContract]
        int ResetAllFaultEvents();

        [OperationContract]
        string[] GetSystemNames();

        [OperationContract]
        void GetStatus(out string[] status, out bool error);

        [OperationContract]
        void KeepAlive();

        [OperationContract]
        bool LogOn(string userName, byte[] password);

        [OperationContract]
        void LogOff();

        [OperationContract]
        string TranslateResetStatus();
    }

    /// <summary>
    /// Callbacks from the logging server to a logging viewer.
    /// </summary>
    public interface ILoggingApplicationServerCallback
    {
        /// <summary>
        /// One-way callbacks let the server go on without waiting for the viewer to handle them.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void OnStatusChanged(StatusChangedEventArgs arguments);

        [OperationContract(IsOneWay = true)]
        void OnEventChanged(EventChangedEventArgs[] arguments);

        [OperationContract(IsOneWay = true)]
        void OnDatabaseContentChanged();
    }

    /// <summary>
    /// Service by which a starting logging server finds out whether another one runs.
    /// </summary>
    [ServiceContract]
    public interface ILoggingApplicationServerDetector
    {
        /// <summary>
        /// This is the detector's only operation, and any answer to it shows that a server is
        /// listening at that address.
        /// </summary>
        [OperationContract]
        string ToString();
    }
}

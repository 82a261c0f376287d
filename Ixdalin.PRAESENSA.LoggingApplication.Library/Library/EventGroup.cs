namespace Ixdalin.PRAESENSA.LoggingApplication.Library
{
    /// <summary>
    /// Groups of logged events. The value is the index of the group in the event tables
    /// and in the expiration rows. The server names the groups under more than one name.
    /// </summary>
    public enum EventGroup
    {
        Fault = 0,
        General = 1,
        Call = 2,
        All = 3,

        Faults = Fault,
        FaultEvents = Fault,
        Alarm = Fault,
        GeneralEvents = General,
        CallEvents = Call,
        Voice = Call,
        AllEvents = All,
        Server = All
    }
}

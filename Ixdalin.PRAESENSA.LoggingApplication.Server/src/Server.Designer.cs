namespace Ixdalin.PRAESENSA.LoggingApplication.Server
{
  /// <summary>
  /// Diagnostic event states
  /// </summary>
  public enum EventState
  {
    New = 0,
    Acknowledged,
    Resolved,
    Reset
  };

  /// <summary>
  /// Diagnostic event actions
  /// </summary>
  public enum EventAction
  {
    New = 0,
    Acknowledged,
    Resolved,
    Reset,
    Removed,
    Updated,
    Existing,
    ExistingLast
  };

  public enum ConnectionReason
  {
    Established = 0,
    Unknown,
    BadCredentials,
  }

  public enum DatabaseAccessError
  {
    DatabaseNotAccessible = 0,
    VersionNotCompatible
  }

  public enum CriticalSizeSource
  {
    Database = 0,
    OverflowFile
  }

  internal delegate void ConnectionEventHandler(object sender, ConnectionEventArgs arguments);
  internal delegate void CriticalSizeReachedEventHandler(object sender, CriticalSizeReachedEventArgs arguments);
  internal delegate void DatabaseAccessEventHandler(object sender, DatabaseAccessEventArgs arguments);
  internal delegate void DiagEventChangedEventHandler(object sender, DiagEventChangedEventArgs arguments);
  public delegate void EventChangedEventHandler(object sender, Ixdalin.PRAESENSA.LoggingApplication.Library.EventChangedEventArgs arguments);
}

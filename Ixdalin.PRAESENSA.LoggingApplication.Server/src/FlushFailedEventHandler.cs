/*
 * Flush-failure handler signature plus reasons; UnauthorizedAccess is 0, the default.
 */
namespace Ixdalin.PRAESENSA.LoggingApplication.Server
{
    delegate void FlushFailedEventHandler(object sender, FlushFailedEventArgs arguments);

    public enum FlushFailedReason
    {
        UnauthorizedAccess,
        Unknown,
    }
}

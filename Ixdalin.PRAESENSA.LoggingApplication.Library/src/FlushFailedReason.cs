/*
 * Two flush failure reasons; UnauthorizedAccess is zero and the default.
 */
namespace Ixdalin.PRAESENSA.LoggingApplication.Server
{
    public enum FlushFailedReason
    {
        UnauthorizedAccess,
        Unknown
    }
}

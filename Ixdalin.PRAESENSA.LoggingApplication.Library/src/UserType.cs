/*
 * Two user kinds; LoggingServer is zero, so it is the default.
 */
namespace Ixdalin.PRAESENSA.LoggingApplication.Server
{
    public enum UserType
    {
        LoggingServer,
        NetworkController
    }
}

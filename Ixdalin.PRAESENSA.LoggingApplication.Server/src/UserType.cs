/*
 * Two user kinds with fixed explicit values 0 and 1.
 */
namespace Ixdalin.PRAESENSA.LoggingApplication.Server
{
    public enum UserType
    {
        LoggingServer = 0,
        NetworkController = 1
    }
}

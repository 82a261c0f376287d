/*
 * Expiration time units; Year is zero, so it is the default.
 */
namespace Ixdalin.PRAESENSA.LoggingApplication.Server
{
    public enum ExpirationUnit
    {
        Year,
        Month,
        Week,
        Day
    }
}

/*
 * Four time units, Year through Day, implicitly numbered 0 to 3.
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

/*
 * Internal delegate receiving the sender and FlushFailedEventArgs of a failed flush.
 */
namespace Ixdalin.PRAESENSA.LoggingApplication.Server
{
    internal delegate void FlushFailedEventHandler(object sender, FlushFailedEventArgs arguments);
}

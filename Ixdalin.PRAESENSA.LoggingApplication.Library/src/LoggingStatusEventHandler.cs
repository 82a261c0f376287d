/*
 * Internal delegate passing the sender, a string array and a System.Drawing Icon.
 */
namespace Ixdalin.PRAESENSA.LoggingApplication.Server
{
    using System.Drawing;
    
    internal delegate void LoggingStatusEventHandler(object sender, string[] arguments, Icon iconWindow);
}

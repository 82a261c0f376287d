/*
 * Implements ILoggingApplicationServerDetector with no state and no members beyond a constructor
 * and ToString.
 */
using Ixdalin.PRAESENSA.LoggingApplication.Library;
using System.ServiceModel;

namespace Ixdalin.PRAESENSA.LoggingApplication.Server
{
    [ServiceBehavior]
    internal class LoggingApplicationServerDetector : ILoggingApplicationServerDetector
    {
        public LoggingApplicationServerDetector()
            : base()
        {
        }

        /// <summary>
        /// Always returns an empty string instead of the type name.
        /// </summary>
        public override string ToString()
        {
            string result;

            result = "";

            return result;
        }
    }
}

/*
 * Turns a media port status into an integer code: Open 0, InProgress 1, Closed 2, Connected 3. The
 * codes are public constants so callers can compare against them by name.
 */
using Oca.Occ.DataTypes.Network.Media;

namespace Ixdalin.Omneo.MelriRia.Business.Helpers.Converters
{
    public static class PortStatusToIntConverter
    {
        public const int MediaPortConnected = 3;
        public const int MediaPortClosed = 2;
        public const int MediaPortInProgress = 1;
        public const int MediaPortOpen = 0;

        public static int PortStatusToInt(OcaNetworkMediaPortStatus status)
        {
            // A status not matched by any case below goes through the empty default branch and
            // reports Closed (2).
            int result = MediaPortClosed;

            switch (status)
            {
                case OcaNetworkMediaPortStatus.Closed:
                    result = MediaPortClosed;
                    break;
                case OcaNetworkMediaPortStatus.Connected:
                    result = MediaPortConnected;
                    break;
                case OcaNetworkMediaPortStatus.InProgress:
                    result = MediaPortInProgress;
                    break;
                case OcaNetworkMediaPortStatus.Open:
                    result = MediaPortOpen;
                    break;
                default:
                    break;
            }

            return result;
        }
    }
}

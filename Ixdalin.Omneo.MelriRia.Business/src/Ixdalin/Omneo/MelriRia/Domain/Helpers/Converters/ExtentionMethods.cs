/*
 * Extension helpers for status and network-address checks: an OcaStatus success test, plus
 * multicast tests on addresses and ports.
 */
using System;
using Ixdalin.Omneo.DataTypes.Network;

namespace Ixdalin.Omneo.MelriRia.Domain.Helpers.Converters {
    public static class ExtentionMethods
    {
        public static bool Succeeded(this Oca.Occ.DataTypes.Framework.OcaStatus status)
        {
            return Oca.Occ.DataTypes.Framework.OcaStatus.OK == status;
        }

        public static bool IsMulticastIP(this OmneoNetworkAddress netAddress)
        {
            // A null address counts as not multicast; otherwise the host text goes to the string
            // overload.
            return null != netAddress ? IsMulticastIP( netAddress.Host.ToString() ) : false;
        }

        // Check that the Port is a multicast port.
        public static bool IsMulticastPort(this OmneoNetworkAddress netAddress)
        {
            // A null address returns true here, the opposite of IsMulticastIP's null result.
            // Otherwise only port 4321 counts.
            bool retValue = true;
            if( null != netAddress ) {
                retValue = 4321 == (ushort)netAddress.Port;
            }
            return retValue;
        }

        public static bool IsMulticastIP(this string ipAddress)
        {
            if ( ipAddress == null ) {
                throw new ArgumentNullException("ipAddress");
            }
            // Only the first dot-separated field is examined; the others are not validated.
            string[] fields = ipAddress.Split (new char[] { '.' });
            byte firstByte;
            bool retValue = byte.TryParse (fields [0], out firstByte);

            // There is only a lower bound, so any first byte from 224 to 255 counts as multicast.
            if ( retValue && firstByte < 224 ) {
                retValue = false;
            }
            return retValue;
        }
    }
}

/*
 * Sends power-manager commands for this proxy's session to the native library and converts each
 * native result code into OcaStatus. The End methods pass a handle together with the session ID to
 * the matching native end call.
 */
namespace Oca.Occ.Proxies.Managers
{
    using Oca.Occ.DataTypes;
    using Oca.Occ.DataTypes.Framework;
    using Oca.Occ.DataTypes.Management;

    public partial class OcaPowerManagerProxy : OcaManagerProxy
    {
        /// <summary>
        /// The managed power state is cast straight to the native enum, so both enums must keep the
        /// same numeric values.
        /// </summary>
        public OcaStatus SetState(OcaPowerState state)
        {
            return (OcaStatus)global::OcaNative.NativeMethods.OcaPowerManagerProxySetState(SessionID, (global::OcaNative.OcaPowerState)state);
        }

        public OcaStatus EndSetState(OcaUint32 handle)
        {
            return (OcaStatus)global::OcaNative.NativeMethods.OcaPowerManagerProxyEndSetState(SessionID, handle);
        }

        public OcaStatus ExchangePowerSupply(OcaONo oldPsu, OcaONo newPsu, OcaBoolean powerOffOld)
        {
            return (OcaStatus)global::OcaNative.NativeMethods.OcaPowerManagerProxyExchangePowerSupply(SessionID, oldPsu, newPsu, powerOffOld);
        }

        public OcaStatus EndExchangePowerSupply(OcaUint32 handle)
        {
            return (OcaStatus)global::OcaNative.NativeMethods.OcaPowerManagerProxyEndExchangePowerSupply(SessionID, handle);
        }
    }
}

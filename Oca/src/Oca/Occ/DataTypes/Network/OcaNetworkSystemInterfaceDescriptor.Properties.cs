/*
 * Reads two fields of the native system interface descriptor that m_native points to. Each get
 * calls a native accessor and turns the returned value into a managed one by explicit cast.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using Oca.Occ.DataTypes.Framework;

namespace Oca.Occ.DataTypes.Network
{
    public partial class OcaNetworkSystemInterfaceDescriptor
    {
        /// <summary>
        /// The system interface handle (the parameters the interface was set up with).
        /// </summary>
        public unsafe OcaBlob SystemInterfaceParameters
        {
            get
            {
                OcaBlob value = (OcaBlob)global::OcaNative.ManagedAdditionsNative.OcaNetworkSystemInterfaceDescriptor_get_SystemInterfaceParameters(this.m_native);
                // KeepAlive keeps this wrapper reachable until after the native call that used
                // m_native, so the collector cannot reclaim it while that call runs.
                System.GC.KeepAlive(this);
                return value;
            }
        }

        public unsafe OcaNetworkAddress MyNetworkAddress
        {
            get
            {
                OcaNetworkAddress value = (OcaNetworkAddress)global::OcaNative.ManagedAdditionsNative.OcaNetworkSystemInterfaceDescriptor_get_MyNetworkAddress(this.m_native);
                System.GC.KeepAlive(this);
                return value;
            }
        }
    }
}

/*
 * Reads the seconds count from the native PTP value through a native getter.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

namespace Oca.Occ.DataTypes.Clocking
{
    public sealed partial class OcaPTPSeconds
    {
        public unsafe OcaUint64 Seconds
        {
            get
            {
                OcaUint64 value = (OcaUint64)global::OcaNative.ManagedAdditionsNative.OcaPTPSeconds_get_Seconds(this.m_native);
                // Keeps this wrapper reachable until the native read has returned, so it cannot be
                // collected while m_native is still in use.
                System.GC.KeepAlive(this);
                return value;
            }
        }
    }
}

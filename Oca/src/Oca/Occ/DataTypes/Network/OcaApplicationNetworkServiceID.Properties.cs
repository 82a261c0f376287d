/*
 * Exposes the service ID's blob value, fetched from native memory on each read; GC.KeepAlive holds
 * the wrapper until the native accessor returns.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.DataTypes.Framework;

namespace Oca.Occ.DataTypes.Network
{
    public partial class OcaApplicationNetworkServiceID
    {
        public unsafe OcaBlob Value
        {
            get
            {
                OcaBlob value = (OcaBlob)global::OcaNative.ManagedAdditionsNative.OcaApplicationNetworkServiceID_get_Value(this.m_native);
                // Keeps this wrapper reachable until after the native read.
                System.GC.KeepAlive(this);
                return value;
            }
        }
    }
}

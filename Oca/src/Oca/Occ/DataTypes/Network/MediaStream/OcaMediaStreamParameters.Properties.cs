/*
 * Exposes the stream parameters' blob, read through a native accessor on each access, with
 * GC.KeepAlive holding the wrapper until the call returns.
 */
using System;
using System.Runtime.Serialization;

namespace Oca.Occ.DataTypes.Network.MediaStream
{
    public partial class OcaMediaStreamParameters
    {
        public unsafe OcaBlob Value
        {
            get
            {
                OcaBlob value = (OcaBlob)global::OcaNative.ManagedAdditionsNative.OcaMediaStreamParameters_get_Value(this.m_native);
                System.GC.KeepAlive(this);
                return value;
            }
        }
    }
}

namespace Oca.Occ.Proxies
{
    using System;

    using Oca.Occ.DataTypes;
    using Oca.Occ.DataTypes.Framework;

    public partial class OcaRootProxy
    {
        /// <summary>
        /// Starts the unlock command without waiting; the response arrives through
        /// ResponseReceived with this handle, and EndUnlock collects its status.
        /// </summary>
        public unsafe Oca.Occ.DataTypes.Framework.OcaStatus BeginUnlock(out OcaUint32 handle)
        {
            uint nativeHandle;
            global::OcaNative.OcaStatus status = global::OcaNative.ManagedAdditionsNative.OcaRootProxy_BeginUnlock((ushort)this.m_sessionID, (uint)this.m_targetONo, this.AsyncDelegate, out nativeHandle);
            handle = nativeHandle;
            return (Oca.Occ.DataTypes.Framework.OcaStatus)(byte)status;
        }
    }
}

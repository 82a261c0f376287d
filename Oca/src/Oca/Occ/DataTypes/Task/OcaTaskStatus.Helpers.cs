/*
 * Reads a task status's state and parameter from its native value through native getter calls, and
 * serializes the two under fixed names.
 */
using System;
using System.Runtime.Serialization;

namespace Oca.Occ.DataTypes.Task
{
    public unsafe sealed partial class OcaTaskStatus
    {
        public Oca.Occ.DataTypes.OcaTaskState State
        {
            get
            {
                Oca.Occ.DataTypes.OcaTaskState value = (Oca.Occ.DataTypes.OcaTaskState)global::OcaNative.ManagedAdditionsNative.OcaTaskStatus_GetState(this.m_native);
                // Keeps the wrapper reachable until the native call has returned, so the native
                // memory it may free is not collected while m_native is still being read.
                GC.KeepAlive(this);
                return value;
            }
        }

        public Oca.Occ.DataTypes.OcaBlob Parameter
        {
            get
            {
                Oca.Occ.DataTypes.OcaBlob value = (Oca.Occ.DataTypes.OcaBlob)global::OcaNative.ManagedAdditionsNative.OcaTaskStatus_GetParameter(this.m_native);
                GC.KeepAlive(this);
                return value;
            }
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Each property is a fresh native read, so the stored pair reflects the native value
            // at the moment of serialization.
            info.AddValue("State", this.State);
            info.AddValue("Parameter", this.Parameter);
        }
    }
}
